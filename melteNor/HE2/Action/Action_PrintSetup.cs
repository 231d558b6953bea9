/*
 * Shows the printer setup dialog and is always enabled. Only when Printer.ShowSetupDialog returns
 * true does it refresh the selected page with UpdatePage and return true.
 */
using System;
using melteNor.HE2.Print;

namespace melteNor.HE2.Action
{
    public sealed class Action_PrintSetup : ActionBase
    {
        public static string IDPrintSetup = "Print.Setup";
        public Action_PrintSetup()
            : base(IDPrintSetup, "Настройка принтера", null, false) { }

        public override bool Enabled { get { return true; } }

        protected override bool DoExecute()
        {
            if (Printer.ShowSetupDialog())
            {
                HEdit2.Selected.UpdatePage();
                return true;
            }
            return false;
        }

    }
}
