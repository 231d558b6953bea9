/*
 * Provides the help menu actions, all of which are always enabled. The about action calls
 * AboutForm.ShowAboutDialog, and Action_Help opens a help page by name through HEdit2.Help. Its
 * static properties create a new instance on each read: Help opens page "index" with F1 as its
 * shortcut, and News opens "_news" with no image and Keys.None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Forms;

namespace melteNor.HE2.Action
{
    public sealed class Help_AboutAction : ActionBase
    {
        public Help_AboutAction()
            : base("Help.About", "О программе...", Help_Icons.Help_About, false)
        {
        }

        public override bool Enabled { get { return true; } }

        protected override bool DoExecute()
        {
            AboutForm.ShowAboutDialog();
            return true;
        }
    }


    public sealed class Action_Help : ActionBase
    {
        public static Action_Help Help { get { return new Action_Help("Help.Help", "Справка", "index", Help_Icons.Help_Help, Keys.F1); } }
        public static Action_Help News { get { return new Action_Help("Help.News", "Новые возможности", "_news", null, Keys.None); } }

        private Keys _shortcut;
        private string _page;
        public Action_Help(string name, string text, string page, Image image, Keys shortcut)
            : base(name, text, image, false)
        {
            _shortcut = shortcut;
            _page = page;
        }

        public override bool Enabled { get { return true; } }

        /// <summary>
        /// Exposes the key passed to the constructor, so only the Help instance carries F1.
        /// </summary>
        public override Keys Shortcut { get { return _shortcut; } }

        protected override bool DoExecute()
        {
            HEdit2.Help(_page);
            return true;
        }
    }
}
