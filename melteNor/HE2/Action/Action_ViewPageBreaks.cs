/*
 * Toggles the page-break display option while the editor is in page mode, and reports that option
 * as the action's checked state so the UI can show it.
 */
using System;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    public sealed class Action_ViewPageBreaks : ActionBase
    {
        public Action_ViewPageBreaks() : base("View.Page.Breaks", "Показать границы страниц", View_Icons.View_PageBreaks) { }
        
        public override bool Enabled { get { return HEdit2.Mode == HeMode.Page; } }
        public override bool Checked { get { return HEdit2.Options.View.PageBreaks; } }

        protected override bool DoExecute()
        {
            // The new flag value only shows once the page view redraws, which is why UpdatePage
            // must follow the toggle.
            HEdit2.Options.View.PageBreaks = !HEdit2.Options.View.PageBreaks;
            HEdit2.Selected.UpdatePage();
            return true;
        }
    }
}
