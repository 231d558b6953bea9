/*
 * Drives the main window through its commands, shortcut keys, menus, toolbars and drag and drop,
 * and checks the document, selection, curve list and panel each action leaves. Window.Get builds a
 * single window per process after emptying ActionList's registry and resetting HEdit2.Mode, and
 * every test shares that window along with the static HEdit2 document, selection and options.
 * Dialogs.Run executes a call while a timer answers each modal form it opens and records it in
 * Seen, so tests can assert which dialogs appeared; Exec wraps ActionList.Execute this way. Import
 * adds answers for the file and import dialogs when a small LAS file written by Las is loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.UI;
using melteNor.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>
    /// Answers the modal dialogs that a call opens, from a timer that ticks inside their message
    /// loop: each is noted (type and texts), Prepare may fill it, then its AcceptButton (OK, Yes,
    /// Open) is pressed, or it is closed when it has none.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Cleared at the start of every Run, so it describes only the last call. Each entry is the
        /// form's type name and caption followed by all of its controls' texts, joined with " | ".
        /// </summary>
        public static readonly List<string> Seen = new List<string>();
        /// <summary>
        /// Static so the timer's Answer can reach it; Run resets it to null in finally, so one
        /// call's handler never fills a later call's dialogs.
        /// </summary>
        public static Action<Form> Prepare;

        public static T Run<T>(Func<T> call, Action<Form> prepare = null)
        {
            Seen.Clear();
            Prepare = prepare;
            // The 50 ms timer ticks inside whichever modal loop is running, because Windows Forms
            // timers are delivered through the message queue.
            using (Timer t = new Timer { Interval = 50 })
            {
                // Only modal forms are answered, so the main window and other modeless forms stay
                // open; ToArray copies the list because answering closes forms.
                t.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) Answer(f); };
                t.Start();
                // The timer is stopped in finally, and the using block then disposes it, so no
                // tick reaches a later test's forms.
                try { return call(); } finally { t.Stop(); Prepare = null; }
            }
        }

        public static bool Exec(string name)
        {
            // Returns ActionList.Execute's result; tests read false as the command declining to
            // run.
            return Run(() => ActionList.Execute(name));
        }

        static void Answer(Form f)
        {
            // Past 20 recorded dialogs, further ones are closed without being recorded, so Seen
            // holds at most 21 entries and a dialog that keeps reopening cannot hang the test.
            if (Seen.Count > 20) { f.Close(); return; }
            Seen.Add(f.GetType().Name + ": " + f.Text + " | " + string.Join(" | ", TestDoc.All(f).Select(c => c.Text)));
            if (Prepare != null) Prepare(f);
            // Pressing AcceptButton accepts the dialog; forms without one are simply closed.
            if (f.AcceptButton != null) f.AcceptButton.PerformClick(); else f.Close();
        }
    }

    /// <summary>
    /// The main window as Program.Main makes it, once a process (ActionList refuses a name twice);
    /// Drop passes files to it as a drag and drop does.
    /// </summary>
    internal class Window : MainForm
    {
        /// <summary>
        /// Caches the only window; every test goes through Get, so the constructor and its command
        /// registrations run once.
        /// </summary>
        static Window _w;
        /// <summary>
        /// A copy of Seen taken right after construction, because every later Run clears Seen.
        /// </summary>
        public static List<string> StartDialogs;
        /// <summary>
        /// The frame's control right after construction, kept because later tests switch panels.
        /// </summary>
        public static Control StartPanel;

        /// <summary>The mode that HEdit2 begins with in a new process (here a new application domain).</summary>
        static HeMode StartMode()
        {
            // The new domain runs HEdit2's static setup afresh with the same setup information, so
            // its Mode is the one a new program starts with, whatever tests changed here.
            AppDomain d = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The callback runs inside d and stores Mode in that domain's data, where GetData
                // reads it back; the enum crosses the boundary by value.
                d.DoCallBack(() => AppDomain.CurrentDomain.SetData("mode", HEdit2.Mode));
                return (HeMode)d.GetData("mode");
            }
            finally { AppDomain.Unload(d); }
        }

        public static Window Get()
        {
            if (_w != null) return _w;
            // Another test may have registered the commands alone (TestDoc.Actions): MainForm
            // registers its own.
            ((System.Collections.IDictionary)typeof(ActionList).GetField("_items",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            HEdit2.Mode = StartMode(); // as at the program's start: other tests may leave another panel's mode
            // Built inside Dialogs.Run so the about box and any other dialog shown at startup is
            // answered and recorded.
            _w = Dialogs.Run(() => new Window());
            StartDialogs = Dialogs.Seen.ToList();
            StartPanel = _w.Find<SimpleContainer>("frame").CurrentControl;
            return _w;
        }

        /// <summary>A key pressed in the window, as its message loop hands it on.</summary>
        public bool Key(Keys keys)
        {
            // 0x100 is WM_KEYDOWN. Its wParam carries only the key code, while ProcessCmdKey
            // receives the full keys with modifiers. The result is true when a shortcut handled
            // the key.
            Message m = Message.Create(Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
            return ProcessCmdKey(ref m, keys);
        }

        /// <summary>
        /// Searches all descendants; index 0 throws when nothing matches, so a missing control
        /// fails the test at once.
        /// </summary>
        public T Find<T>(string name) where T : Control { return (T)Controls.Find(name, true)[0]; }

        /// <summary>
        /// Items.Find with searchAllChildren true also searches drop-down items, so menu entries
        /// are found by name.
        /// </summary>
        public ToolStripItem Item(string strip, string name) { return Find<ToolStrip>(strip).Items.Find(name, true)[0]; }

        public DragDropEffects Drop(params string[] files)
        {
            // The paths go into a FileDrop data object as a drag would carry them, with Copy
            // allowed and no effect chosen yet.
            DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            // OnDragOver decides the effect, and the drop only happens when it chose Copy; the
            // returned effect lets a test see whether the files were accepted.
            OnDragOver(e);
            if (e.Effect == DragDropEffects.Copy) OnDragDrop(e);
            return e.Effect;
        }
    }

    public class MainFormTests
    {
        /// <summary>
        /// Every property goes through Window.Get, so whichever test first touches one of them
        /// builds the window.
        /// </summary>
        static Window W { get { return Window.Get(); } }
        static CurveListBox List { get { return W.Find<CurveListBox>("listCurves"); } }
        /// <summary>
        /// Read fresh on each use, unlike Window.StartPanel, so it shows the panel after the latest
        /// switch.
        /// </summary>
        static Control Panel { get { return W.Find<SimpleContainer>("frame").CurrentControl; } }

        /// <summary>
        /// Writes a LAS 2.0 file with depths 100, 100.5 and 101, PS values 1, 2, 3 and KS values
        /// 10, 20, 30, and overwrites the same path on each call. At depth 101 PS is 3, which the
        /// open test checks.
        /// </summary>
        static string Las()
        {
            // A folder of its own: the file dialog lists nothing else (Mono makes thumbnails of pictures).
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "he2_main")).FullName, "well.las");
            // LasReader finds a value two spaces after the unit.
            File.WriteAllText(path, "~Version information\n VERS.  2.0 : CWLS LOG ASCII STANDARD -VERSION 2.0\n WRAP.  NO : ONE LINE PER DEPTH STEP\n"
                + "~Well information\n STRT.M  100.0 :\n STOP.M  101.0 :\n STEP.M  0.5 :\n NULL.  -999.25 :\n WELL.  W1 : WELL\n"
                + "~Curve information\n DEPT.M  : DEPTH\n PS.MV  : PS\n KS.OHMM  : KS\n"
                + "~A  DEPT PS KS\n 100.0 1 10\n 100.5 2 20\n 101.0 3 30\n");
            // These flags are left set after the call, so later imports also check PS and KS.
            foreach (string n in new[] { "PS", "KS" }) HEdit2.Options.Curves[n].Loading = true;
            return path;
        }

        /// <summary>Runs a call that opens the LAS file: the file dialog gets its path, the import dialog takes PS and KS (their options mark them for loading), without marks.</summary>
        static T Import<T>(string las, Func<T> call)
        {
            bool marks = HEdit2.Options.Marks.ImportMarks;
            HEdit2.Options.Marks.ImportMarks = false;
            // Mark import is off only for this call; the prepare callback sees every dialog the
            // call opens.
            try { return Dialogs.Run(call, f => TestDoc.FileName(f, las)); }
            finally { HEdit2.Options.Marks.ImportMarks = marks; }
        }

        static Document Doc(params string[] selected)
        {
            // Touching W builds the window first, so it already exists when the test document is
            // made.
            W.GetType();
            Document doc = TestDoc.TwoCurves();
            // The selection is filtered by name; unknown names are ignored, and no names gives an
            // empty selection.
            HEdit2.Selected.Curves = doc.Curves.ToArray().Where(c => selected.Contains(c.Name)).ToArray();
            return doc;
        }

        /// <summary>
        /// Null becomes an empty array, so tests can assert Empty without a null check.
        /// </summary>
        static string[] Names(IEnumerable<Curve> curves) { return curves == null ? new string[0] : curves.Select(c => c.Name).ToArray(); }

        [Fact]
        public void StartsUnlicensedWithAboutMenusToolbarsAndCurveList()
        {
            // Touching W makes sure the startup dialogs have been recorded in StartDialogs.
            W.GetType();
            Assert.Contains(Window.StartDialogs, s => s.StartsWith("AboutForm"));
            ToolStripItemCollection file = ((ToolStripMenuItem)W.Item("menuMain", "mmi_File")).DropDownItems;
            Assert.Equal(new[] { "Создать", "Открыть", "Добавить", "Последние файлы", "Закрыть", "Выход" },
                file.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).Select(i => i.Text).ToArray());
            // In an unlicensed start these save and export commands are not registered at all, so
            // GetAction returns null.
            foreach (string name in new[] { "File.Save", "File.SaveAs", "File.Export" }) Assert.Null(ActionList.GetAction(name));
            // Searching with false looks only at the window's direct children.
            Assert.True(((ToolStrip)W.Controls.Find("toolBar", false)[0]).Items.Count > 8); // the window's own, not a panel's
            Assert.Equal(new[] { "Вверх", "Вниз", "Удалить" }, W.Find<ToolStrip>("toolList").Items.OfType<ToolStripButton>().Select(i => i.Text).ToArray());
            Assert.NotNull(List);
        }

        [Fact]
        public void StartsOnTheStartPanelWhoseOpenLinkOpensAFileIntoEdit()
        {
            W.GetType();
            Assert.IsType<PanelStart>(Window.StartPanel);
            LinkLabel open = TestDoc.All(Window.StartPanel).OfType<LinkLabel>().Single(l => l.Text == "Открыть");
            string las = Las();
            // OnLinkClicked is protected, so it is invoked through reflection with the first link,
            // the same event a click raises.
            Import(las, () => typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(open, new object[] { new LinkLabelLinkClickedEventArgs(open.Links[0]) }));
            Assert.Equal(new[] { "PS", "KS" }, Names(HEdit2.Document.Curves));
            Assert.Same(PanelEdit.Instance, Panel);
        }

        [Fact]
        public void FileNewAndCloseDropAChangedDocumentUnaskedWhenUnlicensed()
        {
            Document doc = Doc("GK");
            HEdit2.Selected.Depth = new Range(102, 104);
            Assert.True(Dialogs.Exec("Edit.Cut"));
            // A caption ending in "*]" shows the document has unsaved changes after the cut.
            Assert.EndsWith("*]", W.Text);
            Assert.True(Dialogs.Exec("File.New"));
            // No dialog appears, so the changed document is dropped without asking.
            Assert.Empty(Dialogs.Seen);
            Assert.NotSame(doc, HEdit2.Document);
            Assert.Empty(Names(List.Curves));
            // Adding a curve to the replaced document must not reach the list, which shows the
            // list no longer follows the old document.
            doc.Curves.Add(TestDoc.MakeCurve("PS", 0)); // issue 19, find 49: the old document no longer fills the list
            Assert.Empty(Names(List.Curves));
            Assert.True(Dialogs.Exec("File.Close"));
            Assert.Empty(Dialogs.Seen);
            Assert.Null(HEdit2.Document);
            Assert.Equal("Hole Editor 2", W.Text);
            // With no document open, the close command is disabled.
            Assert.False(ActionList.GetAction("File.Close").Enabled);
        }

        [Fact]
        public void MenuShortcutsRunTheirCommands()
        {
            Document doc = Doc("GK");
            // Ctrl+N goes through ProcessCmdKey as a real key press; true means a shortcut handled
            // it, and a new document replaces doc.
            Assert.True(W.Key(Keys.Control | Keys.N));
            Assert.NotSame(doc, HEdit2.Document);
        }

        [Fact]
        public void FileOpenLoadsTheChosenFileThroughImport()
        {
            string las = Las();
            Doc();
            // On failure the message lists every dialog seen, to show where the open stopped.
            Assert.True(Import(las, () => ActionList.Execute("File.Open")), string.Join("\n", Dialogs.Seen));
            Assert.Contains(Dialogs.Seen, s => s.StartsWith("ImportForm"));
            Assert.Equal(new[] { "PS", "KS" }, Names(HEdit2.Document.Curves));
            Assert.Equal(new[] { "PS", "KS" }, Names(List.Curves));
            // 3 is PS at depth 101, the file's third row.
            Assert.Equal(3f, HEdit2.Document.Curves[0].Data.GetValue(101));
            // Opening remembers the file's folder in the options.
            Assert.Equal(Path.GetDirectoryName(las), HEdit2.Options.Path.DocFolder);
        }

        [Fact]
        public void FileAddAndDroppedFilesAppendCurves()
        {
            string las = Las();
            Doc();
            // File.Add appends PS and KS after GK and NGK as an undoable change.
            Assert.True(Import(las, () => ActionList.Execute("File.Add")));
            Assert.Equal(new[] { "GK", "NGK", "PS", "KS" }, Names(List.Curves));
            Assert.True(ActionList.GetAction("Edit.Undo").Enabled);
            // Dropping onto an open document appends again, so PS and KS appear twice.
            Assert.Equal(DragDropEffects.Copy, Import(las, () => W.Drop(las)));
            Assert.Equal(new[] { "GK", "NGK", "PS", "KS", "PS", "KS" }, Names(HEdit2.Document.Curves));
            // With no document, dropping the file twice builds a new document from both copies: 2
            // curves each, so 4.
            HEdit2.Document = null;
            Import(las, () => W.Drop(las, las));
            Assert.Equal(4, HEdit2.Document.Curves.Count);
        }

        [Fact]
        public void FileRecentOpensTheListedFile()
        {
            string las = Las();
            Doc();
            HEdit2.Options.RecentFiles.Add(las);
            // Update is called so the recent files menu picks up the path just added.
            ActionList.Update("File.Recent");
            ToolStripMenuItem recent = ((ToolStripMenuItem)W.Item("menuMain", "mmi_File")).DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "Последние файлы");
            Assert.True(recent.Enabled);
            ToolStripItem item = recent.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == las);
            // PerformClick returns nothing, so the lambda returns 0 to fit Import's Func<T>.
            Import(las, () => { item.PerformClick(); return 0; });
            Assert.Equal(new[] { "PS", "KS" }, Names(HEdit2.Document.Curves));
        }

        [Fact]
        public void ExitClosesTheDocumentAndEndsTheMessageLoop()
        {
            Doc();
            bool done = false;
            // A separate STA thread runs a message loop of its own; Exit is executed once its form
            // is shown, and done is set only after Application.Run returns.
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                Form f = new Form();
                f.Shown += delegate { ActionList.Execute("Exit"); };
                Application.Run(f);
                done = true;
            });
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();
            // Join waits at most 20 seconds, so a loop that never ends fails the test instead of
            // hanging it.
            Assert.True(t.Join(20000) && done);
            Assert.Null(HEdit2.Document);
        }

        [Fact]
        public void EditUndoRevertsTheLastChangeAndTheCaption()
        {
            Document doc = Doc("GK");
            HEdit2.Selected.Depth = new Range(102, 104);
            // GK holds index+1 at each step of 0.5, so 102 (index 4) holds 5; cutting 102..104
            // splits its data into two ranges.
            Assert.True(Dialogs.Exec("Edit.Cut"));
            Assert.Equal(2, doc.Curves[0].Data.GetRanges().Length);
            ToolStripItem undo = ((ToolStripMenuItem)W.Item("menuMain", "mmi_Edit")).DropDownItems[0];
            Assert.True(undo.Enabled);
            // The undo item's text names the last command.
            Assert.Equal("Отменить Вырезать", undo.Text);
            Assert.True(Dialogs.Exec("Edit.Undo"));
            Assert.Single(doc.Curves[0].Data.GetRanges());
            Assert.Equal(5f, doc.Curves[0].Data.GetValue(102));
            Assert.False(undo.Enabled);
            // After undo the caption loses its change marker.
            Assert.DoesNotContain("*", W.Text);
        }

        [Fact]
        public void EditCutCopyPasteAndPasteNewGoThroughTheClipboard()
        {
            Document doc = Doc("GK");
            HEdit2.Selected.Depth = new Range(101, 102);
            Assert.True(Dialogs.Exec("Edit.Copy"));
            // Copy writes tab-separated text: a header with Depth and the curve's alias, then
            // depth and value with three decimals, such as 101 and 3.
            Assert.StartsWith("Depth\t" + doc.Curves[0].Alias + "\n101.000\t3.000", Clipboard.GetText());
            HEdit2.Selected.Curves = new[] { doc.Curves[1] };
            Assert.True(Dialogs.Exec("Edit.Paste"));
            // Pasting onto NGK over 101..102 writes GK's values, so 102 holds 5. The 15 at 102.5
            // lies outside the copied range and is not GK's value (6), so the paste stopped at
            // 102.
            Assert.Equal(5f, doc.Curves[1].Data.GetValue(102));
            Assert.Equal(15f, doc.Curves[1].Data.GetValue(102.5));
            Assert.True(Dialogs.Exec("Edit.PasteNew"));
            // PasteNew adds a curve named by the copied alias, covering just 101..102.
            Assert.Equal(new[] { "GK", "NGK", doc.Curves[0].Alias }, Names(List.Curves));
            Assert.Equal(new Range(101, 102), doc.Curves[2].Data.Range);
            HEdit2.Selected.Curves = new[] { doc.Curves[0] };
            Assert.True(Dialogs.Exec("Edit.Cut"));
            // Cutting GK over 101..102 leaves gaps inside that range; the clipboard holds 101.5
            // with 4.
            Assert.True(float.IsNaN(doc.Curves[0].Data.GetValue(101.5)));
            Assert.Contains("\n101.500\t4.000", Clipboard.GetText());
            Assert.Empty(Dialogs.Seen);
            Clipboard.Clear();
            // With an empty clipboard Paste returns false and shows a single message box.
            Assert.False(Dialogs.Exec("Edit.Paste"));
            Assert.StartsWith("MessageBoxForm", Dialogs.Seen.Single());   // "Данные в буфере обмена не содержат кривых", no exception
        }

        [Fact]
        public void CurvesRemoveAndRemoveRangeAskThenCut()
        {
            Document doc = Doc("GK");
            // With no depth selected the command declines without any dialog.
            Assert.False(Dialogs.Exec("Curves.RemoveRange"));
            Assert.Empty(Dialogs.Seen);
            HEdit2.Selected.Depth = new Range(102, 104);
            Assert.True(Dialogs.Exec("Curves.RemoveRange"));
            // With a range selected, one confirmation is shown and accepted before the cut.
            Assert.Single(Dialogs.Seen);
            Assert.Equal(2, doc.Curves[0].Data.GetRanges().Length);
            Assert.True(Dialogs.Exec("Curves.Remove"));
            Assert.Equal(new[] { "NGK" }, Names(List.Curves));
        }

        [Fact]
        public void CurvesMoveUpAndDownReorderTheList()
        {
            Doc("NGK");
            Assert.True(Dialogs.Exec("Curves.MoveUp"));
            Assert.Equal(new[] { "NGK", "GK" }, Names(List.Curves));
            // NGK is already first, so a second MoveUp returns false.
            Assert.False(Dialogs.Exec("Curves.MoveUp"));
            Assert.True(Dialogs.Exec("Curves.MoveDown"));
            Assert.Equal(new[] { "GK", "NGK" }, Names(List.Curves));
        }

        [Fact]
        public void MarksRemoveExCreateMissingCorrectDepthAndRemove()
        {
            Document doc = new Document();
            Curve c = new Curve("GK", 0.5, new Range(100, 140));
            // The curve covers 100..140 at step 0.5, 81 values, and each value equals its index.
            for (int i = 0; i < c.Data.Count; i++) c.Data[i] = i;
            c.Data.CreateMarks();
            c.Marks.Add(new[] { 0, 20, 61, 62 });   // 100, 110, 130.5, 131: one missing at 120, 131 repeats 130.5
            doc.Curves.Add(c);
            W.GetType();
            HEdit2.Document = doc;
            HEdit2.Selected.Curves = new[] { c };
            // RemoveEx keeps one mark of the close pair 130.5 and 131, leaving 100, 110 and 131.
            Assert.True(Dialogs.Exec("Marks.RemoveEx"));
            Assert.Equal(new[] { 100, 110, 131.0 }, c.Marks.GetMarks().ToArray());
            Assert.True(Dialogs.Exec("Marks.CreateMissing"));
            Assert.Equal(4, c.Marks.Count);
            // The added mark lies between 110 and 131, whose midpoint is 120.5; precision 0
            // compares values rounded to whole units.
            Assert.Equal(120.5, c.Marks.GetMark(2), 0);
            int listed = 0;
            EmptyEventHandler count = () => listed++;
            HEdit2.Selected.CurvesDataChanged += count;   // the curve list repaints its depth column on it
            try { Assert.True(Dialogs.Exec("Marks.CorrectDepth")); }
            finally { HEdit2.Selected.CurvesDataChanged -= count; }
            // CorrectDepth must raise CurvesDataChanged exactly once.
            Assert.Equal(1, listed);
            double[] m = c.Marks.GetMarks().ToArray();
            // After CorrectDepth, consecutive marks are 10 apart: m holds 4 depths, so 3
            // differences.
            Assert.Equal(new[] { 10.0, 10.0, 10.0 }, m.Zip(m.Skip(1), (a, b) => b - a).ToArray());
            // viewCurves is private in PanelEdit, so reflection reads it from the current panel.
            CurveViewBox view = (CurveViewBox)typeof(PanelEdit).GetField("viewCurves", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Panel);
            Assert.Equal(c.Data.Range, view.FullDepth);   // the selection is told of the new depths
            // A window of ±1 around the second mark selects only that mark for Remove.
            HEdit2.Selected.Depth = new Range(m[1] - 1, m[1] + 1);
            Assert.True(Dialogs.Exec("Marks.Remove"));
            Assert.Equal(3, c.Marks.Count);
            Assert.Empty(Dialogs.Seen.Where(s => s.StartsWith("ExceptionDialog")));
            c.Marks.Add(new[] { c.Marks.GetIndex(0) + 4 });   // issue 22, find 62: 2 m after a mark, under half the step
            string shown = null;   // Mono's message box keeps its text in msgbox_text
            // CreateMissing still returns true while it reports the too-close marks in a message
            // box, whose text the callback captures.
            Assert.True(Dialogs.Run(() => ActionList.Execute("Marks.CreateMissing"), f => shown = (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f)));
            Assert.Equal("Расстояние между метками слишком мало", shown);
        }

        [Fact]
        public void UserRangeAddStoresTheSelectedDepthRounded()
        {
            Document doc = Doc("GK");
            // The six-decimal selection shows that rounding happens when the range is stored.
            HEdit2.Selected.Depth = new Range(101.123456, 103.5);
            Assert.True(Dialogs.Exec("UserRange.Add"));
            Assert.Contains(Dialogs.Seen, s => s.StartsWith("UserRangeDialog"));
            UserRange r = doc.Ranges.Cast<UserRange>().Single();
            Assert.Equal(Math.Round(101.123456, HEdit2.Options.View.RoundDepth), r.Range.Min);
            // Adding the range clears the depth selection, which disables the command.
            Assert.True(HEdit2.Selected.Depth.IsNull);
            Assert.False(ActionList.GetAction("UserRange.Add").Enabled);
        }

        [Fact]
        public void ViewAndStatSwitchesToggleTheirOptionInEditModeOnly()
        {
            Doc("GK");
            string[] names = { "View.Curve.Fill", "View.Marks.Values", "View.Curve.Points", "View.Curve.Value0", "View.Curve.Depth0",
                "View.Curve.DepthNet", "View.Curve.ValueNet", "Curve.Stat.Min", "Curve.Stat.Avg", "Curve.Stat.Max",
                "Curve.Stat.Mediana", "Curve.Stat.Mod", "Curve.Stat.AvgSquare", "Curve.Stat.Common" };
            // The two option values are read before the loop to show that toggling reaches the
            // options themselves.
            bool stat = HEdit2.Options.View.Stat.Mediana, fill = HEdit2.Options.View.CurveFill;
            foreach (string n in names)
            {
                ActionBase a = ActionList.GetAction(n);
                bool was = a.Checked;
                Assert.True(Dialogs.Exec(n), n);
                Assert.Equal(!was, a.Checked);
            }
            Assert.NotEqual(stat, HEdit2.Options.View.Stat.Mediana);
            Assert.NotEqual(fill, HEdit2.Options.View.CurveFill);
            HEdit2.Mode = HeMode.Page;
            // In Page mode every switch returns false; finally returns to Edit even when an assert
            // fails.
            try { foreach (string n in names) Assert.False(ActionList.Execute(n), n); }
            finally { HEdit2.Mode = HeMode.Edit; }
            // Running each switch a second time restores the options that the first loop flipped,
            // for later tests.
            foreach (string n in names) ActionList.Execute(n);
        }

        [Fact]
        public void ViewZoomOneScaleTileAndAllSetValueRanges()
        {
            Document doc = Doc("GK", "NGK");
            Range gk = doc.Curves[0].ValueRange, ngk = doc.Curves[1].ValueRange;
            // OneScale gives both curves one shared value range; the comparison is by text so that
            // rounding differences in the doubles do not matter.
            Assert.True(Dialogs.Exec("View.Zoom.OneScale"));
            Assert.Equal(new Range(-4.8, 35.8).ToString(), doc.Curves[0].ValueRange.ToString());
            Assert.Equal(doc.Curves[0].ValueRange, doc.Curves[1].ValueRange);
            Assert.True(Dialogs.Exec("View.Zoom.Tile"));
            Assert.Equal(new Range(0, 44), doc.Curves[0].ValueRange);
            Assert.Equal(new Range(-13, 31), doc.Curves[1].ValueRange);
            Assert.True(Dialogs.Exec("View.Zoom.All"));
            Assert.Equal(new Range(-3, 25), doc.Curves[0].ValueRange);
            Assert.Equal(new Range(6, 34), doc.Curves[1].ValueRange);
            doc.Curves[0].ValueRange = gk;
            doc.Curves[1].ValueRange = ngk;
        }

        [Fact]
        public void PanelsSwitchTheFrameAndSummaryListsSelectedCurves()
        {
            Doc("GK");
            try
            {
                Assert.True(Dialogs.Exec("Panel.Summary"));
                Assert.Same(PanelInfo.Instance, Panel);
                string text = TestDoc.All(PanelInfo.Instance).OfType<RichTextBox>().Single().Text;
                Assert.Contains("GK", text);
                // The summary shows only the selected GK with its depth interval.
                Assert.Contains("Интервал: " + new Range(100, 110), text);
                Assert.DoesNotContain("NGK", text);
                Assert.True(Dialogs.Exec("Panel.Page"));
                Assert.Same(PanelPage.Instance, Panel);
                Assert.True(ActionList.GetAction("Panel.Page").Checked);
                Assert.True(Dialogs.Exec("Panel.Edit"));
                Assert.Same(PanelEdit.Instance, Panel);
                // Setting Mode directly switches the frame to a start panel without running a
                // command.
                HEdit2.Mode = HeMode.Start;
                Assert.IsType<PanelStart>(Panel);
                Assert.Equal(new[] { "Создать", "Открыть", "Справка" }, TestDoc.All(Panel).OfType<LinkLabel>().Select(l => l.Text).ToArray());
            }
            finally { HEdit2.Mode = HeMode.Edit; }
        }

        [Fact]
        public void HelpAboutShowsVersionAndThatTheCopyIsUnlicensed()
        {
            W.GetType();
            Assert.True(Dialogs.Exec("Help.About"));
            // The answered about box is recorded with all its texts, which include the version
            // string and the unlicensed notice.
            Assert.Contains(Dialogs.Seen, s => s.StartsWith("AboutForm") && s.Contains("версия " + HEdit2.VersionString) && s.Contains("не зарегистрирована"));
        }

        [Fact]
        public void SelectButtonsSelectCurvesByStatus()
        {
            Document doc = Doc();
            doc.Curves[0].Status = CurveStatus.Control;
            doc.Curves[1].Status = CurveStatus.Print;
            ToolStripSplitButton btn = (ToolStripSplitButton)W.Item("toolList", "btnSelect");
            // The split button's main part selects NGK, the curve with Print status.
            btn.PerformButtonClick();
            Assert.Equal(new[] { "NGK" }, Names(HEdit2.Selected.Curves));
            // The Control item selects GK both in the list and in HEdit2's selection.
            btn.DropDownItems["btnSelectControl"].PerformClick();
            Assert.Equal(new[] { "GK" }, Names(List.SelectedCurves));
            Assert.Equal(new[] { "GK" }, Names(HEdit2.Selected.Curves));
            // No curve has the deleting status, so the selection becomes empty.
            btn.DropDownItems["btnSelectDeleting"].PerformClick();
            Assert.Empty(HEdit2.Selected.Curves);
        }
    }
}
