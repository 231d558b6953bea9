/*
 * Defines menu and toolbar commands. A subclass supplies Enabled and DoExecute. LinkTo binds
 * ToolStrip items so that their clicks run Execute and their look follows the action. Execute
 * wraps DoExecute in the ActionList notifications and routes any exception to ExceptionDialog.
 * UserException carries a message built with String.Format.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor
{
    public delegate void ActionHandler(ActionBase action);

    public class UserException : Exception
    {
        /// <summary>
        /// The message-only form passes the text through unformatted, so braces stay literal. The
        /// other forms run String.Format, e.g. ("Bad value {0}", 5) gives "Bad value 5".
        /// </summary>
        public UserException(string message)
            : base(message)
        {
        }

        public UserException(string message, object arg0)
            : base(String.Format(message, arg0))
        {
        }

        public UserException(string message, object arg0, object arg1)
            : base(String.Format(message, arg0, arg1))
        {
        }

        public UserException(string message, params object[] args)
            : base(String.Format(message, args))
        {
        }
    }

    public abstract class ActionBase
    {
        private string _name;

        private string _text;

        private Image _image;

        private bool _useundo;

        /// <summary>
        /// Leaves UseUndo false; only the four-argument constructor sets it.
        /// </summary>
        public ActionBase(string name, string text, Image image)
        {
            _name = name;
            _text = text;
            _image = image;
        }

        public ActionBase(string name, string text)
            : this(name, text, null)
        {
        }

        public ActionBase(string name, string text, Image image, bool useundo)
        {
            _name = name;
            _text = text;
            _image = image;
            _useundo = useundo;
        }

        public string Name { get { return _name; } }

        public virtual String Text { get { return _text; } }

        public Image Image { get { return _image; } }

        public bool UseUndo { get { return _useundo; } }

        public abstract bool Enabled { get; }

        public virtual bool Checked { get { return false; } }

        public virtual Keys Shortcut { get { return Keys.None; } }

        private List<ToolStripItem> _linkeditems = new List<ToolStripItem>();

        /// <summary>
        /// Linking the same item twice is ignored, so Click is never hooked twice and one click
        /// never runs the action twice.
        /// </summary>
        public void LinkTo(ToolStripItem item)
        {
            if (_linkeditems.Contains(item))
                return;
            _linkeditems.Add(item);
            item.Click += Execute;
            UpdateItem(item);
            UpdateShortCut(item);
        }

        /// <summary>
        /// Re-applies Enabled, Text, Image and Checked to every linked item; shortcut keys are set
        /// only once, when the item is linked.
        /// </summary>
        public void Update()
        {
            foreach (ToolStripItem item in _linkeditems)
                UpdateItem(item);
        }

        /// <summary>
        /// Only menu items carry shortcut keys; buttons and other items are skipped.
        /// </summary>
        private void UpdateShortCut(ToolStripItem item)
        {
            ToolStripMenuItem mi = item as ToolStripMenuItem;
            if (mi == null)
                return;
            mi.ShortcutKeys = Shortcut;
        }

        /// <summary>
        /// Buttons get image-only display, so their Text is not drawn on the bar.
        /// </summary>
        protected virtual void UpdateItem(ToolStripItem item)
        {
            item.Enabled = this.Enabled;
            item.Text = this.Text;
            item.Image = this.Image;

            ToolStripButton b = item as ToolStripButton;
            if (b != null)
            {
                b.Checked = this.Checked;
                b.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }

            ToolStripMenuItem mi = item as ToolStripMenuItem;
            if (mi != null)
            {
                mi.Checked = this.Checked;
            }
        }

        private void Execute(object sender, EventArgs e)
        {
            Execute();
        }

        // функция выполняет 4 основных действия
        // 1) BeforeAction
        // 2) DoExecute
        // 3) Success - Fail
        // 4) Update
        public bool Execute()
        {
            try
            {
                // A disabled action reaching here counts as an internal error. The throw lands in
                // the catch below, so it reports through OnFail and the dialog like any other
                // failure.
                if (!Enabled)
                    throw new UserException("Внутренняя ошибка: действие должно быть недоступно");
                ActionList.OnBeforeAction(this);
                if (DoExecute())
                {
                    ActionList.OnSuccess(this);
                    // ActionList.Update is called only on the success path.
                    ActionList.Update();
                    return true;
                }
                ActionList.OnFail(this);
                return false;
            }
            catch (Exception exp)
            {
                // Any exception from the notifications or from DoExecute ends as OnFail plus an
                // error dialog, and Execute returns false instead of throwing.
                ActionList.OnFail(this);
                ExceptionDialog.Show(exp);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the work succeeded; false makes Execute report OnFail without an error
        /// dialog.
        /// </summary>
        protected abstract bool DoExecute();
    }
}
