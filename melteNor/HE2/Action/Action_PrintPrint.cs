/*
 * Prints the selected page through Printer.Print and returns its result. It is enabled only when a
 * page is selected and the editor is in Page mode.
 */
using System;
using melteNor.HE2.Print;

namespace melteNor.HE2.Action
{
    public sealed class Action_PrintPrint : ActionBase
    {
        public static string IDPrint = "Print.Print";

        public Action_PrintPrint()
            : base(IDPrint, "Печать", Page_Icons.Page_Print, false) { }

        public override bool Enabled
        {
            get { return HEdit2.Selected.Page != null && HEdit2.Mode==HeMode.Page; }
        }

        protected override bool DoExecute()
        {
            return Printer.Print();
        }
    }
}
