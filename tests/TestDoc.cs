using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using melteNor.HE2;
using melteNor.HE2.Data;
using Xunit;

// The program keeps its state in static classes (HEdit2, ActionList): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HoleEditor2.Tests
{
    /// <summary>Documents that the tests load, made through the program's own classes.</summary>
    internal static class TestDoc
    {
        /// <summary>
        /// Registers the program's commands as MainForm does (ActionManager.CreateActions), once a
        /// process: ActionList refuses a name twice. Tests run commands through ActionList.Execute.
        /// </summary>
        public static void Actions()
        {
            if (melteNor.ActionList.GetAction("File.New") == null) ActionManager.CreateActions();
        }

        /// <summary>A curve sampled every 0.5 m from 100 to 110 m, values from the given start rising by one a sample.</summary>
        public static Curve MakeCurve(string name, float start)
        {
            Curve c = new Curve(name, 0.5, new melteNor.Range(100, 110));
            for (int i = 0; i < c.Data.Count; i++) c.Data[i] = start + i;
            return c;
        }

        /// <summary>A document of two curves, GK and NGK, made the program's current document.</summary>
        public static Document TwoCurves()
        {
            Document doc = new Document();
            doc.Curves.Add(MakeCurve("GK", 1));
            doc.Curves.Add(MakeCurve("NGK", 10));
            HEdit2.Document = doc;
            return doc;
        }

        /// <summary>
        /// Drives the next modal form of type T (by type name when given, for Mono's file dialog)
        /// from a timer that ticks inside its message loop; if drive leaves it open, it is cancelled.
        /// </summary>
        public static void Answer<T>(Action<T> drive, string typeName = null) where T : Form
        {
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                T f = null;
                foreach (Form o in Application.OpenForms)
                    if (o is T && (typeName == null || o.GetType().Name == typeName)) f = (T)o;
                if (f == null || !f.Visible) return;
                t.Stop();
                try { drive(f); }
                finally { if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel; }
            };
            t.Start();
        }

        /// <summary>
        /// Runs the command; each modal window it opens gets the next answer. A window with no
        /// answer left is closed and fails the test, so a test never hangs on a dialog.
        /// </summary>
        public static bool Run(string name, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            List<Form> seen = new List<Form>();
            string unexpected = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !seen.Contains(x));
                if (f == null) return;
                seen.Add(f);
                if (queue.Count > 0) { queue.Dequeue()(f); return; }
                unexpected = f.GetType().Name + ": " + string.Join(" | ", All(f).Select(c => c.Text).Where(t => t != ""));
                f.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            bool done = melteNor.ActionList.Execute(name);
            timer.Dispose();
            Assert.True(unexpected == null, unexpected);
            Assert.Empty(queue);
            return done;
        }

        public static void Ok(Form f) { ((Button)f.AcceptButton).PerformClick(); }

        public static void Cancel(Form f) { ((Button)f.CancelButton).PerformClick(); }

        /// <summary>A control and all the controls inside it, at any depth.</summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; }
        }

        /// <summary>Types a path into a file dialog (its editable combo box); other forms are left as they are.</summary>
        public static void FileName(Form f, string path)
        {
            ComboBox name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            if (name != null) name.Text = path;
        }
    }
}
