/*
 * Holds the File menu actions: new, open, add, close, save, save as, exit, export and recent
 * files. They all act on the single HEdit2.Document. Every path that replaces or drops the
 * document goes through Action_FileClose.Close first, and only continues when Close returns true.
 * Open and Add both load through IOManager and remember the chosen folder in the options. A
 * successful save records the file in RecentFiles, and Action_RecentFiles rebuilds its submenu
 * from that list.
 */
using System;
using System.Windows.Forms;
using System.IO;
using melteNor.HE2.IO;
using melteNor.HE2.UI;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    internal sealed class Action_FileNew : ActionBase
    {
        public static string IDFileNew = "File.New";

        public Action_FileNew() : base(IDFileNew, "Создать", File_Icons.File_New) { }

        protected override bool DoExecute() { return Create(); }

        public override bool Enabled { get { return true; } }
        
        public override Keys Shortcut { get { return Keys.Control | Keys.N; } }

        /// <summary>
        /// Returns false and leaves the current document untouched when closing is cancelled.
        /// </summary>
        public static bool Create()
        {
            if (!Action_FileClose.Close()) return false;
            HEdit2.Document = new Document();
            return true;
        }
    }

    public sealed class Action_FileClose : ActionBase
    {
        public static string IDFileClose = "File.Close";
        public Action_FileClose() : base(IDFileClose, "Закрыть") { }
        protected override bool DoExecute() { return Close(); }
        public override bool Enabled { get { return HEdit2.Document!=null; } }
        /// <summary>
        /// Returns true when there is no document or it was dropped, and false when the user
        /// cancels or saving fails, so callers can stop.
        /// </summary>
        public static bool Close()
        {
            if (HEdit2.Document == null) return true;
            if (!HEdit2.IsDocumentModified) return CloseFile();
            if (HEdit2.Licence == "") { CloseFile(); return true; };
            DialogResult res = MessageBox.Show("Файл '" + HEdit2.Document.FileName + "' был изменён. Сохранить изменения?", "Закрытие файла", MessageBoxButtons.YesNoCancel);
            switch (res)
            {
                case DialogResult.Yes:
                    // The save runs through the action list by id; thanks to short-circuit
                    // evaluation, the document is dropped only if the save succeeded.
                    return ActionList.Execute("File.Save") && CloseFile();
                case DialogResult.No:
                    return CloseFile();
                default:
                    return false;
            }
        }
        private static bool CloseFile()
        {
            HEdit2.Document = null;
            return true;
        }
    }

    internal sealed class Action_FileOpen : ActionBase
    {
        public static string IDFileOpen = "File.Open";
        public Action_FileOpen() : base(IDFileOpen, "Открыть", File_Icons.File_Open) { }
        protected override bool DoExecute() { return Open(); }
        public override bool Enabled { get { return true; } }
        public override Keys Shortcut { get { return Keys.Control | Keys.O; } }
        /// <summary>
        /// Close's result is not checked directly; the second null test decides whether to load, so
        /// a cancelled close keeps the current document and no dialog is shown.
        /// </summary>
        public static bool Open()
        {
            if (HEdit2.Document!=null)
                Action_FileClose.Close();
            if (HEdit2.Document == null)
                HEdit2.Document = Load();
            return HEdit2.Document!=null;
        }
        public static bool Open(string filename)
        {
            if (HEdit2.Document != null)
                Action_FileClose.Close();
            if (HEdit2.Document == null)
                HEdit2.Document = Load(filename);
            return HEdit2.Document != null;
        }
        /// <summary>
        /// Returns null when the dialog is cancelled; the document folder option is updated only
        /// when a file was chosen.
        /// </summary>
        public static Document Load()
        {
            string filename = IOManager.OpenFileDialog(AdapterCaps.All, HEdit2.Options.Path.DocFolder);
            if (filename == null) return null;
            HEdit2.Options.Path.DocFolder = Path.GetDirectoryName(filename);
            return Load(filename);
        }
        public static Document Load(string path)
        {
            return IOManager.OpenFile(path);
        }
    }

    public sealed class Action_FileAdd : ActionBase
    {
        public static string IDFileAdd = "File.Add";

        public Action_FileAdd() : base(IDFileAdd, "Добавить", File_Icons.File_Add, true) { }

        protected override bool DoExecute() { return Add(); }

        public override bool Enabled { get { return HEdit2.Document != null; } }
        
        /// <summary>
        /// With no document open this is the same as Open; otherwise the file is loaded into a
        /// temporary document and only its curves are appended to the current one.
        /// </summary>
        public static bool Add()
        {
            if (HEdit2.Document == null)
                return Action_FileOpen.Open();
            else
            {
                Document doc = Action_FileOpen.Load();
                if (doc == null) return false;
                HEdit2.Document.Curves.AddRange(doc.Curves.ToArray());
                return true;
            }
        }

        /// <summary>
        /// Results for each file are ignored; if the first file opens a new document, the files
        /// after it are appended to that document.
        /// </summary>
        public static void Add(string[] files)
        {
            foreach (string file in files) Add(file);
        }

        public static bool Add(string filename)
        {
            if (HEdit2.Document == null)
                return Action_FileOpen.Open(filename);
            else
            {
                Document doc = Action_FileOpen.Load(filename);
                if (doc == null) return false;
                HEdit2.Document.Curves.AddRange(doc.Curves.ToArray());
                return true;
            }
        }
    }

    internal class Action_FileSave : ActionBase
    {
        public static string IDSave = "File.Save";
        
        public Action_FileSave() : base(IDSave, "Сохранить", File_Icons.File_Save) { }

        public Action_FileSave(string name, string text, System.Drawing.Image image) : base(name, text, image) { }

        protected override bool DoExecute()
        {
            if (HEdit2.LicOwner == "") return false;
            return Save();
        }

        public override bool Enabled { get { return HEdit2.Document != null; } }

        public override Keys Shortcut { get { return Keys.Control | Keys.S; } }

        /// <summary>
        /// A file that still exists on disk is overwritten in place; otherwise, for example a new
        /// or moved document, the user is asked for a name.
        /// </summary>
        public static bool Save()
        {
            if (HEdit2.LicOwner == "") return false;
            if (HEdit2.Document == null) throw new Exception("File not opened");
            string filename = HEdit2.Document.FileName;
            if (File.Exists(filename))
                return Save(filename);
            else
                return SaveAs();
        }

        public static bool SaveAs()
        {
            if (HEdit2.LicOwner == "") return false;
            if (HEdit2.Document == null) throw new Exception("File not opened");
            string filename = IOManager.SaveDialog(AdapterCaps.All, HEdit2.Options.Path.DocFolder, HEdit2.Document.FileName);
            if (filename == null) return false;
            HEdit2.Options.Path.DocFolder = Path.GetDirectoryName(filename);
            return Save(filename);
        }

        public static bool Save(string filename)
        {
            if (HEdit2.LicOwner == "") return false;
            if (HEdit2.Document == null) throw new Exception("File not opened");
            // Undo history is cleared only after IOManager reports success, and on failure
            // RecentFiles is not touched either.
            if (IOManager.SaveFile(filename, HEdit2.Document))
            {
                HEdit2.Options.RecentFiles.Add(filename);
                HEdit2.Undo.Clear();
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Reuses the static SaveAs of the base class; it passes no image and clears the Ctrl+S
    /// shortcut it would otherwise inherit.
    /// </summary>
    internal sealed class Action_FileSaveAs : Action_FileSave
    {
        public static string IDSaveAs = "File.SaveAs";

        public Action_FileSaveAs() : base(IDSaveAs, "Сохранить как...", null) { }

        protected override bool DoExecute()
        {
            if (HEdit2.LicOwner == "") return false;
            return Action_FileSave.SaveAs();
        }

        public override bool Enabled { get { return HEdit2.Document != null; } }

        public override Keys Shortcut { get { return Keys.None; } }
    }

    internal sealed class Action_FileExit : ActionBase
    {
        public Action_FileExit() : base("Exit", "Выход") { }
        public override bool Enabled { get { return true; } }
        protected override bool DoExecute()
        {
            // A cancelled close also cancels the exit, so unsaved changes are not lost.
            if (!Action_FileClose.Close()) return false;
            Application.Exit();
            return true;
        }
    }

    internal sealed class Action_FileExport : ActionBase
    {
        public static string IDExport = "File.Export";

        public Action_FileExport() : base(IDExport, "Экспорт") { }

        public override bool Enabled { get { return HEdit2.Selected.HasCurves; } }

        protected override bool DoExecute()
        {
            if (HEdit2.LicOwner == "") return false;
            // The target file is chosen before the conversion form opens, with formats limited to
            // those that support curves.
            string filename = IOManager.SaveDialog(AdapterCaps.Curves, HEdit2.Options.Path.ExportFolder, HEdit2.Document.FileName);
            if (filename == null) return false;
            ConvertCurvesForm frm = new ConvertCurvesForm();
            frm.SourceCurves = HEdit2.Selected.Curves;
            // The conversion range is clamped so that it starts no lower than zero.
            if (frm.Range.Min < 0) frm.Range = new Range(0, frm.Range.Max);
            frm.Step = HEdit2.Options.Export.DepthStep;
            frm.Smooth = HEdit2.Options.Export.Smooth;
            if (frm.Execute())
            {
                Document doc = new Document();
                doc.Curves.AddRange(frm.ConvertedCurves);
                // Step and smoothing are written back to the options only when the form is
                // confirmed, so a cancel keeps the previous export settings.
                HEdit2.Options.Export.DepthStep = frm.Step;
                HEdit2.Options.Export.Smooth = frm.Smooth;
                IOManager.SaveFile(filename, doc);
                HEdit2.Options.Path.ExportFolder = Path.GetDirectoryName(filename);
                return true;
            }
            return false;
        }
    }

    internal sealed class Action_RecentFiles : ActionBase
    {
        /// <summary>
        /// Starts true so the first UpdateItem call fills the submenu; later it is set again by the
        /// RecentFiles.Changed event.
        /// </summary>
        private bool Changed = true;

        public Action_RecentFiles() : base("File.Recent", "Последние файлы")
        {
            HEdit2.Options.RecentFiles.Changed += new EventHandler(DoChanged);
        }

        public override bool Enabled { get { return HEdit2.Options.RecentFiles.Count>0; } }
        
        /// <summary>
        /// The parent item opens nothing itself; files are opened from the submenu entries built in
        /// UpdateItem.
        /// </summary>
        protected override bool DoExecute() { return false; }

        protected override void UpdateItem(ToolStripItem item)
        {
            base.UpdateItem(item);
            // The submenu is rebuilt only after the list changed, and only for menu items; any
            // other kind of item leaves the flag set.
            if (!Changed) return;
            ToolStripMenuItem mitem = item as ToolStripMenuItem;
            if (mitem == null) return;
            mitem.DropDownItems.Clear();
            foreach (string filename in HEdit2.Options.RecentFiles)
            {
                ToolStripMenuItem it = new ToolStripMenuItem();
                it.Text = filename;
                it.Click += new EventHandler(DoItemExecute);
                mitem.DropDownItems.Add(it);
            }
            Changed = false;
        }

        private void DoChanged(object sender, EventArgs e)
        {
            Changed = true;
        }

        private void DoItemExecute(object sender, EventArgs e)
        {
            if (!(sender is ToolStripItem)) return;
            // The entry text holds the full file name, so the text alone is enough to reopen the
            // file.
            string filename = (sender as ToolStripItem).Text;
            Action_FileOpen.Open(filename);
        }
    }
}
