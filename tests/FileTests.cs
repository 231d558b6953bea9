/*
 * Round-trip tests for document files. A document built by TestDoc is saved through IOManager to a
 * temporary file and opened again, and its curves, values, marks, ranges and print pages are
 * compared with what went in. Each save and open runs inside Modal, whose timer answers the
 * dialogs the call raises. Modal also sets the curve loading and mark import options for the call
 * and puts them back afterwards. LAS header parsing is checked directly through Las, and one test
 * drives ImportForm's curve list to see how its OK button follows the checks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.IO;
using melteNor.HE2.Print;
using melteNor.HE2.UI;
using melteNor.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>Files saved through IOManager open again through IOManager (the curve formats through ImportForm).</summary>
    public class FileTests
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no dashes) gives each call its own file in the
        /// shared temp folder, so repeated or parallel runs never meet an old file; only ext
        /// differs between the theory's cases.
        /// </summary>
        static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "he2test_" + Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>
        /// Runs a file job that may show a dialog. A timer in the dialog's loop presses OK on the
        /// ImportForm (the curves to import are checked by its LoadDefaults, from the curve options)
        /// and on CsvAdapter's RadioForm (its first choice, the comma), and closes anything else
        /// (IOManager's error message box), so no test can hang.
        /// </summary>
        static T Modal<T>(Func<T> run, string[] load)
        {
            // The old Loading flags are kept in the order of load, so the finally block can
            // restore each one by index.
            var keep = load.Select(n => HEdit2.Options.Curves[n].Loading).ToArray();
            bool marks = HEdit2.Options.Marks.ImportMarks;
            // Every named curve except DEPTH is marked for loading, so the import defaults check
            // the data curves and leave DEPTH unchecked; with an empty load array no curve option
            // changes.
            foreach (string n in load) HEdit2.Options.Curves[n].Loading = n != "DEPTH";
            HEdit2.Options.Marks.ImportMarks = false;
            // ticks is shared by all ticks and is only incremented when the form is an ImportForm
            // or RadioForm, because of short-circuiting. After 20 presses those forms are closed
            // instead, so a dialog that keeps reappearing cannot loop forever.
            int ticks = 0;
            // A Windows Forms timer ticks through the UI thread's message queue, which a modal
            // dialog keeps pumping, so the handler runs while run() is blocked inside ShowDialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot, because closing a form while enumerating
                // Application.OpenForms would change the collection.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if ((f is ImportForm || f is RadioForm) && ticks++ < 20) f.AcceptButton.PerformClick();
                    else f.Close();
                }
            };
            timer.Start();
            try { return run(); }
            finally
            {
                // Disposing stops the timer before the options are restored, so no later tick can
                // touch the forms of another test.
                timer.Dispose();
                for (int i = 0; i < load.Length; i++) HEdit2.Options.Curves[load[i]].Loading = keep[i];
                HEdit2.Options.Marks.ImportMarks = marks;
            }
        }

        [Fact]
        public void HlxKeepsCurvesValuesMarksAndPages()
        {
            Document doc = TestDoc.TwoCurves();
            Curve gk = doc.Curves[0];
            // The marks list is created on the data before indexes are added to it through
            // gk.Marks.
            gk.Data.CreateMarks();
            gk.Marks.Add(new[] { 2, 6 });
            gk.Marks.Ly = 1;
            gk.Marks.Cpm = 102;
            gk.ValueMarks.Add(new UserMark(5, "v", Color.Blue));
            gk.Fill.Value = 7.5f;
            doc.Values.SetValue("WELL", "12");
            doc.Marks.Add(new UserMark(104, "m", Color.Red));
            doc.Ranges.Add(new UserRange(101, 102));
            var page = new PrintPage { Name = "Лист" };
            doc.Pages.Add(page);
            // The print page refers to NGK through a curve list, so reopening must link the
            // PrintCurve to the loaded curve object, which Assert.Same checks below.
            page.Add(new PrintCurveList()).Add(new PrintCurve(doc.Curves[1]));

            string path = TempFile(".hlx");
            try
            {
                // With an empty load array Modal changes no curve option and only answers whatever
                // box the save shows.
                Assert.True(Modal(() => IOManager.SaveFile(path, doc), new string[0]));
                Document d;
                using (File.OpenRead(path)) d = Modal(() => IOManager.OpenFile(path), new string[0]); // read-only: another reader holds it
                Assert.NotNull(d);
                Assert.Equal(new[] { "GK", "NGK" }, d.Curves.Select(c => c.Name));
                Assert.Equal(doc.Curves[1].Data.ToArray(), d.Curves[1].Data.ToArray());
                Assert.Equal(new Range(100, 110), d.Curves[0].Data.Range);
                Assert.Equal("12", d.Values.GetValue("WELL"));
                Assert.Equal(new[] { 2, 6 }, d.Curves[0].Marks.GetIndexes());
                // Cpm and Ly are compared as one double array, so a single assert covers both mark
                // settings.
                Assert.Equal(new[] { 102.0, 1.0 }, new[] { d.Curves[0].Marks.Cpm, d.Curves[0].Marks.Ly });
                Assert.Equal(5, d.Curves[0].ValueMarks.Single().Value);
                Assert.Equal(7.5f, d.Curves[0].Fill.Value);
                Assert.Equal(104, d.Marks.Single().Value);
                Assert.Equal(new Range(101, 102), d.Ranges.Single().Range);
                PrintPage p = d.Pages.Cast<PrintPage>().Single();
                Assert.Equal("Лист", p.Name);
                // Walks page, then PrintCurveList, then PrintCurve; Single fails if the save
                // dropped or duplicated a child.
                PrintCurve pc = p.GetChilds().OfType<PrintCurveList>().Single().GetChilds().OfType<PrintCurve>().Single();
                Assert.Same(d.Curves[1], pc.Curve);
            }
            finally { File.Delete(path); }
        }

        [Theory]
        [InlineData(".las")]
        [InlineData(".txt")]
        [InlineData(".csv")]
        public void CurveFileImportsAgainThroughImportForm(string ext)
        {
            Document doc = TestDoc.TwoCurves();
            // Index 3 is depth 101.5 (start 100, step 0.5). The NaN checks that gaps survive the
            // text formats; float.Equals treats NaN as equal to NaN, so the array comparison below
            // still passes.
            doc.Curves[0].Data[3] = float.NaN;
            string path = TempFile(ext);
            try
            {
                Assert.True(Modal(() => IOManager.SaveFile(path, doc), new string[0]));
                Document d;
                // Naming DEPTH, GK and NGK makes OK import exactly the two data curves, with DEPTH
                // left unchecked.
                using (File.OpenRead(path)) d = Modal(() => IOManager.OpenFile(path), new[] { "DEPTH", "GK", "NGK" }); // read-only: another reader holds it
                Assert.NotNull(d);
                Assert.Equal(doc.Curves.Select(c => c.Alias), d.Curves.Select(c => c.Name)); // the files name curves by alias
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { } // closed once read: it opens again
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(new Range(100, 110), d.Curves[i].Data.Range);
                    // Step is compared to six decimal places because text formats store depths as
                    // printed decimals.
                    Assert.Equal(0.5, d.Curves[i].Data.Step, 6);
                    Assert.Equal(doc.Curves[i].Data.ToArray(), d.Curves[i].Data.ToArray());
                }
            }
            finally { File.Delete(path); }
        }

        [Fact] // issue 20, find 8
        public void LasSkipsHeaderLineWithoutDot()
        {
            string path = TempFile(".las");
            // The header line "WELL W1" has no dot after its mnemonic, so it must be skipped; only
            // STEP remains in Well, which makes Count 1.
            File.WriteAllText(path, "~Well information\n STEP.M  0.5 :\n WELL W1\n~A\n 100.0\n");
            try
            {
                Las las = new Las(path);
                Assert.Equal("0.5", las.Well.GetValue("STEP"));
                Assert.Equal(1, las.Well.Count);
            }
            finally { File.Delete(path); }
        }

        /// <summary>
        /// ImportForm's ItemCheck handler runs before the list takes the new state; the OK button
        /// it refreshes follows the state after the check (SetItemChecked, as the Space key).
        /// </summary>
        [Fact] // issue 21, find 12
        public void ImportFormItemCheckFollowsTheNewState()
        {
            string path = TempFile(".las");
            // ok[0] is the OK button's state after every item is unchecked, and ok[1] is its state
            // after item 1 is checked again; the test expects false, then true.
            bool[] ok = new bool[2];
            try
            {
                Assert.True(Modal(() => IOManager.SaveFile(path, TestDoc.TwoCurves()), new string[0]));
                TestDoc.Answer<ImportForm>(f =>
                {
                    CheckedListBox list = (CheckedListBox)f.Controls.Find("listCurves", true)[0];
                    // Item 1 is checked first so that the uncheck loop ends with a real change.
                    // ok[0] then reads false only if the button follows the state after each
                    // change.
                    list.SetItemChecked(1, true);
                    for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, false);
                    // DoEvents lets any refresh posted by the check handler run before Enabled is
                    // read.
                    Application.DoEvents();
                    ok[0] = ((Button)f.AcceptButton).Enabled;
                    list.SetItemChecked(1, true);
                    Application.DoEvents();
                    ok[1] = ((Button)f.AcceptButton).Enabled;
                });
                // The handler never presses OK, so the import is not accepted and OpenFile returns
                // null.
                Assert.Null(IOManager.OpenFile(path));
                Assert.Equal(new[] { false, true }, ok);
            }
            finally { File.Delete(path); }
        }
    }
}
