/*
 * Tests for the editor's view parts: the curve list, user ranges, value marks, value bars, colour
 * ranges, lithology columns and the info table. They work on the program's shared current document
 * and selection, so each test first builds a fresh document with TestDoc.TwoCurves. Commands and
 * menu items that open a modal dialog block until it closes. For that reason TestDoc.Answer is
 * always started before the click or Execute, and its timer then drives the dialog from inside the
 * modal loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Action;
using melteNor.HE2.Data;
using melteNor.HE2.UI;
using melteNor.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    public class ViewPartsTests
    {
        [Fact]
        public void CurveListSelectionGoesToSelected()
        {
            Document doc = TestDoc.TwoCurves();
            Curve gk = doc.Curves[0], ngk = doc.Curves[1];
            // As MainForm.Designer builds listCurves and MainForm joins it (DoSelectCurves, OnDocumentLoaded, SelectCurves).
            CurveListBox list = new CurveListBox();
            list.Curves = new Curve[0];
            list.DrawRange = true;
            list.DrawStatusIcon = true;
            list.SelectedCurves = new Curve[0];
            list.SelectionMode = SelectionMode.MultiExtended;
            // This handler copies the list's selection into HEdit2.Selected, so the asserts below
            // on HEdit2.Selected.Curves also check that each change raises SelectedValueChanged.
            list.SelectedValueChanged += delegate { HEdit2.Selected.Curves = list.SelectedCurves; };
            list.Curves = doc.Curves.ToArray();

            ngk.Status = CurveStatus.Print;
            list.SelectedCurves = new Curve[] { ngk };
            Assert.Equal(new Curve[] { ngk }, HEdit2.Selected.Curves);

            // A rebuilt list keeps the curves still in it; one that is gone leaves the selection.
            list.Curves = new Curve[] { ngk, gk };
            // Reordering the list to {ngk, gk} keeps ngk selected.
            Assert.Equal(new Curve[] { ngk }, list.SelectedCurves);
            list.SelectedCurves = new Curve[] { gk, ngk };
            // The selection comes back in list order, not in the order given: {gk, ngk} reads as
            // {ngk, gk} because ngk is now first in the list.
            Assert.Equal(new Curve[] { ngk, gk }, HEdit2.Selected.Curves);
            list.Curves = new Curve[] { gk };
            // Dropping ngk from the list must also raise the change event, or HEdit2.Selected
            // would still hold it.
            Assert.Equal(new Curve[] { gk }, HEdit2.Selected.Curves);
            // A null list clears both the items and the selection.
            list.Curves = null;
            Assert.Empty(HEdit2.Selected.Curves);
            Assert.Equal(0, list.Items.Count);
        }

        [Fact]
        public void UserRangeIsAddedEditedAndDeleted()
        {
            Document doc = TestDoc.TwoCurves();
            TestDoc.Actions();
            // Odd decimals show the rounding: 101.234 becomes 101.2 and 104.567 becomes 104.6, in
            // both the dialog fields and the stored range.
            HEdit2.Selected.Depth = new Range(101.234, 104.567);
            string shown = null;
            TestDoc.Answer<UserRangeDialog>(d => { shown = d.tbMin.Text + ";" + d.tbMax.Text; d.tbName.Text = "Пласт"; d.btnOK.PerformClick(); });
            Assert.True(ActionList.Execute("UserRange.Add"));
            Assert.Equal(Str.ToString(101.2) + ";" + Str.ToString(104.6), shown);
            UserRange ur = Assert.Single(doc.Ranges);
            Assert.Equal("Пласт", ur.Name);
            Assert.Equal(new Range(101.2, 104.6), ur.Range);
            // Adding the range clears the selected depth.
            Assert.True(HEdit2.Selected.Depth.IsNull);

            // Edited through the range's context menu: a bad depth keeps the dialog open.
            UserRangeMenu menu = new UserRangeMenu(ur);
            bool keptOpen = false;
            TestDoc.Answer<UserRangeDialog>(d =>
            {
                // "x" is not a depth, so OK leaves DialogResult at None and the dialog stays open.
                // The valid values then close it with OK.
                d.tbMax.Text = "x"; d.btnOK.PerformClick(); keptOpen = d.DialogResult == DialogResult.None;
                d.tbMin.Text = "103"; d.tbMax.Text = "105"; d.cbColor.SelectedColor = Color.Red; d.btnOK.PerformClick();
            });
            // Menu item 0 opens the edit dialog and item 1 deletes the range.
            menu.Menu.Items[0].PerformClick();
            Assert.True(keptOpen);
            Assert.Equal(new Range(103, 105), ur.Range);
            Assert.Equal(Color.Red.ToArgb(), ur.Color.ToArgb());
            // Cancel must leave the range's name as it was.
            TestDoc.Answer<UserRangeDialog>(d => { d.tbName.Text = "другой"; d.btnCancel.PerformClick(); });
            menu.Menu.Items[0].PerformClick();
            Assert.Equal("Пласт", ur.Name);

            menu.Menu.Items[1].PerformClick();
            Assert.Empty(doc.Ranges);
        }

        [Fact]
        public void CurveValueMarkIsCaughtDraggedEditedAndDeleted()
        {
            Document doc = TestDoc.TwoCurves();
            Curve gk = doc.Curves[0];
            gk.ValueRange = new Range(0, 100);
            UserMark m = new UserMark(40, "", Color.Green);
            gk.ValueMarks.Add(m);
            CurveViewSurface s = new CurveViewSurface();
            s.Size = new Size(400, 300);
            s.Curves = doc.Curves.ToArray();
            s.VisibleDepth = new Range(100, 110);
            // y is the row for depth 105, the middle of the visible 100–110 m, where both curves
            // have data.
            int y = s.Depth2Y(105);

            // Caught as the surface asks for it: Selector.CreateDefault (right button: nothing else there to catch).
            Assert.Null(Selector.CreateDefault(s, new Point(s.Value2X(80, gk.ValueRange), y), true));
            Selector mover = Assert.IsType<CurveUserMarkMover>(Selector.CreateDefault(s, new Point(s.Value2X(40, gk.ValueRange), y), true));
            mover.Drag(s, new Point(s.Value2X(60, gk.ValueRange), y));
            mover.Commit();
            // The new value is compared with the value mapped back from the dragged pixel and
            // rounded to two decimals, because a pixel cannot map exactly onto 60.
            Assert.Equal(Math.Round(s.X2Value(s.Value2X(60, gk.ValueRange), gk.ValueRange), 2), m.Value);

            // Checking chFixed pins the mark, so the later drag must not move it.
            TestDoc.Answer<UserMarkDialog>(d => { d.tbValue.Text = "55.5"; d.tbName.Text = "ВНК"; d.chFixed.Checked = true; d.btnOK.PerformClick(); });
            mover.Menu.Items[0].PerformClick();
            Assert.Equal(55.5, m.Value);
            Assert.Equal("ВНК", m.Name);
            mover.Drag(s, new Point(s.Value2X(10, gk.ValueRange), y));
            Assert.Equal(55.5, m.Value);

            mover.Menu.Items[1].PerformClick();
            Assert.Empty(gk.ValueMarks);
        }

        [Fact]
        public void ValueBarsReadAndWriteCurveValueRange()
        {
            Document doc = TestDoc.TwoCurves();
            // The bar for NGK takes its range, -1..9, from the options kept under the curve name.
            // Filling the bars must not raise RangeChanged.
            HEdit2.Options.Curves["NGK"].ValueRange = new Range(-1, 9);
            ValueBarArray bars = new ValueBarArray();
            int changed = 0;
            bars.RangeChanged += delegate { changed++; };
            bars.Bars = CurveList.GetUniqueNames(doc.Curves.ToArray());
            Assert.Equal(2, bars.Controls.Count);
            ScaleBar ngk = (ScaleBar)bars.Controls[1];
            Assert.Equal("NGK", ngk.Text);
            Assert.Equal(new Range(-1, 9), ngk.Range);
            Assert.Equal(0, changed);

            // Setting the bar's range writes the curve's ValueRange and raises RangeChanged
            // exactly once.
            ngk.Range = new Range(5, 25);   // what a drag on the bar does
            Assert.Equal(new Range(5, 25), doc.Curves[1].ValueRange);
            Assert.Equal(1, changed);
        }

        [Fact]
        public void ColorRangesFlattenOverBase()
        {
            ColorRanges cr = new ColorRanges(new Range(0, 100), Color.White);
            // The null range and 200–300 lie outside the base range and add nothing.
            cr.Add(Range.Null, Color.Black);
            cr.Add(new Range(200, 300), Color.Black);
            cr.Add(new Range(20, 40), Color.Black);
            // A later range wins where ranges overlap, so blue covers 30–40 and black is left with
            // 20–30.
            cr.Add(new Range(30, 60), Color.Blue);   // laid over the black one
            // The red range is clipped to the base, so -10..10 becomes 0–10.
            cr.Add(new Range(-10, 10), Color.Red);   // cut at the base's top
            string got = "";
            foreach (ColorRange r in cr.GetRanges()) got += r.Range.Min + "-" + r.Range.Max + " " + r.Color.Name + ";";
            // Trace of the expected string: red 0–10, base white 10–20, black 20–30, blue 30–60,
            // base white 60–100.
            Assert.Equal("0-10 Red;10-20 White;20-30 Black;30-60 Blue;60-100 White;", got);
        }

        [Fact] // issue 19, finds 28 and 32
        public void LythColumnsDrawInsideTheirRectangle()
        {
            using (Bitmap bmp = new Bitmap(40, 100))
            using (Bitmap img = new Bitmap(4, 8))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The column's rectangle spans rows 50–90 for depths 0–20. Row 70 inside it is
                // painted, and row 20 above it stays transparent.
                new melteNor.HE2.Lyth.LythColHpx().Draw(g, new Range(0, 20), new Rectangle(0, 50, 10, 40)); // edge 10 at 50 + 20
                Assert.NotEqual(0, bmp.GetPixel(5, 70).A);
                Assert.Equal(0, bmp.GetPixel(5, 20).A);
                using (Graphics i = Graphics.FromImage(img)) i.Clear(Color.Red);
                // The image column fills its own rectangle with the red image. Point (5,30) lies
                // outside both rectangles and stays transparent.
                new melteNor.HE2.Lyth.LythColImage(img, new Range(0, 20)).Draw(g, new Range(0, 20), new Rectangle(20, 0, 10, 40));
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25, 30).ToArgb());
                Assert.Equal(0, bmp.GetPixel(5, 30).A);
            }
        }

        [Fact]
        public void InfoTableColumnsTakeWidestCell()
        {
            using (Bitmap bmp = new Bitmap(200, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Font f = new Font("Arial", 9);
                // Each column is as wide as its widest cell. Here that is "Интервал" in the first
                // column and the formatted number in the second, plus three margins; the height is
                // both rows plus three margins.
                InfoTable t = new InfoTable(g, f);
                InfoRow h = t.AddRow(Color.Black);
                h.AddCol("Интервал");
                h.AddCol("MIN");
                InfoRow r = t.AddRow(Color.Blue);
                r.AddCol("GK");
                r.AddCol(12345.678f);
                // The number is measured as AddCol formats it, rounded to Options.View.RoundValue.
                SizeF a = g.MeasureString("Интервал", f), b = g.MeasureString(Str.ToString(12345.678f, HEdit2.Options.View.RoundValue), f);
                Assert.Equal(InfoTable.Margin * 3 + a.Width + b.Width, t.Width, 3);
                Assert.Equal(InfoTable.Margin * 3 + a.Height + b.Height, t.Height, 3);
                t.Draw(1, 1, Color.White);
                // The table is drawn at (1,1), so row t.Height still lies inside it and shows the
                // white background.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(1, (int)t.Height).ToArgb());
            }
        }
    }
}
