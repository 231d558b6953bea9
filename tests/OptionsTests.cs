/*
 * Each test runs the Options command and edits the open dialog's controls, which it finds by name.
 * It then checks the live options and a fresh load of what they saved. The fixture installs its
 * own options by writing HEdit2's private static field through reflection, so HEdit2.Options must
 * read that field for the asserts to hold. The environment variables must be set before the first
 * Opt is built, because that Opt reads its files from wherever XDG_CONFIG_HOME points at that
 * moment. SaveAndLoad compares in two steps: the live instance writes itself when disposed, and a
 * separate instance reads the files back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>
    /// Edit → Options as the menu runs it (ActionList.Execute), the open dialog edited and closed
    /// from a timer. Each test gets fresh options in a temporary settings folder and puts the
    /// program's own back afterwards; HKEY_CLASSES_ROOT goes to a temporary Mono registry.
    /// </summary>
    public class OptionsTests : IDisposable
    {
        /// <summary>
        /// Static, so the process has one random root for all tests in this class; it holds the
        /// shared registry folder and one config folder per test instance.
        /// </summary>
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "he2-options-" + Guid.NewGuid().ToString("N"));
        static readonly string Registry = Path.Combine(Temp, "registry");
        /// <summary>
        /// The field the fixture overwrites to replace the options the rest of the program sees
        /// through HEdit2.Options.
        /// </summary>
        static readonly FieldInfo OptionsField = typeof(HEdit2).GetField("_options", BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the program's
        /// instance before the constructor replaces it; Dispose writes it back.
        /// </summary>
        readonly Opt _programOptions = HEdit2.Options;
        /// <summary>
        /// Read in an initializer for the same reason, before the constructor changes the variable;
        /// a null here is passed back in Dispose and removes the variable again.
        /// </summary>
        readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// A new GUID for each instance, and xUnit builds a new instance for every test, so no test
        /// sees another test's Options.xml or curve files; the folder itself is not created here.
        /// </summary>
        readonly string _config = Path.Combine(Temp, Guid.NewGuid().ToString("N"));

        public OptionsTests()
        {
            // Mono reads MONO_REGISTRY_PATH once a process, at the first registry call (the Shell page reads it).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
            // Mono's ApplicationData, where PathOptions keeps Options.xml and the curve files.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
            // Only after XDG_CONFIG_HOME points at the still empty folder, so this load finds no
            // saved files from the program or other tests.
            OptionsField.SetValue(null, Reload());
        }

        public void Dispose()
        {
            OptionsField.SetValue(null, _programOptions);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            // DirectoryNotFoundException derives from IOException, so a test that never wrote a
            // settings file also ends quietly; the registry folder under Temp is not removed here.
            try { Directory.Delete(_config, true); } catch (IOException) { }
        }

        /// <summary>Options as the program loads them at start; never saved again by the finalizer.</summary>
        static Opt Reload()
        {
            Opt o = new Opt();
            // Reload also builds throwaway copies, such as the defaults in the first test, and
            // each of them would otherwise have its own finalizer save.
            GC.SuppressFinalize(o);
            return o;
        }

        /// <summary>Options' own save (Dispose), then a load of what it wrote.</summary>
        static Opt SaveAndLoad()
        {
            // The live instance stays in the field after this save, so later steps of the same
            // test still act on it; the returned Opt is a separate object read from disk.
            HEdit2.Options.Dispose();
            return Reload();
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants; Single throws if the name is missing or matches twice, so
            // a renamed or duplicated control fails the test.
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the Options command; edit changes the open dialog, then its OK or Cancel button
        /// closes it. Any other modal window (an error box) fails the test instead of blocking it.
        /// </summary>
        static void RunOptions(Action<Form> edit, bool ok)
        {
            TestDoc.Actions();
            Exception error = null;
            bool result = TestDoc.Run("Options", f =>
            {
                // An exception from the callback is stored instead of escaping, so the dialog is
                // still closed below and the command can return.
                try { if (!(f is OptionsForm)) throw new Exception("Unexpected window: " + f.Text); edit(f); }
                catch (Exception e) { error = e; }
                // This runs even after a failed edit, so the dialog never stays open and blocks
                // the rest of the run.
                if (ok) TestDoc.Ok(f); else TestDoc.Cancel(f);
            });
            // The stored exception becomes the inner one, so the failure shows both the dialog and
            // the original cause.
            if (error != null) throw new Exception("Options dialog", error);
            // TestDoc.Run must report true after the Cancel runs too, not only after OK.
            Assert.True(result);
        }

        /// <summary>Two curve option files, so the Curves page lists them (only curves marked for loading).</summary>
        static void TwoCurveFiles()
        {
            HEdit2.Options.Curves["gk"].Loading = true;
            HEdit2.Options.Curves["ngk"].Loading = true;
            // Saved into the temporary config folder, so the Curves page, which lists only curves
            // marked for loading, offers two entries to switch between.
            HEdit2.Options.Curves.Save();
        }

        [Fact]
        public void OpensWithEightPagesAndCancelChangesNothing()
        {
            TwoCurveFiles();
            // The .hlx association as it is before the dialog, to compare after the cancelled run.
            string hlx = new FileAssociation("").Registered(".hlx");
            string[] titles = null;
            RunOptions(f =>
            {
                ListBox pages = Find<ListBox>(f, "listPages");
                // Panels with no icon are not counted as pages in the expected title list.
                titles = pages.Items.Cast<IOptionsPanel>().Where(p => p.GetIcon() != null).Select(p => p.ToString()).ToArray();
                CheckedListBox types = Find<CheckedListBox>(f, "listTypes");
                // Each edit below is on a different page; after Cancel, the asserts check that
                // each of these values is still the default.
                types.SetItemChecked(types.Items.IndexOf(".hlx"), true);
                Find<TextBox>(f, "textMethod").Text = "ГК";
                Find<TextBox>(f, "textStep").Text = "12";
                // If this were applied, the options would end with no default values; the asserts
                // compare the count with a fresh load and require it to be non-zero.
                Find<DataGridView>(f, "gridValues").Rows.Clear();
                Find<ComboBox>(f, "cScale").SelectedItem = 500;
                Find<CheckBox>(f, "bAbsRMS").Checked = true;
                Find<CheckBox>(f, "bMin").Checked = true;
                Find<TextBox>(f, "textRoundDepth").Text = "4";
            }, false);
            Assert.Equal(new[] { "Типы файлов", "Кривые", "Отметки", "Параметры скважины", "Печать", "Погрешности", "Статистика", "Вид" }, titles);

            // defaults is a separate fresh load, used only for the default-value count.
            Opt o = HEdit2.Options, defaults = Reload();
            Assert.Equal(hlx, new FileAssociation("").Registered(".hlx"));
            // An empty backup means no association was taken over, so the checked .hlx never got
            // registered.
            Assert.Equal(0, o.Path.ShellBackUp.Count);
            Assert.Equal("gk", o.Curves["gk"].Method);
            // 10, 200, false and 1 are the values the edits (12, 500, checked, 4) would have
            // replaced.
            Assert.Equal(10, o.Marks.Step);
            Assert.Equal(defaults.DefaultValues.Count, o.DefaultValues.Count);
            Assert.NotEqual(0, o.DefaultValues.Count);
            Assert.Equal(200, o.Print.Scale);
            Assert.False(o.RMS.UseAbsRMS);
            Assert.False(o.View.Stat.Min);
            Assert.Equal(1, o.View.RoundDepth);
        }

        [Fact]
        public void ShellPageRegistersCheckedTypesAndRestoresTheOldOnes()
        {
            // Nothing may reach the machine's registry: Mono must already keep it in the temporary folder.
            Type handler = typeof(Microsoft.Win32.RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
            // machine_store is Mono's private field for the registry path; if it is not the
            // temporary folder, the test stops here, before any association is written.
            Assert.Equal(Registry, handler.GetField("machine_store", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));

            FileAssociation other = new FileAssociation("Other.Type");
            // .las already belongs to another type, so registering it from the dialog has an old
            // owner to back up and later restore.
            other.Register(".las");
            // check(on) requires that .las is shown with the opposite state, sets it to on and
            // presses OK, so each call is a real change.
            Action<bool> check = on => RunOptions(f =>
            {
                CheckedListBox types = Find<CheckedListBox>(f, "listTypes");
                int i = types.Items.IndexOf(".las");
                Assert.NotEqual(on, types.GetItemChecked(i));
                types.SetItemChecked(i, on);
            }, true);

            check(true);
            Assert.True(new FileAssociation("HoleEditor2.Document").IsRegistered(".las"));
            // The old owner is kept in ShellBackUp and survives a save and reload of the options.
            Assert.Equal("Other.Type", SaveAndLoad().Path.ShellBackUp.GetValue(".las"));
            check(false);
            // Unchecking gives .las back to Other.Type, the owner recorded in the backup.
            Assert.True(other.IsRegistered(".las"));
        }

        /// <summary>The first listed curve is edited, then another is selected and edited: only the one shown at OK changes.</summary>
        [Fact]
        public void CurvesPageAppliesTheCurveShownAtOk()
        {
            TwoCurveFiles();
            CurveOptionsItem first = null, second = null;
            RunOptions(f =>
            {
                ListBox list = Find<ListBox>(f, "listCurves");
                // Whichever curve the list selects when the page opens.
                first = (CurveOptionsItem)list.SelectedItem;
                Find<TextBox>(f, "textMethod").Text = "lost";
                // 1 - index swaps between the two entries (0 gives 1, 1 gives 0), so the other
                // curve is selected whichever one was first.
                list.SelectedIndex = 1 - list.SelectedIndex;
                second = (CurveOptionsItem)list.SelectedItem;
                Find<TextBox>(f, "textMethod").Text = "Метод";
                Find<TextBox>(f, "textMax").Text = "250";
                Find<CheckBox>(f, "bNoZero").Checked = true;
            }, true);
            // For these curves the default Method equals the name ("gk" for gk), so this shows
            // that the text typed before switching curves was discarded.
            Assert.Equal(first.Name, first.Method);
            Assert.Equal("Метод", second.Method);
            // The curve is looked up by name in the reloaded options, so the checks run on an
            // object read from disk.
            CurveOptionsItem loaded = SaveAndLoad().Curves[second.Name];
            Assert.Equal("Метод", loaded.Method);
            Assert.Equal(250, loaded.ValueRange.Max);
            Assert.True(loaded.PrintNoZero);
        }

        [Fact]
        public void MarksPageSetsMarkOptions()
        {
            RunOptions(f =>
            {
                // A comma here and a point in the RMS test's "2.5" must both parse to the
                // fractional values asserted.
                Find<TextBox>(f, "textStep").Text = "12,5";
                Find<TextBox>(f, "textImportCurve").Text = "MK";
            }, true);
            Assert.Equal(12.5, HEdit2.Options.Marks.Step);
            MarkOptions loaded = SaveAndLoad().Marks;
            Assert.Equal(12.5, loaded.Step);
            Assert.Equal("MK", loaded.ImportCurve);
        }

        [Fact]
        public void ValuesPageReplacesDefaultValues()
        {
            RunOptions(f =>
            {
                DataGridView grid = Find<DataGridView>(f, "gridValues");
                grid.Rows.Clear();
                grid.Rows.Add("Площадь", "Северная");
                // The row with an empty name is dropped when applied; the count of 1 checks that.
                grid.Rows.Add("", "без имени");
            }, true);
            Assert.Equal(1, HEdit2.Options.DefaultValues.Count);
            ValueOptions loaded = SaveAndLoad().DefaultValues;
            Assert.Equal(1, loaded.Count);
            Assert.Equal("Северная", loaded.GetValue("Площадь"));
        }

        [Fact]
        public void PrintPageSetsPrintOptionsAndHeadTemplate()
        {
            RunOptions(f =>
            {
                Find<ComboBox>(f, "cScale").SelectedItem = 500;
                Find<DashStyleComboBox>(f, "cStepLineStyle").SelectedDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // Stored as typed, a bare file name with no folder.
                Find<TextBox>(f, "textHeadTemplate").Text = "head.xml";
            }, true);
            Assert.Equal(500, HEdit2.Options.Print.Scale);
            PrintOptions loaded = SaveAndLoad().Print;
            Assert.Equal(500, loaded.Scale);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dash, loaded.StepLineStyle);
            Assert.Equal("head.xml", loaded.HeadTemplate);
        }

        [Fact]
        public void RMSPageSetsErrorFiguresAndInterval()
        {
            RunOptions(f =>
            {
                // Unchecking must reach the saved options as UseRefRMS false, not only leave a
                // default.
                Find<CheckBox>(f, "bRefRMS").Checked = false;
                Find<CheckBox>(f, "bAbsRMS").Checked = true;
                Find<TextBox>(f, "textInterval").Text = "2.5";
            }, true);
            Assert.True(HEdit2.Options.RMS.UseAbsRMS);
            RMSOptions loaded = SaveAndLoad().RMS;
            Assert.False(loaded.UseRefRMS);
            Assert.True(loaded.UseAbsRMS);
            Assert.Equal(2.5, loaded.Interval);
        }

        [Fact]
        public void StatPageSetsStatistics()
        {
            RunOptions(f =>
            {
                Find<CheckBox>(f, "bMediana").Checked = true;
                // Automatic mode off and an explicit count of 7 are both checked after the reload.
                Find<CheckBox>(f, "bModCountAuto").Checked = false;
                Find<NumericUpDown>(f, "nModCount").Value = 7;
            }, true);
            Assert.True(HEdit2.Options.View.Stat.Mediana);
            ViewOptions.Statistics loaded = SaveAndLoad().View.Stat;
            Assert.True(loaded.Mediana);
            Assert.False(loaded.ModCountAuto);
            Assert.Equal(7, loaded.ModCount);
        }

        [Fact]
        public void ViewPageSetsRounding()
        {
            HEdit2.Options.View.RangeBrightness = 0.53f; // issue 21, find 41: OK keeps it (the track bar read 52)
            RunOptions(f => Find<TextBox>(f, "textRoundValue").Text = "4", true);
            Assert.Equal(4, HEdit2.Options.View.RoundValue);
            // The float is compared exactly, so any round trip through the track bar's
            // whole-number position would fail this.
            Assert.Equal(0.53f, HEdit2.Options.View.RangeBrightness);
            Assert.Equal(4, SaveAndLoad().View.RoundValue);
        }
    }
}
