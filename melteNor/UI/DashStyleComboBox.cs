/*
 * Drop-down of five pen dash styles, each drawn as a sample line in the control's ForeColor. It
 * exposes the choice as SelectedDashStyle and each index change as ValueChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace melteNor.UI
{
    public class DashStyleComboBox : UserControl
    {
        private ComboBox combobox = new ComboBox();

        public DashStyleComboBox()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            Controls.Add(combobox);
            ClientSize = combobox.Size;
            combobox.Dock = System.Windows.Forms.DockStyle.Fill;
            combobox.DropDownStyle = ComboBoxStyle.DropDownList;
            combobox.DrawMode = DrawMode.OwnerDrawFixed;
            FillList();
            combobox.DrawItem += DoDrawItem;
            combobox.SelectedIndexChanged += DoValue_Changed;
        }

        public DashStyle SelectedDashStyle
        {
            get { return (DashStyle)combobox.SelectedItem; }
            set { combobox.SelectedItem = value; }
        }

        #region Event ValueChanged

        private EventHandler _ValueChanged;
        public event EventHandler ValueChanged // событие-заказчик
        {
            add { _ValueChanged += value; }
            remove { _ValueChanged -= value; }
        }

        #endregion


        void FillList()
        {
            combobox.BeginUpdate();
            combobox.Items.Add(DashStyle.Solid);
            combobox.Items.Add(DashStyle.Dash);
            combobox.Items.Add(DashStyle.DashDot);
            combobox.Items.Add(DashStyle.DashDotDot);
            combobox.Items.Add(DashStyle.Dot);
            combobox.EndUpdate();
            // Solid is selected before the SelectedIndexChanged handler is attached, so
            // construction raises no ValueChanged.
            combobox.SelectedIndex = 0;
        }

        void DoDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= combobox.Items.Count)
                return;
            Pen pen = new Pen(ForeColor);
            pen.DashStyle = (DashStyle)combobox.Items[e.Index];
            // The sample line runs across the full item width at the row's vertical middle.
            int midY = e.Bounds.Top + e.Bounds.Height / 2;
            e.DrawBackground();
            
            e.Graphics.DrawLine(pen, e.Bounds.Left, midY, e.Bounds.Right, midY);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Forwards the combo's own event arguments with this control as sender.
        /// </summary>
        void DoValue_Changed(object sender, EventArgs e)
        {
            if (_ValueChanged != null)
                _ValueChanged(this, e);
        }
    }
}
