using System;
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
    }
}
