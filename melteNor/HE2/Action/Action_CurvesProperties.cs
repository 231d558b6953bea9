/*
 * Opens the properties dialog for the selected curves and calls UpdateCurvesData on the selection
 * when the dialog's ShowDialog returns true. ShowDialog is public and static, so it can run
 * without an action instance, and it returns the dialog's outcome.
 */
using System;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    sealed class Action_CurvesProperties : ActionBase
    {
        public Action_CurvesProperties()
            : base("Curves.Properties", "Свойства", null, true)
        {
            
        }

        protected override bool DoExecute()
        {
            return ShowDialog();
        }
        
        public override bool Enabled { get { return HEdit2.Selected.HasCurves; } }

        public static bool ShowDialog()
        {
            PropertiesForm frm = new PropertiesForm();
            if (frm.ShowDialog(HEdit2.Selected.Curves))
            {
                HEdit2.Selected.UpdateCurvesData();
                return true;
            }
            return false;
        }
    }
}
