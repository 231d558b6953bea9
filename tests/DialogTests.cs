/*
 * Drives the curve, lithology, values and export dialogs through their registered commands,
 * answering each form before the command opens it. Doc sets up the actions and a selected
 * two-curve document. The tests expect GK to be 1 at 100 m and to rise by 1 per 0.5 m sample
 * (index 10 is 105 m), and NGK to start at 10 in the same way; the worked numbers below come from
 * those samples. Each test checks cancel, then OK, then Edit.Undo in that order, and several undo
 * steps revert newest first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.Forms;
using melteNor.HE2.IO;
using melteNor.HE2.Lyth;
using melteNor.HE2.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>
    /// The dialogs of the curve, lithology, values and export commands, each run through its command
    /// as ActionManager registers it: cancel leaves the document, OK changes it, Edit.Undo restores it.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Returns the command's own result: true once OK has applied the change, false when the
        /// dialog was cancelled.
        /// </summary>
        static bool Run(string name) { return ActionList.Execute(name); }

        /// <summary>
        /// Every test starts here, so each one gets its own two-curve document with both curves
        /// selected.
        /// </summary>
        static Document Doc()
        {
            TestDoc.Actions();
            Document doc = TestDoc.TwoCurves();
            HEdit2.Selected.Curves = doc.Curves.ToArray();
            return doc;
        }

        [Fact]
        public void CurvesPropertiesWriteChangedFieldsToAllCurves()
        {
            Document doc = Doc();
            Curve gk = doc.Curves[0], ngk = doc.Curves[1];
            // Gives GK two marks, at indices 2 and 6, with Cpm 101. The form then lists two marks,
            // and changing Cpm to 103 later moves the curve's start from 100 to 102 m.
            gk.Data.CreateMarks();
            gk.Marks.Add(new int[] { 2, 6 });
            gk.Marks.Ly = 0;
            gk.Marks.Cpm = 101;
            Color ngkColor = ngk.Color;

            int colorChanged = 0;
            // The cancel path sets both status and colour on the form, but neither may reach the
            // curves.
            TestDoc.Answer<PropertiesForm>(f =>
            {
                f.cbStatus.SelectedStatus = CurveStatus.Error;
                f.cbColor.ValueChanged += (o, e) => colorChanged++;
                f.cbColor.SelectedColor = Color.Red;
                TestDoc.Cancel(f);
            });
            Assert.False(Run("Curves.Properties"));
            Assert.Equal(1, colorChanged);   // issue 23, find 52: one set of SelectedColor, one ValueChanged
            Assert.Equal(CurveStatus.Undefined, gk.Status);

            // On OK, only the fields that were changed are written to both curves: NGK takes width
            // 2 and fill 12.5 but keeps its own colour, and GK keeps its name.
            TestDoc.Answer<PropertiesForm>(f =>
            {
                Assert.Equal(2, f.listMarks.Items.Count);
                f.cbStatus.SelectedStatus = CurveStatus.Main;
                f.tbWidth.Text = "2";
                f.tbCpm.Text = "103";
                f.tbFill.Text = "12.5";
                TestDoc.Ok(f);
            });
            Assert.True(Run("Curves.Properties"));
            Assert.Equal(12.5f, ngk.Fill.Value);
            gk.Update();   // as the curve view does before it paints
            Assert.Equal(2, gk.Fill.Polygons.Count);   // GK 1..21 crosses 12.5 once
            Assert.Equal(CurveStatus.Main, gk.Status);
            Assert.Equal(CurveStatus.Main, ngk.Status);
            Assert.Equal(2f, ngk.Pen.Width);
            Assert.Equal(ngkColor, ngk.Color);
            Assert.Equal("GK", gk.Name);
            Assert.Equal(102, gk.Data.Range.Min, 6);

            // A single undo reverts the whole properties change on both curves, including the 2 m
            // depth shift and the fill, which reads back as NaN.
            Assert.True(Run("Edit.Undo"));
            Assert.Equal(CurveStatus.Undefined, gk.Status);
            Assert.Equal(1f, ngk.Pen.Width);
            Assert.True(float.IsNaN(ngk.Fill.Value));
            Assert.Equal(100, gk.Data.Range.Min, 6);
        }

        [Fact]
        public void CurvesCalcRecalculatesValuesInDepthAndValueRange()
        {
            Document doc = Doc();
            Curve gk = doc.Curves[0], ngk = doc.Curves[1];
            HEdit2.Selected.Depth = new Range(102, 104);

            // The curve selected while the dialog is open is a separate preview already scaled by
            // 2 (5 becomes 10 at 102 m); cancelling leaves GK at 5 and puts GK back into the
            // selection.
            Curve shown = null;
            TestDoc.Answer<CalcForm>(f => { f.tbK.Text = "2"; shown = HEdit2.Selected.Curves[0]; TestDoc.Cancel(f); });
            Assert.False(Run("Curves.Calc"));
            Assert.NotSame(gk, shown);
            Assert.Equal(10f, shown.Data.GetValue(102));
            Assert.Equal(5f, gk.Data.GetValue(102));
            Assert.Same(gk, HEdit2.Selected.Curves[0]);

            // In 102..104 m GK has 5..9 and NGK 14..18: only values from 6 to 18 are recalculated.
            TestDoc.Answer<CalcForm>(f =>
            {
                f.tbK.Text = "2";
                f.tbB.Text = "1";
                f.chValues.Checked = true;
                f.tbVMin.Text = "6";
                f.tbVMax.Text = "18";
                TestDoc.Ok(f);
            });
            // With k 2 and b 1, GK's 7 at 103 m becomes 15 and its 9 at 104 m becomes 19. The 5 at
            // 102 m lies below 6 and the 11 at 105 m lies outside the depth, so both stay. NGK's
            // 14 at 102 m becomes 29.
            Assert.True(Run("Curves.Calc"));
            Assert.Equal(5f, gk.Data.GetValue(102));
            Assert.Equal(15f, gk.Data.GetValue(103));
            Assert.Equal(19f, gk.Data.GetValue(104));
            Assert.Equal(11f, gk.Data.GetValue(105));
            Assert.Equal(29f, ngk.Data.GetValue(102));

            Assert.True(Run("Edit.Undo"));
            Assert.Equal(7f, gk.Data.GetValue(103));
            Assert.Equal(14f, ngk.Data.GetValue(102));
        }

        [Fact]
        public void CurvesInterpolateSmoothsInDepthRange()
        {
            Document doc = Doc();
            Curve gk = doc.Curves[0], ngk = doc.Curves[1];
            gk.Data[10] = 100;   // 105 m
            HEdit2.Selected.Depth = new Range(104, 106);

            // A window of 7 is cancelled, so the spike stays.
            TestDoc.Answer<InterpolateForm>(f => { f.nWindow.Value = 7; TestDoc.Cancel(f); });
            Assert.False(Run("Curves.Interpolate"));
            Assert.Equal(100f, gk.Data[10]);

            TestDoc.Answer<InterpolateForm>(f => { f.nWindow.Value = 3; TestDoc.Ok(f); });
            Assert.True(Run("Curves.Interpolate"));
            // With window 3, each sample in 104..106 m becomes the mean of itself and its two
            // neighbours. The expected value at index 10 uses 10, the original value at index 9,
            // so the means are taken from unsmoothed values. Index 8 expects 9, the mean of 8, 9
            // and 10.
            Assert.Equal((10 + 100 + 12) / 3f, gk.Data[10], 4);
            Assert.Equal((9 + 10 + 100) / 3f, gk.Data[9], 4);
            Assert.Equal(9f, gk.Data[8], 4);
            // Index 13 lies at 106.5 m, outside the depth range, and keeps 14.
            Assert.Equal(14f, gk.Data[13]);
            Assert.Equal(18f, ngk.Data[8], 4);

            Assert.True(Run("Edit.Undo"));
            Assert.Equal(100f, gk.Data[10]);
            Assert.Equal(10f, gk.Data[9]);
        }

        [Fact]
        public void LythImagePropertiesAndDeleteAreUndone()
        {
            Document doc = Doc();
            // A folder of its own: the file dialog lists nothing else (Mono makes thumbnails of pictures).
            string png = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "he2_lyth")).FullName, "lyth.png");
            using (Bitmap b = new Bitmap(4, 8)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Action<Form> pick = f => { TestDoc.FileName(f, png); TestDoc.Ok(f); };

            // Each import queues two answers: the file dialog first, picking the 4 by 8 PNG, then
            // the image form.
            TestDoc.Answer(pick, "DialogForm");
            // The image form opens with the range 0..100; cancelling leaves the document without a
            // lithology column.
            TestDoc.Answer<LythImageForm>(f => { Assert.Equal(new Range(0, 100), f.Range); TestDoc.Cancel(f); });
            Assert.False(Run("Lyth.Import"));
            Assert.Null(doc.Lyth);

            TestDoc.Answer(pick, "DialogForm");
            TestDoc.Answer<LythImageForm>(f => { f.tbMin.Text = "100"; f.tbMax.Text = "110"; TestDoc.Ok(f); });
            Assert.True(Run("Lyth.Import"));
            LythColImage first = Assert.IsType<LythColImage>(doc.Lyth);
            Assert.Equal(new Range(100, 110), first.Range);
            TestDoc.Answer(pick, "DialogForm");
            Assert.True(Run("Lyth.Import"));   // issue 22, find 50: a new image into the column is kept in undo

            TestDoc.Answer<LythImageForm>(f => { f.tbMin.Text = "1"; TestDoc.Cancel(f); });
            Assert.False(Run("Lyth.Properties"));
            TestDoc.Answer<LythImageForm>(f => { f.tbMin.Text = "102"; f.tbMax.Text = "108"; TestDoc.Ok(f); });
            Assert.True(Run("Lyth.Properties"));
            Assert.Equal(new Range(102, 108), doc.Lyth.Range);

            // After Lyth.Delete, changing the removed column's range must not raise the document's
            // LythChanged.
            Assert.True(Run("Lyth.Delete"));
            Assert.Null(doc.Lyth);
            int raised = 0; // issue 19, find 44: the column taken away no longer speaks for the document
            doc.LythChanged += d => raised++;
            first.SetRange(new Range(0, 1));
            Assert.Equal(0, raised);

            // Each undo reverts one command, newest first: the delete, then the properties change
            // from 102..108 back to 100..110, then the second import, then the first import, which
            // leaves no column.
            Assert.True(Run("Edit.Undo"));
            Assert.Equal(new Range(102, 108), doc.Lyth.Range);
            Assert.True(Run("Edit.Undo"));
            Assert.Equal(new Range(100, 110), doc.Lyth.Range);
            Assert.True(Run("Edit.Undo"));
            Assert.NotNull(doc.Lyth);
            Assert.True(Run("Edit.Undo"));
            Assert.Null(doc.Lyth);
        }

        /// <summary>
        /// Collects the visible text of every glyph two levels below the first page, where the
        /// header rows sit. The cast throws if any glyph there is not a PrintTextBox.
        /// </summary>
        static List<string> HeadTexts(Document doc)
        {
            var texts = new List<string>();
            foreach (melteNor.HE2.Print.Glyph head in doc.Pages[0].GetChilds())
                foreach (melteNor.HE2.Print.Glyph g in head.GetChilds())
                    texts.Add(((melteNor.HE2.Print.PrintTextBox)g).VisibleText);
            return texts;
        }

        [Fact]
        public void EditValuesShowsNewValueInPageHeader()
        {
            Document doc = Doc();
            // A page with the default header; the mode and template go back for the tests after this one.
            string head = HEdit2.Options.Print.HeadTemplate;
            HEdit2.Options.Print.HeadTemplate = "";
            HEdit2.Mode = HeMode.Page;
            try { Assert.True(Run("Page.Add")); }
            finally { HEdit2.Mode = HeMode.Edit; HEdit2.Options.Print.HeadTemplate = head; }
            // Selecting the Скважина item fills the key box with that key; the value is then typed
            // into the combo box.
            Action<ValuesForm, string> set = (f, value) =>
            {
                foreach (ListViewItem item in f.listValues.Items) item.Selected = item.Text == "Скважина";
                Assert.Equal("Скважина", f.tbKey.Text);
                f.cbValue.Text = value;
            };

            TestDoc.Answer<ValuesForm>(f => { set(f, "1-Х"); TestDoc.Cancel(f); });
            Assert.False(Run("Edit.Values"));
            // Cancel keeps the key's value empty.
            Assert.Equal("", doc.Values.GetValue("Скважина"));

            TestDoc.Answer<ValuesForm>(f => { set(f, "7-Б"); TestDoc.Ok(f); });
            Assert.True(Run("Edit.Values"));
            Assert.Contains("Скважина 7-Б", HeadTexts(doc));
            // The entered value joins the history offered for that key next time.
            Assert.Contains("7-Б", HEdit2.Options.DefaultValues.GetList("скважина"));

            // Undo empties the value again, and the header row goes back to the key followed by a
            // space.
            Assert.True(Run("Edit.Undo"));
            Assert.Equal("", doc.Values.GetValue("Скважина"));
            Assert.Contains("Скважина ", HeadTexts(doc));
        }

        /// <summary>File.Export is registered only with a licence: this runs what it runs, from the form on.</summary>
        [Fact]
        public void ExportResamplesSmoothedCurvesToLas()
        {
            Document doc = Doc();
            // The spike sits among source samples of 6 at 102.5 m and 8 at 103.5 m.
            doc.Curves[0].Data[6] = 100;   // 103 m
            ConvertCurvesForm frm = new ConvertCurvesForm();
            frm.SourceCurves = HEdit2.Selected.Curves;
            // The form starts with the full depth of the source curves, 100..110 m.
            Assert.Equal(new Range(100, 110), frm.Range);
            frm.Range = new Range(101, 109);
            frm.Step = 1;
            frm.Smooth = true;
            TestDoc.Answer<ConvertCurvesForm>(TestDoc.Cancel);
            Assert.False(frm.Execute());

            TestDoc.Answer<ConvertCurvesForm>(TestDoc.Ok);
            Assert.True(frm.Execute());
            // Resampling 101..109 m at step 1 gives 9 samples. Smoothing runs over the 0.5 m
            // source samples, so 103 m becomes (6 + 100 + 8) / 3 = 38. On the straight lines, GK
            // keeps 3 at 101 m and NGK keeps 28 at 109 m.
            Curve gk = frm.ConvertedCurves[0];
            Assert.Equal(2, frm.ConvertedCurves.Length);
            Assert.Equal(9, gk.Data.Count);
            Assert.Equal(3f, gk.Data.GetValue(101));
            Assert.Equal((6 + 100 + 8) / 3f, gk.Data.GetValue(103));
            Assert.Equal(28f, frm.ConvertedCurves[1].Data.GetValue(109));

            Document exp = new Document();
            exp.Curves.AddRange(frm.ConvertedCurves);
            string las = Path.Combine(Path.GetTempPath(), "dialogtests-export.las");
            Assert.True(IOManager.SaveFile(las, exp));
            // Keeps only the data rows, since depths 101 to 109 all begin with "10". The third row
            // is 103 m, with GK 38 and NGK 16.
            string[] rows = Array.FindAll(File.ReadAllLines(las), l => l.Trim().StartsWith("10"));
            Assert.Equal(9, rows.Length);
            Assert.Equal(new[] { "103.000", "38.000", "16.000" }, rows[2].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            File.Delete(las);
        }
    }
}
