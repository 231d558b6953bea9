/*
 * Settings dialog built from pages that each implement IOptionsPanel and are also Controls.
 * AddPanel puts each page both into panelPage and into listPages. Selecting an entry in the list
 * shows the matching control and sets the title from its ToString. OK applies the pages in list
 * order and closes the dialog only if none of them throws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.UI
{
    /// <summary>
    /// Диалог настроек: слева список страниц со значками и названиями, справа выбранная страница.
    /// OK применяет все страницы по порядку добавления, Отмена не применяет ни одной.
    /// </summary>
    public class OptionsForm : Form
    {
        private ListBox listPages;
        private Panel panelPage;
        private Label labelTitle;
        private Button btnOK;
        private Button btnCancel;

        public OptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Добавление страницы настроек. Страница - это Control; первая добавленная показывается
        /// сразу, остальные скрыты до выбора в списке.
        /// </summary>
        public void AddPanel(IOptionsPanel page)
        {
            // The cast throws InvalidCastException unless the page object is itself a Control,
            // because the same object is stored both in the panel and in the list.
            Control ctl = (Control)page;
            ctl.Dock = DockStyle.Fill;
            ctl.Visible = false;
            panelPage.Controls.Add(ctl);
            listPages.Items.Add(page);
            // Only the first call finds no selection. Setting index 0 raises SelectedIndexChanged,
            // so DoPage_Changed makes that first page visible and fills in the title.
            if (listPages.SelectedIndex < 0)
                listPages.SelectedIndex = 0;
        }

        #region Обработчики событий
        private void DoPage_Changed(object sender, EventArgs e)
        {
            object page = listPages.SelectedItem;
            if (page == null)
                return;
            // This is a reference comparison. It works because the list item and the child control
            // are the same object, so exactly one page stays visible.
            foreach (Control ctl in panelPage.Controls)
                ctl.Visible = ctl == page;
            labelTitle.Text = page.ToString();
        }

        /// <summary>
        /// Ошибка на какой-либо странице оставляет диалог открытым; страницы до нее уже применены.
        /// </summary>
        private void DoOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Apply runs in the order the pages were added. The first exception stops the
                // loop, and later pages are not applied.
                foreach (IOptionsPanel page in listPages.Items)
                    page.Apply();
            }
            catch (Exception exc)
            {
                ExceptionDialog.Show(exc);
                return;
            }
            // btnOK has no DialogResult of its own, so the dialog closes only here, after every
            // page has applied without error.
            DialogResult = DialogResult.OK;
        }

        private void DoDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= listPages.Items.Count)
                return;
            IOptionsPanel page = (IOptionsPanel)listPages.Items[e.Index];
            e.DrawBackground();
            // With ItemHeight 40, size is 32, so the icon is a 32×32 square inset 4 px. The text
            // starts at Left + 42 and is 44 px narrower than the row.
            int size = e.Bounds.Height - 8;
            Image icon = page.GetIcon();
            if (icon != null)
                e.Graphics.DrawImage(icon, e.Bounds.Left + 4, e.Bounds.Top + 4, size, size);
            Rectangle text = new Rectangle(e.Bounds.Left + size + 10, e.Bounds.Top, e.Bounds.Width - size - 12, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, page.ToString(), e.Font, text, e.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }
        #endregion

        private void InitializeComponent()
        {
            this.listPages = new System.Windows.Forms.ListBox();
            this.panelPage = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listPages
            // 
            this.listPages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listPages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listPages.IntegralHeight = false;
            this.listPages.ItemHeight = 40;
            this.listPages.Location = new System.Drawing.Point(8, 8);
            this.listPages.Name = "listPages";
            this.listPages.Size = new System.Drawing.Size(170, 412);
            this.listPages.TabIndex = 0;
            this.listPages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DoDrawItem);
            this.listPages.SelectedIndexChanged += new System.EventHandler(this.DoPage_Changed);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelTitle.Location = new System.Drawing.Point(186, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(740, 24);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPage
            // 
            this.panelPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPage.Location = new System.Drawing.Point(186, 36);
            this.panelPage.Name = "panelPage";
            this.panelPage.Size = new System.Drawing.Size(740, 384);
            this.panelPage.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(770, 428);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.DoOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(851, 428);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(934, 459);
            this.Controls.Add(this.listPages);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.panelPage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка";
            this.ResumeLayout(false);
        }
    }
}
