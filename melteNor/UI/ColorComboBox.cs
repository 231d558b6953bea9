/*
 * Drop-down color picker showing a fixed palette as swatches, preceded by a first entry that opens
 * the system color dialog. Choosing that entry routes the dialog result through SelectedColor. The
 * setter adds an unlisted color just after the dialog entry and selects it. Selection changes
 * surface as ValueChanged, and alpha is dropped both when a color is set and when it is read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.UI
{
    public class ColorComboBox: UserControl
    {
        private ComboBox combobox = new ComboBox();

        /// <summary>
        /// FillList selects the first palette color before the handlers are attached, so
        /// construction neither opens the dialog nor raises ValueChanged.
        /// </summary>
        public ColorComboBox()
        {
            Controls.Add(combobox);
            ClientSize = combobox.Size;
            combobox.Dock = System.Windows.Forms.DockStyle.Fill;
            combobox.DropDownStyle = ComboBoxStyle.DropDownList;
            combobox.DrawMode = DrawMode.OwnerDrawFixed;
            FillList();
            combobox.DrawItem += DoDrawItem;
            combobox.SelectedIndexChanged += DoSelectedItem_Changed;
        }

        public Color SelectedColor
        {
            get
            {
                Color color = (Color)combobox.SelectedItem;
                return Color.FromArgb(color.R, color.G, color.B); // избавляемся от альфы
            }
            set
            {
                Color color = ColorTranslator.FromOle(ColorTranslator.ToOle(value)); // избавляемся от альфы
                int idx = combobox.Items.IndexOf(color);
                if (idx < 0)
                {
                    // Index 1 keeps index 0 reserved for the dialog entry; the new color goes
                    // ahead of the palette.
                    combobox.Items.Insert(1, color);
                    idx = 1;
                }
                // A changed index re-enters DoSelectedItem_Changed, which raises ValueChanged; an
                // unchanged one raises nothing there, so it is raised here, once either way.
                bool same = combobox.SelectedIndex == idx;
                combobox.SelectedIndex = idx;
                if (same)
                    OnValueChanged();
            }
        }

        #region Event ValueChanged

        private EventHandler _ValueChanged;
        public event EventHandler ValueChanged // событие-заказчик
        {
            add { _ValueChanged += value; }
            remove { _ValueChanged -= value; }
        }

        #endregion

        /// <summary>
        /// Index 0 holds Color.Empty and is drawn as a white swatch with a fixed caption instead of
        /// its name.
        /// </summary>
        void DoDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= combobox.Items.Count)
                return;
            e.DrawBackground();
            if (e.Index == 0)
                DoDrawItem(e.Graphics, e.Bounds, Color.White, "Выбрать");
            else
            {
                Color color = (Color)combobox.Items[e.Index];
                DoDrawItem(e.Graphics, e.Bounds, color, color.Name);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// The swatch is a square whose side is the row height minus 2, outlined in white, with the
        /// text drawn to its right in the control's Font.
        /// </summary>
        void DoDrawItem(Graphics g, Rectangle bounds, Color color, String text)
        {
            Brush brush = new SolidBrush(color);
            Rectangle rect = new Rectangle(bounds.Left + 1, bounds.Top + 1, bounds.Height - 2, bounds.Height - 2);
            g.FillRectangle(brush, rect);
            brush.Dispose();
            g.DrawRectangle(Pens.White, rect);
            g.DrawString(text, Font, Brushes.Black, rect.Right + 2, rect.Top + 1);
        }

        /// <summary>
        /// Picking entry 0 never leaves it selected. The setter moves the selection to the chosen
        /// color, or to black on cancel. That change re-enters this handler with a non-zero index,
        /// which raises ValueChanged.
        /// </summary>
        void DoSelectedItem_Changed(object sender, EventArgs e)
        {
            if (combobox.SelectedIndex == 0)
            {
                using (ColorDialog cdlg = new ColorDialog())
                {
                    if (cdlg.ShowDialog() == DialogResult.OK)
                        SelectedColor = cdlg.Color;
                    else
                        SelectedColor = Color.Black; //по умолчанию сделать черным
                }
            }
            else
                OnValueChanged();
        }

        private void OnValueChanged()
        {
            if (_ValueChanged != null)
                _ValueChanged(this, EventArgs.Empty);
        }

        void FillList()
        {
            combobox.Items.Add(Color.Empty);
            combobox.Items.AddRange(new object[]
			    {Color.Black, Color.Blue, Color.Red, Color.Green, Color.Aqua, Color.Brown, Color.Cyan, Color.Gold, Color.Gray, Color.Lime, Color.LimeGreen, Color.Linen, Color.Magenta, Color.Maroon, Color.Navy, Color.Fuchsia, Color.Purple, Color.Silver, Color.SkyBlue, Color.Teal, Color.Yellow, Color.YellowGreen, Color.White, Color.Violet, Color.Tomato});
            combobox.SelectedIndex = 1;
        }

        private void InitializeComponent()
        {
            this.Name = "ColorComboBox";
            this.Size = new System.Drawing.Size(150, 46);
        }
    }
}
