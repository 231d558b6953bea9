/*
 * Combo box listing a printer's paper sources, with each item drawn by its SourceName. Setting
 * SelectedPrinter reloads the items from that printer's settings and selects its default source.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace melteNor.UI
{
    class PaperSourceComboBox : ComboBox
    {
        public PaperSourceComboBox()
        {
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            this.DrawItem += DoDrawItem;
        }

        public string SelectedPrinter
        {
            // Write-only: each assignment rebuilds the list, even for the same printer.
            set { UpdateList(value); }
        }

        public PaperSource SelectedPaperSource
        {
            get { return (PaperSource)base.SelectedItem; }
            // Matches by SourceName, and the first hit wins. With no match the selection stays as
            // it was, which right after a reload means nothing is selected.
            set
            {
                int selIdx = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (value.SourceName == GetPaperSource(i).SourceName)
                    {
                        selIdx = i;
                        break;
                    }
                }
                if (selIdx >= 0)
                    base.SelectedIndex = selIdx;
            }
        }

        public PaperSource GetPaperSource(int idx)
        {
            return (PaperSource)base.Items[idx];
        }

        void UpdateList(String printer)
        {
            PrinterSettings pprSettings = new PrinterSettings();
            pprSettings.PrinterName = printer;
            
            this.Items.Clear();
            // An invalid printer name leaves the list empty, and SelectedPaperSource then reads as
            // null.
            if (!pprSettings.IsValid)
                return;

            foreach (PaperSource paperSource in pprSettings.PaperSources)
                this.Items.Add(paperSource);

            SelectedPaperSource = pprSettings.DefaultPageSettings.PaperSource;
        }

        void DoDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            e.DrawBackground();
            string sourceName = GetPaperSource(e.Index).SourceName;
            using (System.Drawing.Brush brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(sourceName, e.Font, brush, e.Bounds.Location);
        }
    }
}
