using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.UI;
using melteNor.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>The Edit panel's curve view (PanelEdit → CurveViewBox → CurveViewSurface) and its tools.</summary>
    public class CurveViewTests
    {
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static void Mouse(Control c, string ev, MouseButtons b, int x, int y)
        {
            typeof(Control).GetMethod(ev, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(b, 1, x, y, 0) });
        }

        /// <summary>Press at (x1, depth1), drag to (x2, depth2), release, as the mouse would.</summary>
        static void Drag(CurveViewSurface s, int x1, double d1, int x2, double d2)
        {
            Mouse(s, "OnMouseMove", MouseButtons.None, x1, s.Depth2Y(d1));
            Mouse(s, "OnMouseDown", MouseButtons.Left, x1, s.Depth2Y(d1));
            Mouse(s, "OnMouseMove", MouseButtons.Left, x2, s.Depth2Y(d2));
            Mouse(s, "OnMouseUp", MouseButtons.Left, x2, s.Depth2Y(d2));
        }

        /// <summary>
        /// Two curves (GK 1.., NGK 10.., 100-110 m, values 0-40 over the width) selected in PanelEdit
        /// on a shown form; the action of the tool's name is executed as its toolbar button would,
        /// then the test runs on the curve surface and the form is closed.
        /// </summary>
        static void WithTool(string mode, Action<CurveViewSurface, Document> test)
        {
            if (ActionList.GetAction("Edit.Mode.Select") == null) ActionManager.CreateActions();
            Document doc = TestDoc.TwoCurves();
            foreach (Curve c in doc.Curves) c.ValueRange = new Range(0, 40);
            Form form = new Form { ClientSize = new Size(700, 500) };
            PanelEdit.Instance.Dock = DockStyle.Fill;
            form.Controls.Add(PanelEdit.Instance);
            form.Show();
            try
            {
                HEdit2.Selected.Curves = doc.Curves.ToArray();
                ((CurveViewBox)Field(PanelEdit.Instance, "viewCurves")).VisibleDepth = new Range(100, 110);
                Assert.True(ActionList.Execute(mode));
                test((CurveViewSurface)Field(Field(PanelEdit.Instance, "viewCurves"), "viewCurves"), doc);
            }
            finally
            {
                form.Controls.Remove(PanelEdit.Instance);
                form.Dispose();
                HEdit2.Document = null;
            }
        }

        [Fact]
        public void SelectToolSetsSelectedDepth()
        {
            WithTool("Edit.Mode.Select", (s, doc) =>
            {
                Assert.Equal(CurveViewMode.Selection, PanelEdit.Instance.Mode);
                int raised = 0;
                ((CurveViewBox)Field(PanelEdit.Instance, "viewCurves")).SelectedDepthChanged += (o, e) => raised++;
                Drag(s, 5, 102, 5, 106);
                Assert.Equal(102, HEdit2.Selected.Depth.Min, 1);
                Assert.Equal(106, HEdit2.Selected.Depth.Max, 1);
                Assert.True(raised > 0);
            });
        }

        [Fact]
        public void PenDrawsValuesUnderPointer()
        {
            WithTool("Edit.Mode.Pen", (s, doc) =>
            {
                Curve gk = doc.Curves[0];
                Range vr = gk.ValueRange;
                // GK is 9 at 104 m; drawn from there down to 106 m towards the value 30, the pointer
                // passing between the samples: the samples take the line's values
                Mouse(s, "OnMouseMove", MouseButtons.None, s.Value2X(9, vr), s.Depth2Y(104));
                Mouse(s, "OnMouseDown", MouseButtons.Left, s.Value2X(9, vr), s.Depth2Y(104));
                foreach (double d in new[] { 104.2, 104.7, 105.2, 105.7, 106 })
                    Mouse(s, "OnMouseMove", MouseButtons.Left, s.Value2X((float)(9 + 10.5 * (d - 104)), vr), s.Depth2Y(d));
                Mouse(s, "OnMouseUp", MouseButtons.Left, s.Value2X(30, vr), s.Depth2Y(106));
                foreach (double d in new[] { 104, 104.5, 105, 105.5, 106 })
                    Assert.Equal(9 + 10.5 * (d - 104), gk.Data.GetValue(d), 0.3);
                Assert.Equal(19, gk.Data.GetValue(109), 3);      // below the stroke: untouched
                Assert.Equal(19, doc.Curves[1].Data.GetValue(104.5), 3);
                Assert.True(HEdit2.Undo.HasUndos);
            });
        }

        [Fact]
        public void UndoOfPenStrokeRepaintsTheCurveSurface()
        {
            WithTool("Edit.Mode.Pen", (s, doc) =>
            {
                Range vr = doc.Curves[0].ValueRange;
                Drag(s, s.Value2X(9, vr), 104, s.Value2X(30, vr), 106);
                Application.DoEvents();
                int painted = 0;
                s.Paint += (o, e) => painted++;
                Assert.True(ActionList.Execute("Edit.Undo"));
                Application.DoEvents();
                Assert.Equal(10, doc.Curves[0].Data.GetValue(104.5), 3);
                Assert.True(painted > 0);
            });
        }

        [Fact]
        public void ShiftMovesValuesOverSelection()
        {
            WithTool("Edit.Mode.Shift", (s, doc) =>
            {
                HEdit2.Selected.Depth = new Range(102, 108);
                Curve gk = doc.Curves[0];
                Range vr = gk.ValueRange;
                int x1 = s.Value2X(11, vr), x2 = x1 + 50;   // GK is 11 at 105 m: the middle shifts all
                float dv = s.X2Value(x2, vr) - s.X2Value(x1, vr);
                Drag(s, x1, 105, x2, 105);
                Assert.Equal(5 + dv, gk.Data.GetValue(102), 3);
                Assert.Equal(15 + dv, gk.Data.GetValue(107), 3);
                Assert.Equal(3, gk.Data.GetValue(101), 3);   // outside the selection
                Assert.Equal(19, gk.Data.GetValue(109), 3);

                // The top quarter tilts: the full shift at the top, none at the bottom
                x1 = s.Value2X(gk.Data.GetValue(102.5), vr);
                Drag(s, x1, 102.5, x1 - 50, 102.5);
                Assert.Equal(17 + dv, gk.Data.GetValue(108), 3);
                Assert.Equal(5, gk.Data.GetValue(102), 2);
            });
        }

        [Fact]
        public void ZoomStretchesCurveInDepthNotView()
        {
            WithTool("Edit.Mode.Zoom", (s, doc) =>
            {
                Range visible = s.VisibleDepth;
                Curve gk = doc.Curves[0];
                // The point at 104 m (value 9) is pulled down to 106 m; 100 and 110 m stay
                Drag(s, s.Value2X(9, gk.ValueRange), 104, 0, 106);
                Assert.Equal(9, gk.Data.GetValue(106), 0);
                Assert.Equal(5, gk.Data.GetValue(103), 0);     // 100-104 stretched over 100-106
                Assert.Equal(1, gk.Data.GetValue(100), 3);
                Assert.Equal(21, gk.Data.GetValue(110), 3);
                Assert.Equal(visible, s.VisibleDepth);
                Assert.True(HEdit2.Undo.HasUndos);
            });
        }

        [Fact]
        public void ViewFollowsVisibleDepthAndPaints()
        {
            WithTool("Edit.Mode.Select", (s, doc) =>
            {
                CurveViewBox box = (CurveViewBox)Field(PanelEdit.Instance, "viewCurves");
                // Curves set the full depth; depth grows downward over the client height
                Assert.Equal(new Range(100, 110), s.FullDepth);
                Assert.Equal(new Range(100, 110), s.VisibleDepth);
                Assert.Equal(0, s.Depth2Y(100));
                Assert.Equal(s.ClientSize.Height, s.Depth2Y(110));
                Assert.Equal(105, s.Y2Depth(s.Depth2Y(105)), 1);
                Assert.True(s.DepthCatch(105, 105 + 2 * s.DepthDensity));
                Assert.False(s.DepthCatch(105, 105 + 10 * s.DepthDensity));

                int raised = 0;
                s.VisibleDepthChanged += (o, e) => raised++;
                box.VisibleDepth = new Range(102, 106);
                box.VisibleDepth = new Range(102, 106);
                Assert.Equal(1, raised);
                Assert.Equal(new Range(102, 106), ((ScaleBar)Field(box, "scaleDepth")).Range);
                Assert.Equal(new Range(102, 106), ((RangeScrollBar)Field(box, "vScroll")).VisibleRange);
                Assert.Equal(new[] { "GK", "NGK" }, ((ValueBarArray)Field(box, "scaleValues")).Bars);
                box.FindForm().Width -= 100;   // the value bars span the curve panel's new width (issue 21, find 10)
                Assert.Equal(s.Width, ((ValueBarArray)Field(box, "scaleValues")).Width);

                box.DrawToBitmap(new Bitmap(box.Width, box.Height), new Rectangle(0, 0, box.Width, box.Height));
                using (Bitmap bmp = new Bitmap(s.Width, s.Height))
                {
                    s.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                    // GK is 8.5 at 103.75 m (between samples, off the grid lines): drawn where the view puts it
                    int x = s.Value2X(8.5f, doc.Curves[0].ValueRange), y = s.Depth2Y(103.75), dark = 0;
                    for (int i = -1; i <= 1; i++)
                        for (int j = -1; j <= 1; j++)
                            if (bmp.GetPixel(x + i, y + j).GetBrightness() < 0.9) dark++;
                    Assert.True(dark > 0);
                    Assert.True(bmp.GetPixel(s.Value2X(33, doc.Curves[0].ValueRange), y).GetBrightness() > 0.9);
                }

                // issue 23, find 27: a click below the thumb pages down, and the page step's Scroll already shows the new depth
                RangeScrollBar bar = (RangeScrollBar)Field(box, "vScroll");
                Range paged = Range.Null;
                bar.Scroll += (o, e) => { if (e.Type == ScrollEventType.LargeIncrement) paged = box.VisibleDepth; };
                Mouse(bar, "OnMouseDown", MouseButtons.Left, bar.Width / 2, bar.Height - 30);
                Mouse(bar, "OnMouseUp", MouseButtons.Left, bar.Width / 2, bar.Height - 30);
                Assert.Equal(new Range(106, 110), paged);
            });
        }
    }
}
