/*
 * Deletes the selected curves from the document after a Yes/No confirmation. Remove is public and
 * static, so it can be called without an instance. It returns true only when the user answers Yes
 * and the curves are passed to Document.Curves.Remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    sealed class Action_CurvesRemove : ActionBase
    {
        public Action_CurvesRemove()
            : base("Curves.Remove", "Удалить", Edit_Icons.Edit_Remove)
        { }

        protected override bool DoExecute()
        {
            return Remove();
        }

        public override bool Enabled { get { return HEdit2.Selected.HasCurves; } }

        public static bool Remove()
        {
            if (MessageBox.Show("Удалить выбранные кривые?", "Удаление", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                HEdit2.Document.Curves.Remove(HEdit2.Selected.Curves);
                return true;
            }
            return false;
        }
    }
}
