/*
 * Edits the depth range of the document's LythColImage. Dialog loads the column's Range into a
 * LythImageForm and applies the edited value through SetRange, but only on OK. LythAction_Import
 * also calls Dialog for a new column and attaches that column only when Dialog returns true.
 */
using System;
using melteNor.HE2.Lyth;
using System.Windows.Forms;

namespace melteNor.HE2.Action
{
    sealed class LythAction_Properties : ActionBase
    {
        public LythAction_Properties()
            :base("Lyth.Properties", "Изменить", null, true)
        { }

        public override bool Enabled { get { if (HEdit2.Document == null) return false; return HEdit2.Document.Lyth is LythColImage; } }

        protected override bool DoExecute()
        {
            if (HEdit2.Document == null) return false;
            LythColImage lyth = HEdit2.Document.Lyth as LythColImage;
            return Dialog(lyth);
        }

        public static bool Dialog(LythColImage lyth)
        {
            HE2.Forms.LythImageForm dlg = new HE2.Forms.LythImageForm();
            dlg.Range = lyth.Range;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                lyth.SetRange(dlg.Range);
                return true;
            }
            return false;
        }
    }
}
