/*
 * xUnit checks of core behaviour, grouped into nested classes by the class under test: depth
 * ranges, curve data and fills, depth marks, statistics, error calculators, undo, printing, XML
 * options, stream lists, text tables and the scale bar. Most curves come from the Data helper,
 * which lays out samples 0.5 m apart from 100 m, or from TestDoc. The undo and RMS tests use the
 * static HEdit2 state, so WithRms restores every option it changes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using melteNor;
using melteNor.IO;
using melteNor.UI;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.Print;
using melteNor.HE2.Stat;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>Rules of the base library and the core that the jobs rest on, one class a program class.</summary>
    public class CoreTests
    {
        /// <summary>
        /// The range spans exactly the given samples. For example, three values cover 100 to 101,
        /// and five cover 100 to 102.
        /// </summary>
        static CurveData Data(params float[] v)
        {
            var d = new CurveData(0.5, new Range(100, 100 + 0.5 * (v.Length - 1)));
            d.FromArray(v);
            return d;
        }

        public class RangeRules
        {
            [Fact]
            public void UnionAndIntersection()
            {
                Assert.Equal(new Range(1, 5), new Range(1, 3) | new Range(2, 5));
                Assert.Equal(new Range(2, 3), Range.Null | new Range(2, 3));
                Assert.Equal(new Range(2, 3), new Range(1, 3) & new Range(2, 5));
                Assert.True((new Range(1, 2) & new Range(2, 3)).IsNull); // touching ends do not intersect
                // Range equality tolerates tiny differences, so a gap of 1e-6 still counts as
                // equal.
                Assert.True(new Range(1, 2) == new Range(1.000001, 2));
                Assert.True(Range.Null == new Range(5, 1));
            }

            [Fact] // issue 10, slip 1
            public void UnionWithDepthOnEmptyRangeMakesPoint()
            {
                // Null acts as the identity for |, so adding one depth to it gives a zero-length
                // range at that depth.
                Assert.Equal(new Range(5, 5), Range.Null | 5);
                Assert.Equal(new Range(1, 5), new Range(1, 2) | 5);
                // The test expects SetValue with the last argument true to grow an empty curve
                // into a single sample at depth 10.
                var d = new CurveData(0.5);
                d.SetValue(10, 7, true);
                Assert.Equal(1, d.Count);
                Assert.Equal(7, d.GetValue(10));
            }
        }

        public class CurveDataRules
        {
            [Fact]
            public void NewRangeKeepsValuesAtTheirDepths()
            {
                // The TestDoc curve holds index + 1 at each sample from 100 m, so 105 m holds 11.
                // Widening it to 99..105 gives (105 − 99) / 0.5 + 1 = 13 samples, and the two new
                // top samples are NaN.
                var d = TestDoc.MakeCurve("GK", 1).Data;
                d.Range = new Range(99, 105);
                Assert.Equal(13, d.Count);
                Assert.True(float.IsNaN(d.GetValue(99)));
                Assert.Equal(1, d.GetValue(100));
                Assert.Equal(11, d.GetValue(105));
                Assert.True(float.IsNaN(d.GetValue(106)));
            }

            [Fact]
            public void SmoothValueInterpolatesBetweenSamples()
            {
                var d = Data(1, 2, float.NaN);
                // 100.25 lies halfway between 1 at 100 and 2 at 100.5, which gives 1.5.
                Assert.Equal(1.5f, d.GetSmoothValue(100.25));
                Assert.Equal(2f, d.GetSmoothValue(100.5));
                Assert.True(float.IsNaN(d.GetSmoothValue(100.75))); // NaN neighbour
                Assert.True(float.IsNaN(d.GetSmoothValue(99)));
            }

            [Fact]
            public void RemoveRangePacksEdgesAndLeavesGapsInside()
            {
                // Removing 100..101 drops the three edge samples, so the range now starts at
                // 101.5, whose old value was 4.
                var d = TestDoc.MakeCurve("GK", 1).Data;
                d.RemoveRange(new Range(100, 101));
                Assert.Equal(new Range(101.5, 110), d.Range);
                Assert.Equal(4, d.GetValue(101.5));
                // An interior cut keeps the range but leaves NaN samples behind, so GetRanges
                // splits the data around 105..106.
                d.RemoveRange(new Range(105, 106));
                Assert.Equal(new Range(101.5, 110), d.Range);
                Assert.Equal(new[] { new Range(101.5, 104.5), new Range(106.5, 110) }, d.GetRanges());
            }

            [Fact]
            public void CopyFromMapsSourceRangeOntoTarget()
            {
                var src = TestDoc.MakeCurve("GK", 1).Data; // 100 m holds 1, 102 m holds 5
                var d = new CurveData(0.5);
                // The map from 100..105 to 0..10 doubles distances. Source depth 102, which holds
                // 5, lands on 4, and source 105, which holds 11, lands on 10.
                d.CopyFrom(src, new Range(100, 105), new Range(0, 10));
                Assert.Equal(new Range(0, 10), d.Range);
                Assert.Equal(1, d.GetValue(0));
                Assert.Equal(5, d.GetValue(4));
                Assert.Equal(11, d.GetValue(10));
            }

            [Fact] // issue 10, slip 2
            public void ExtendsSkipNaN()
            {
                float min, max, avg;
                // NaN samples are skipped, so 5 and 6 give min 5, max 6 and avg 5.5. With only NaN
                // samples, the call returns false.
                Assert.True(Data(float.NaN, 5, 6).GetExtends(new Range(100, 101), out min, out max, out avg));
                Assert.Equal(new[] { 5f, 6f, 5.5f }, new[] { min, max, avg });
                Assert.True(Data(5, float.NaN, 6).GetExtends(new Range(100, 101), out min, out max, out avg));
                Assert.Equal(5.5f, avg);
                Assert.False(Data(float.NaN, float.NaN).GetExtends(new Range(100, 101), out min, out max, out avg));
            }
        }

        public class CurveFillRules
        {
            [Fact]
            public void CrossingTheBaselineStartsAPolygonOfTheOtherColour()
            {
                var f = new CurveFill { Value = 3 };
                // The samples 1, 2, 4, 5 sit at 100..101.5. The first polygon lies below the
                // baseline of 3, and the curve crosses between 2 at 100.5 and 4 at 101.
                f.Update(Data(1, 2, 4, 5));
                Assert.Equal(new[] { f.LoColor, f.HiColor }, f.Polygons.Select(p => p.Color));
                Assert.Equal(new PointF(3, 100.75f), f.Polygons[0].Points.Last()); // crossing at 100.5 + 0.5/2
                Assert.Equal(new PointF(3, 100.75f), f.Polygons[1].Points.First());
                f.Value = float.NaN;
                f.Update(Data(1, 2));
                Assert.Empty(f.Polygons);
            }

            [Fact] // issue 10, slip 3
            public void PolygonStartsWithBaselineThenFirstValue()
            {
                // The NaN at 101 ends the first polygon back on the baseline at that depth. The
                // second polygon opens on the baseline, and its next point is the value 3 at
                // 101.5.
                var f = new CurveFill { Value = 0 };
                f.Update(Data(1, 2, float.NaN, 3, 4));
                Assert.Equal(new[] { new PointF(0, 100), new PointF(1, 100), new PointF(2, 100.5f), new PointF(0, 101) },
                    f.Polygons[0].Points);
                Assert.Equal(new PointF(3, 101.5f), f.Polygons[1].Points[1]);
            }
        }

        public class DepthMarksRules
        {
            static Curve Marked()
            {
                // This is a 0..10 m curve at 0.1 m steps, with marks at sample indices 60 and 50.
                var c = new Curve("GK", 0.1, new Range(0, 10));
                c.Data.CreateMarks();
                c.Marks.Add(new[] { 60, 50 });
                c.Marks.Cpm = 1200;
                return c;
            }

            [Fact]
            public void FirstMarkSitsAtCpmLessLy()
            {
                var c = Marked();
                Assert.Equal(0, c.Data.Range.Min); // Ly NaN: depth untouched
                c.Marks.Ly = 2;
                // The first mark is at 1200 − 2 = 1198 and sits at index 50, so Min = 1198 − 50 ×
                // 0.1 = 1193. Index 60 then falls at 1199.
                Assert.Equal(1193, c.Data.Range.Min, 6);
                Assert.Equal(new[] { 1198.0, 1199.0 }, c.Marks.GetMarks().Select(m => Math.Round(m, 6)));
            }

            [Fact]
            public void WideningTheCurveKeepsMarksAtTheirDepths()
            {
                var c = Marked();
                c.Marks.Ly = 2;
                c.Data[50] = 42;
                // Adding 1 m on top inserts 10 samples, so the mark index moves from 50 to 60
                // while its depth stays at 1198.
                c.Data.Range = c.Data.Range | 1192.0;
                Assert.Equal(1192, c.Data.Range.Min, 6);
                Assert.Equal(60, c.Marks.FirstIndex);
                Assert.Equal(1198, c.Marks.First, 6);
                Assert.Equal(42, c.Data.GetValue(1198));
            }
        }

        public class StatRules
        {
            [Fact]
            public void StatsSkipNaNOverAllRanges()
            {
                // The two ranges together cover all five samples. Skipping the NaN leaves 1, 3, 5,
                // 7, so min is 1, max is 7, the mean is 4 and the median is (3 + 5) / 2 = 4.
                var s = new CurveStats(Data(1, float.NaN, 3, 5, 7),
                    new System.Collections.Generic.List<Range> { new Range(100, 100.5), new Range(101, 102) });
                Assert.Equal(new[] { 1f, 7f, 4f, 4f }, new[] { s.Min, s.Max, s.Avg, s.Mediana });
                // The squared deviations from 4 are 9, 1, 1 and 9, which sum to 20. Dividing by n
                // = 4 gives 5, so the expected value is √5.
                Assert.Equal(Math.Sqrt(5), s.AvgSquare, 5);
            }

            [Fact]
            public void ModsAreCentresOfTheFullestBins()
            {
                // Five bins over 0..10 are 2 wide. 1 and −4 go to the first bin, 3 and 3.5 to the
                // second, and 12 to the last. The tie at weight 2 yields both bin centres, 1 and
                // 3.
                var m = new ModCalculator(5, 0, 10);
                foreach (float v in new[] { 1f, 3, 3.5f, -4, 12 }) m.Add(v); // outliers go to the end bins
                Assert.Equal(new[] { 2, 2, 0, 0, 1 }, m.Weights);
                Assert.Equal(new[] { 1f, 3f }, m.GetMods());
            }

            [Fact] // issue 10, slip 10
            public void NoModsWhenEveryBinIsEmpty()
            {
                // With no values added, every weight stays zero and no mod is reported.
                Assert.Empty(new ModCalculator(4, 0, 8).GetMods());
            }
        }

        public class ErrorRules
        {
            static Curve Flat(float v)
            {
                var c = TestDoc.MakeCurve("GK", 0);
                for (int i = 0; i < c.Data.Count; i++) c.Data[i] = v;
                return c;
            }

            /// <summary>
            /// The options object is shared by the whole program. The finally block puts back all
            /// four settings even when f throws, so other tests see unchanged options.
            /// </summary>
            static T WithRms<T>(double interval, Func<RMSOptions, T> f)
            {
                var o = HEdit2.Options.RMS;
                var keep = new object[] { o.Interval, o.UseRefRMS, o.UseGradientRMS, o.UseAbsRMS };
                o.Interval = interval; o.UseRefRMS = o.UseGradientRMS = o.UseAbsRMS = true;
                try { return f(o); }
                finally { o.Interval = (double)keep[0]; o.UseRefRMS = (bool)keep[1]; o.UseGradientRMS = (bool)keep[2]; o.UseAbsRMS = (bool)keep[3]; }
            }

            [Fact]
            public void IntervalsStretchOverTheOverlap()
            {
                var main = Flat(3);
                var control = Flat(1);
                control.Data.Range = new Range(100, 107);
                // The curves overlap over 100..107, which is 7 m. A 3 m interval fits twice, so
                // the test expects two intervals stretched to 3.5 m each.
                var r = WithRms(3, o => o.GetErrorCalculators(main, control).First().Intervals().ToArray());
                Assert.Equal(new[] { new Range(100, 103.5), new Range(103.5, 107) }, r);
            }

            [Fact]
            public void CalculatorsGiveTheirFormulas()
            {
                // Both flat curves cover 100..110, so a 5 m interval gives two intervals. The
                // calculators are read in the order the three comments below follow.
                float[] e = WithRms(5, o => o.GetErrorCalculators(Flat(3), Flat(1)).Select(c => c.GetError()).ToArray());
                Assert.Equal(70.7107, e[0], 3); // 100 * sqrt(2n * n*4) / (n*4)
                Assert.Equal(100, e[1], 3);     // sqrt(sum z^2 / (n-1)) * 100, z = sqrt2 * |3-1| / (3+1)
                Assert.Equal(1.41421, e[2], 4); // sqrt(n*4 / 2n)
                // issue 19, find 38: an overlap of one interval divides by 1, not by n-1 = 0
                Assert.Equal(70.7107, WithRms(10, o => o.GetErrorCalculators(Flat(3), Flat(1)).ElementAt(1).GetError()), 3);
                // Identical curves must give zero from all three formulas.
                e = WithRms(5, o => o.GetErrorCalculators(Flat(2), Flat(2)).Select(c => c.GetError()).ToArray());
                Assert.Equal(new[] { 0f, 0f, 0f }, e);
            }
        }

        /// <summary>A document edit run as the program runs commands: ActionBase.Execute with undo.</summary>
        class Edit : ActionBase
        {
            readonly Func<bool> _run;
            /// <summary>
            /// DoExecute hands back the delegate's result. The undo test relies on a false result
            /// leaving no undo entry behind.
            /// </summary>
            public Edit(string text, Func<bool> run) : base("Test." + text, text, null, true) { _run = run; }
            public override bool Enabled => true;
            protected override bool DoExecute() => _run();
        }

        public class UndoRules
        {
            [Fact]
            public void EditsAreUndoneNewestFirstUpToTen()
            {
                var doc = TestDoc.TwoCurves();
                // The failed edit that follows still writes 60 but is not recorded, so Undo.Text
                // names this edit. Reverting it brings back the value 1 from before both edits.
                new Edit("Правка", () => { doc.Curves[0].Data[0] = 50; return true; }).Execute();
                new Edit("Сбой", () => { doc.Curves[0].Data[0] = 60; return false; }).Execute();
                Assert.Equal("Правка", HEdit2.Undo.Text);
                HEdit2.Undo.Revert(doc);
                Assert.Equal(1, doc.Curves[0].Data[0]);
                Assert.False(HEdit2.IsDocumentModified);
                // Twelve steps raise the value from 2 to 14, but only ten reverts are possible.
                for (int i = 0; i < 12; i++) new Edit("Шаг" + i, () => { doc.Curves[0].Data[1] += 1; return true; }).Execute();
                int n = 0;
                while (HEdit2.Undo.HasUndos) { HEdit2.Undo.Revert(doc); n++; }
                Assert.Equal(10, n);
                Assert.Equal(4, doc.Curves[0].Data[1]); // 2 + the two oldest steps that were dropped
            }

            [Fact] // issue 10, slip 6
            public void UndoBringsBackMarksAndRangesEditedInPlace()
            {
                var doc = TestDoc.TwoCurves();
                doc.Marks.Add(new UserMark(105, "m", Color.Red));
                doc.Ranges.Add(new UserRange(101, 102));
                // Both objects are changed in place rather than replaced, and Revert must still
                // restore their old values.
                new Edit("Сдвиг", () => { doc.Marks[0].Value = 107; doc.Ranges[0].Range = new Range(103, 104); return true; }).Execute();
                HEdit2.Undo.Revert(doc);
                Assert.Equal(105, doc.Marks[0].Value);
                Assert.Equal(new Range(101, 102), doc.Ranges[0].Range);
            }
        }

        public class PrintRules
        {
            /// <summary>
            /// Builds a page, a head, a curve list and a curve. Each Add returns the glyph it was
            /// given, which lets the calls chain.
            /// </summary>
            static PrintCurve PageCurve(Document doc, Curve c)
            {
                var page = new PrintPage();
                doc.Pages.Add(page);
                page.Add(new PrintHead());
                return (PrintCurve)page.Add(new PrintCurveList()).Add(new PrintCurve(c));
            }

            /// <summary>
            /// Searches depth first in child order and returns the first glyph of type T it finds,
            /// or null if there is none.
            /// </summary>
            static T Find<T>(Glyph g) where T : Glyph
            {
                foreach (Glyph c in g.GetChilds())
                {
                    if (c is T) return (T)c;
                    T t = Find<T>(c);
                    if (t != null) return t;
                }
                return null;
            }

            [Fact] // issue 10, slip 4
            public void UndoneCurvesOnPageAreTheDocumentsOwn()
            {
                // The page's PrintCurve must point to the same Curve object as the reverted
                // document, not to a copy.
                var doc = TestDoc.TwoCurves();
                PageCurve(doc, doc.Curves[1]);
                new Edit("Правка", () => true).Execute();
                HEdit2.Undo.Revert(doc);
                Assert.Same(doc.Curves[1], Find<PrintCurve>(doc.Pages[0]).Curve);
            }

            [Fact] // issue 10, slip 5
            public void PageCopyKeepsWhatTheFileKeeps()
            {
                var doc = TestDoc.TwoCurves();
                var pc = PageCurve(doc, doc.Curves[0]);
                pc.LogBase = 10;
                pc.Range = new Range(101, 105);
                ((PrintCurveScale)pc.Add(new PrintCurveScale())).NoZero = true;
                Find<PrintHead>(doc.Pages[0]).Locked = true;
                doc.Pages[0].Rullers.Add(new PrintRuller(new PointF(3, 4)));
                var copy = new Document();
                // Assign must carry over each setting checked below: the head lock, the log base,
                // the range, the scale's NoZero flag and the ruler position.
                copy.Assign(doc);
                PrintPage p = copy.Pages[0];
                Assert.True(Find<PrintHead>(p).Locked);
                Assert.Equal(10, Find<PrintCurve>(p).LogBase);
                Assert.Equal(new Range(101, 105), Find<PrintCurve>(p).Range);
                Assert.True(Find<PrintCurveScale>(p).NoZero);
                Assert.Equal(new PointF(3, 4), p.Rullers.Single().Position);
                // The ruler is copied, not shared between the two documents.
                Assert.NotSame(doc.Pages[0].Rullers[0], p.Rullers[0]);
            }

            [Fact] // issue 10, slip 9
            public void AutoSizeFitsTheFilledInText()
            {
                var doc = new Document();
                doc.Values.SetValue("WELL", "Скважина 1234, куст 56");
                var page = new PrintPage();
                doc.Pages.Add(page);
                // %WELL% is filled from doc.Values. With AutoSize on, the width must match the
                // measured size of the filled-in text in millimetres.
                var tb = (PrintTextBox)page.Add(new PrintHead()).Add(new PrintTextBox());
                tb.AutoSize = true;
                tb.SourceText = "%WELL%";
                Assert.Equal("Скважина 1234, куст 56", tb.VisibleText);
                Assert.Equal(Draw.GetTextSizeMm(tb.VisibleText, tb.Font).Width, tb.Width, 3);
            }
        }

        public class OptionsXmlRules
        {
            [Fact]
            public void ValuesAndTheirHistoryRoundTrip()
            {
                var v = new ValueOptions();
                v.SetValue("WELL", "12");
                // Twelve entries go in, and after the round trip through the written XML only the
                // newest ten, w2 to w11, remain.
                for (int i = 0; i < 12; i++) v.AddListItem("well", "w" + i);
                v.AddListItem("WELL", "w5");
                SimpleXml w = SimpleXml.Create("DefaultValues");
                v.ReadWrite(w);
                var r = new ValueOptions();
                r.ReadWrite(SimpleXml.LoadXml(w.Node.OuterXml));
                Assert.Equal("12", r.GetValue("WELL"));
                Assert.Equal(Enumerable.Range(2, 10).Select(i => "w" + i), r.GetList("well")); // newest ten, no repeats
            }

            [Fact]
            public void ReadingKeepsDefaultsForMissingNodes()
            {
                var m = new MarkOptions { Step = 7 };
                // Step is missing from the XML and keeps its preset of 7, while Ex is read as
                // 0.25.
                m.ReadWrite(SimpleXml.LoadXml("<Marks><Ex>0.25</Ex></Marks>"));
                Assert.Equal(7, m.Step);
                Assert.Equal(0.25, m.Ex);
                // A root node with another name throws instead of being read as mark options.
                Assert.Throws<ENodeName>(() => m.ReadWrite(SimpleXml.LoadXml("<Print/>")));
            }

            [Fact] // issue 10, slip 7
            public void MarkDelayIsStored()
            {
                SimpleXml w = SimpleXml.Create("Marks");
                // Ly is written to the XML and read back into a fresh object.
                new MarkOptions { Ly = 12.5 }.ReadWrite(w);
                var r = new MarkOptions();
                r.ReadWrite(SimpleXml.LoadXml(w.Node.OuterXml));
                Assert.Equal(12.5, r.Ly);
            }

            [Fact] // issue 23, find 15
            public void FontKeepsItsStyle()
            {
                SimpleXml w = SimpleXml.Create("Text");
                using (var f = new Font("Arial", 12, FontStyle.Bold | FontStyle.Italic))
                using (var s = w.Font("Font", f))
                    Assert.Equal(f.Style, s.Style);
                // The stored bold italic style overrides the plain style of the fallback font
                // passed in.
                using (var f = new Font("Arial", 8))
                using (var r = SimpleXml.LoadXml(w.Node.OuterXml).Font("Font", f))
                    Assert.Equal(FontStyle.Bold | FontStyle.Italic, r.Style);
            }
        }

        public class StreamListRules
        {
            [Fact] // issue 23, find 31
            public void LastLineNeedsNoLineFeed()
            {
                // The data ends without a trailing line feed, and stream A must still be read in
                // full.
                var list = new StreamList(new MemoryStream(Encoding.UTF8.GetBytes("STREAMS\nSTREAM\nA\n2\nxy0")));
                Assert.Equal("xy", Encoding.UTF8.GetString(list["A"].ToArray()));
            }

            [Fact] // issue 23, find 16
            public void ReadFromTakesTheRestFromThePosition()
            {
                var s = new NamedStream();
                // Only the bytes after Position 1 are copied, which are 2 and 3.
                s.ReadFrom(new MemoryStream(new byte[] { 1, 2, 3 }) { Position = 1 }, false);
                Assert.Equal(new byte[] { 2, 3 }, s.ToArray());
            }
        }

        public class OldTextTableRules
        {
            [Fact] // issue 23, find 25
            public void LoadFillsTheColumnsItAppends()
            {
                string f = Path.GetTempFileName();
                File.WriteAllText(f, "A\tB\n1\t2\n");
                var t = new OldTextTable();
                // Each Load appends the file's columns, so two loads give four columns, and row 0
                // repeats 1 and 2.
                using (File.OpenRead(f)) { t.Load(f); t.Load(f); } // read-only: another reader holds it
                File.Delete(f);
                Assert.Equal(new[] { "1", "2", "1", "2" }, t.GetRow(0));
            }
        }

        public class ScaleBarRules
        {
            [Fact] // issue 10, slip 8
            public void NarrowRangeWidensAboutItsCentre()
            {
                using (var bar = new ScaleBar())
                {
                    // A zero-width range is widened by 0.005 on each side of its centre, 5.
                    bar.Range = new Range(5, 5);
                    Assert.Equal(4.995, bar.Range.Min, 9);
                    Assert.Equal(5.005, bar.Range.Max, 9);
                }
            }
        }
    }
}
