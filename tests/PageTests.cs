/*
 * Runs the page panel's commands by name through TestDoc.Run, answers their dialogs from
 * callbacks, and checks both the document model and the pixels drawn. The constructor needs a
 * document, page mode and a shown host form; it also puts the one shared PanelPage.Instance back
 * into its frame, so the panel is laid out and can paint. Model checks follow PrintPage children,
 * HEdit2.Selected and PanelPage.Instance.SelectedItem. Pixel checks convert page millimetres to
 * surface pixels with Px, which depends on Origin, Zoom and Draw.ScreenDPM, so the same mapping
 * must hold in the drawing code. Dispose resets zoom, mode and application mode for the next test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.Print;
using melteNor.HE2.UI;
using melteNor.UI;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>
    /// The Page panel's commands through ActionList, with the panel shown in a frame as MainForm
    /// shows it in page mode. Dialogs the commands open are answered from a timer.
    /// </summary>
    public class PageTests : IDisposable
    {
        /// <summary>
        /// Static, so every test in the process shares one host form; it is made once and never
        /// closed.
        /// </summary>
        static SimpleContainer frame;
        readonly Document doc;

        public PageTests()
        {
            TestDoc.Actions();
            doc = TestDoc.TwoCurves();
            HEdit2.Mode = HeMode.Page;
            if (frame == null)
            {
                frame = new SimpleContainer { Dock = DockStyle.Fill };
                // A real client size gives the surface a non-zero size, which Picture needs
                // because a Bitmap cannot be made with zero width or height.
                Form host = new Form { ClientSize = new Size(800, 600) };
                host.Controls.Add(frame);
                host.Show();
            }
            // Another test's main window may have taken the one panel
            frame.CurrentControl = PanelPage.Instance;
        }

        /// <summary>The panel's view as it is made (a failed test may leave it zoomed or in Hand mode).</summary>
        public void Dispose()
        {
            PanelPage.Instance.Mode = PageEditMode.Select;
            PanelPage.Instance.Zoom = 1;
            // Tests in other classes start in edit mode again.
            HEdit2.Mode = HeMode.Edit;
        }

        static GlyphSurface Surface
        {
            // The panel must contain exactly one GlyphSurface, or Single throws.
            get { return TestDoc.All(PanelPage.Instance).OfType<GlyphSurface>().Single(); }
        }

        static void Click(Form f, string text)
        {
            // The first button with exactly this caption; First throws if there is none.
            TestDoc.All(f).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>A page made by Page.Add, shown in the panel.</summary>
        PrintPage AddPage()
        {
            Assert.True(TestDoc.Run("Page.Add"));
            // The command leaves the new page in HEdit2.Selected.Page, which is what the helper
            // returns.
            return HEdit2.Selected.Page;
        }

        static T Child<T>(Glyph g) where T : Glyph
        {
            // The first child of type T, in GetChilds order; it throws when there is none.
            return g.GetChilds().OfType<T>().First();
        }

        [Fact]
        public void PageAdd_MakesPageWithHeader()
        {
            PrintPage page = AddPage();
            Assert.Same(page, doc.Pages[0]);
            Assert.Equal("Страница 1", page.Name);
            Assert.Same(page, Surface.Page);
            // A new page has one child, a header, and the header already has its own items.
            PrintHead head = Assert.IsType<PrintHead>(page.GetChilds().Single());
            Assert.NotEmpty(head.GetChilds());

            // issue 22, find 14: a change of the pages keeps the page shown, not the first
            PrintPage second = AddPage();
            // Page.Properties with OK is the change of pages here; afterwards the second page must
            // still be selected and drawn.
            Assert.True(TestDoc.Run("Page.Properties", TestDoc.Ok));
            Assert.Same(second, HEdit2.Selected.Page);
            Assert.Same(second, Surface.Page);
        }

        [Fact]
        public void AddCurves_PutsSelectedCurvesIntoCurveList()
        {
            PrintPage page = AddPage();
            HEdit2.Selected.Curves = doc.Curves.ToArray();
            // With no curve list on the page one is made
            Assert.True(TestDoc.Run("Page.AddCurves"));
            PrintCurveList first = Child<PrintCurveList>(page);
            // The curves go in document order, GK then NGK.
            Assert.Equal(new[] { "GK", "NGK" }, first.GetChilds().Select(g => ((PrintCurve)g).Curve.Name));
            PrintCurve gk = (PrintCurve)first.GetChilds().First();
            Assert.NotNull(gk.Scale);
            // Each added curve gets a scale, and its caption text is taken from the curve's Alias.
            Assert.Equal(gk.Curve.Alias, gk.Text.SourceText);

            // With two lists the ListForm asks which one takes the curves
            Assert.True(TestDoc.Run("Page.Item.AddCurveList", TestDoc.Ok));
            PrintCurveList second = page.GetChilds().OfType<PrintCurveList>().Last();
            HEdit2.Selected.Curves = new[] { doc.Curves[1] };
            Assert.True(TestDoc.Run("Page.AddCurves", f =>
            {
                ListForm list = Assert.IsType<ListForm>(f);
                Assert.Equal(2, list.Items.Count);
                // Choosing the second list sends NGK there; the first list keeps its two curves.
                list.SelectedItem = second;
                TestDoc.Ok(f);
            }));
            Assert.Equal(2, first.GetChilds().Count());
            Assert.Equal("NGK", ((PrintCurve)second.GetChilds().Single()).Curve.Name);
            // Cancel in the ListForm makes the command return false.
            Assert.False(TestDoc.Run("Page.AddCurves", TestDoc.Cancel));
        }

        [Fact]
        public void ItemAdd_AddsItemsAfterTheirDialog()
        {
            PrintPage page = AddPage();
            Assert.True(TestDoc.Run("Page.Item.AddHead", f =>
            {
                Assert.IsType<PrintGlyphForm>(f);
                // The dialog's PropertyGrid already shows the new header before OK.
                Assert.IsType<PrintHead>(TestDoc.All(f).OfType<PropertyGrid>().Single().SelectedObject);
                TestDoc.Ok(f);
            }));
            // Two headers: the one Page.Add made and this one.
            Assert.Equal(2, page.GetChilds().OfType<PrintHead>().Count());
            Assert.True(TestDoc.Run("Page.Item.AddCurveList", TestDoc.Ok));
            PrintCurveList list = Child<PrintCurveList>(page);
            Assert.Same(list, PanelPage.Instance.SelectedItem);

            // A text box goes into the selected item, at the mouse
            Assert.True(TestDoc.Run("Page.Item.AddTextBox", TestDoc.Ok));
            PrintTextBox text = Child<PrintTextBox>(list);
            Assert.Same(text, PanelPage.Instance.SelectedItem);
            // The text box's Pos is the panel's MousePos converted into the list's local
            // coordinates.
            Assert.Equal(list.Absolute2Local(PanelPage.Instance.MousePos), text.Pos);

            // Cancel takes the new item away again
            Assert.True(TestDoc.Run("Page.Item.AddCurveList", TestDoc.Cancel));
            // Only the first list is left, and nothing is selected afterwards.
            Assert.Single(page.GetChilds().OfType<PrintCurveList>());
            Assert.Null(PanelPage.Instance.SelectedItem);
        }

        [Fact]
        public void Properties_ChangeItemOnOkOnly()
        {
            PrintPage page = AddPage();
            PrintHead head = Child<PrintHead>(page);
            PrintTextBox text = Child<PrintTextBox>(head);
            PanelPage.Instance.SelectedItem = text;
            string old = text.SourceText;
            Color oldColor = text.PenColor;

            // The grid edits the item itself; Cancel puts the old values back
            Assert.False(TestDoc.Run("Page.Item.Properties", f =>
            {
                Assert.Same(text, TestDoc.All(f).OfType<PropertyGrid>().Single().SelectedObject);
                // The edits go straight to the item while the dialog is open; Cancel must restore
                // both the text and the colour.
                text.SourceText = "Скважина 1";
                text.PenColor = Color.Red;
                TestDoc.Cancel(f);
            }));
            Assert.Equal(old, text.SourceText);
            Assert.Equal(oldColor, text.PenColor);
            Assert.True(TestDoc.Run("Page.Item.Properties", f => { text.SourceText = "Скважина 1"; TestDoc.Ok(f); }));
            Assert.Equal("Скважина 1", text.SourceText);

            // OK lays the page out again: its items take the new width
            Assert.True(TestDoc.Run("Page.Properties", f => { page.Width = 150; TestDoc.Ok(f); }));
            Assert.Equal(150, head.Bounds.Width);
        }

        [Fact]
        public void ItemCommands_ActOnSelectedItem()
        {
            PrintPage page = AddPage();
            PrintHead head = Child<PrintHead>(page);
            PrintTextBox text = Child<PrintTextBox>(head);

            PanelPage.Instance.SelectedItem = text;
            Assert.NotEqual(36, text.Font.SizeInPoints);
            Assert.True(TestDoc.Run("Page.Item.Font", f =>
            {
                // The font dialog's size list is the one that contains "72", and "36" is picked by
                // its text, so neither control names nor item order matter.
                ListBox sizes = TestDoc.All(f).OfType<ListBox>().First(l => l.Items.Cast<object>().Any(o => o.ToString() == "72"));
                sizes.SelectedIndex = sizes.Items.Cast<object>().ToList().FindIndex(o => o.ToString() == "36");
                Click(f, "OK");
            }));
            Assert.Equal(36, text.Font.SizeInPoints);
            // ToArgb compares the colour values only, since Color equality also compares how the
            // colour was created (named or not).
            Assert.NotEqual(Color.Blue.ToArgb(), text.PenColor.ToArgb());
            Assert.True(TestDoc.Run("Page.Item.Color", f =>
            {
                // The colour dialog's plain Panel (exactly type Panel, not a subclass), whose
                // BackColor after OK becomes the item's pen colour.
                f.Controls.OfType<Panel>().Single(p => p.GetType() == typeof(Panel)).BackColor = Color.Blue;
                Click(f, "OK");
            }));
            Assert.Equal(Color.Blue.ToArgb(), text.PenColor.ToArgb());
            // Lock and CurveFill are for a header and a curve list only
            Assert.False(ActionList.GetAction("Page.Item.Lock").Enabled);
            Assert.False(ActionList.GetAction("Page.Item.CurveFill").Enabled);

            PanelPage.Instance.SelectedItem = head;
            TestDoc.Run("Page.Item.Lock");
            Assert.True(head.Locked);
            Assert.True(ActionList.GetAction("Page.Item.Lock").Checked);

            // The new list becomes the selected item, so CurveFill acts on it.
            Assert.True(TestDoc.Run("Page.Item.AddCurveList", TestDoc.Ok));
            PrintCurveList list = Child<PrintCurveList>(page);
            TestDoc.Run("Page.Item.CurveFill");
            Assert.True(list.ShowFill);

            // Remove asks first; the removed item is no longer selected
            Assert.False(TestDoc.Run("Page.Item.Remove", f => Click(f, "No")));
            Assert.True(TestDoc.Run("Page.Item.Remove", f => Click(f, "Yes")));
            Assert.DoesNotContain(list, page.GetChilds());
            Assert.Null(PanelPage.Instance.SelectedItem);
            // With nothing selected, Remove is disabled.
            Assert.False(ActionList.GetAction("Page.Item.Remove").Enabled);
        }

        /// <summary>The control's picture, as its paint draws it.</summary>
        static Bitmap Picture(Control s)
        {
            Bitmap bmp = new Bitmap(s.Width, s.Height);
            // The bitmap is the control's size, and DrawToBitmap renders through the control's own
            // paint.
            s.DrawToBitmap(bmp, new Rectangle(Point.Empty, s.Size));
            return bmp;
        }

        /// <summary>A page point (mm) on the surface (pixels), the inverse of Px2Mm.</summary>
        static Point Px(GlyphSurface s, float x, float y)
        {
            PointF dpm = Draw.ScreenDPM;
            // With Origin.X 0, 4 px per mm and zoom 1.2, x = 10 mm gives round(48) = pixel 48.
            return new Point((int)Math.Round((x - s.Origin.X) * dpm.X * s.Zoom), (int)Math.Round((y - s.Origin.Y) * dpm.Y * s.Zoom));
        }

        [Fact]
        public void PageView_DrawsEveryHeaderLineInItsMeasuredBox()
        {
            // Texts are laid out by their size in millimetres: 12 pt is about 4.2 mm high
            SizeF size = Draw.GetTextSizeMm("Интервал Северная", new Font("Arial", 12));
            Assert.InRange(size.Height, 3.5, 6);
            Assert.InRange(size.Width, 30, 50);

            PrintPage page = AddPage();
            GlyphSurface s = Surface;
            // Only lines with visible non-blank text are checked, and there must be more than one.
            PrintTextBox[] lines = Child<PrintHead>(page).GetChilds().OfType<PrintTextBox>().Where(t => t.VisibleText.Trim() != "").ToArray();
            Assert.True(lines.Length > 1);
            using (Bitmap bmp = Picture(s))
                foreach (PrintTextBox t in lines)
                {
                    RectangleF b = t.AbsoluteBounds;
                    Point lt = Px(s, b.Left, b.Top), rb = Px(s, b.Right, b.Bottom);
                    int dark = 0;
                    // Scans one pixel inside each edge of the box, and x stops at the bitmap's
                    // width in case a line reaches past the visible surface.
                    for (int x = lt.X + 1; x < Math.Min(rb.X, bmp.Width) - 1; x++)
                        for (int y = lt.Y + 1; y < rb.Y - 1; y++)
                            if (bmp.GetPixel(x, y).GetBrightness() < 0.5) dark++;
                    Assert.True(dark > 10, t.VisibleText);
                }
        }

        [Fact]
        public void ZoomAndMode_ChangeTheView()
        {
            PrintPage page = AddPage();
            GlyphSurface s = Surface;
            RectangleF before = s.VisibleBounds;
            float zoom = PanelPage.Instance.Zoom;
            // At the start the view's origin is the top-left of the surface bounds.
            Assert.Equal(s.SurfaceBounds.Location, s.Origin);

            Assert.True(TestDoc.Run("Page.ZoomIn"));
            // ZoomIn multiplies the zoom by 1.2 (checked to four decimals), for example 1 to 1.2,
            // and the visible width shrinks by the same factor.
            Assert.Equal(zoom * 1.2f, PanelPage.Instance.Zoom, 4);
            Assert.Equal(before.Width / 1.2f, s.VisibleBounds.Width, 2);
            // The page is drawn at the new scale: the header's top edge where Px2Mm puts it
            RectangleF head = Child<PrintHead>(page).AbsoluteBounds;
            // A point 100 mm right of the header's left edge, on its top line; 3 px below must be
            // white and 3 px above must not be, so the edge is drawn within a few pixels of where
            // Px puts it.
            Point edge = Px(s, head.Left + 100, head.Top);
            using (Bitmap bmp = Picture(s))
            {
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(edge.X, edge.Y + 3).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(edge.X, edge.Y - 3).ToArgb());
            }
            // A repaint of a part (where a menu closed) draws the page there too
            using (Bitmap part = new Bitmap(s.Width, s.Height))
            using (Graphics g = Graphics.FromImage(part))
            {
                Rectangle r = new Rectangle(edge.X - 20, edge.Y - 20, 60, 60);
                g.SetClip(r);
                // OnPaint is called through reflection with graphics clipped to a 60 by 60 box
                // around the edge; a new Bitmap starts transparent, so a white pixel means the
                // page was painted inside the clip.
                typeof(Control).GetMethod("OnPaint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(s, new object[] { new PaintEventArgs(g, r) });
                Assert.Equal(Color.White.ToArgb(), part.GetPixel(edge.X, edge.Y + 3).ToArgb());
            }
            // issue 21, find 40: a click right of the thumb pages right, and the page step's Scroll already shows the new origin
            HScrollBar bar = TestDoc.All(PanelPage.Instance).OfType<HScrollBar>().Single();
            float x0 = s.Origin.X, paged = x0;
            // Records Origin.X at the moment the LargeIncrement Scroll event fires.
            bar.Scroll += (o, e) => { if (e.Type == ScrollEventType.LargeIncrement) paged = s.Origin.X; };
            CurveViewTests.Mouse(bar, "OnMouseDown", MouseButtons.Left, bar.Width - 30, bar.Height / 2);
            CurveViewTests.Mouse(bar, "OnMouseUp", MouseButtons.Left, bar.Width - 30, bar.Height / 2);
            Assert.True(paged > x0);
            Assert.True(TestDoc.Run("Page.ZoomOut"));
            // ZoomOut multiplies by 0.8, so 1.2 times 0.8 gives 0.96 of the starting zoom.
            Assert.Equal(zoom * 0.96f, PanelPage.Instance.Zoom, 4);

            // Hand mode has no selection; Select is the mode to pick items in
            PanelPage.Instance.SelectedItem = Child<PrintHead>(page);
            Assert.True(TestDoc.Run("Page.Mode.Hand"));
            Assert.Equal(PageEditMode.Hand, s.Mode);
            Assert.Equal(Cursors.Hand, s.Cursor);
            Assert.Null(PanelPage.Instance.SelectedItem);
            Assert.True(ActionList.GetAction("Page.Mode.Hand").Checked);
            Assert.True(TestDoc.Run("Page.Mode.Select"));
            Assert.Equal(PageEditMode.Select, s.Mode);
            PanelPage.Instance.SelectedItem = Child<PrintHead>(page);
            Assert.NotNull(PanelPage.Instance.SelectedItem);
            // An arrow key moves the selected item by 1 mm, and the view shows it (issue 21, find 11)
            PrintTextBox text = Child<PrintTextBox>(Child<PrintHead>(page));
            PanelPage.Instance.SelectedItem = text;
            float left = text.Bounds.X;
            // Pending paints are handled before counting starts, so only paints after the key
            // press are counted.
            Application.DoEvents();
            int painted = 0;
            s.Paint += (o, e) => painted++;
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(s, new object[] { new KeyEventArgs(Keys.Right) });
            Application.DoEvents();
            // The expected X is left + 1 rounded, for example 20.4 gives 21.
            Assert.Equal(Math.Round(left + 1), text.Bounds.X);
            Assert.True(painted > 0);
        }

        [Fact]
        public void Template_SaveWritesHeaderAndLoadReadsItBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "he2_page_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Loading a template moves HeadFolder to the opened file's folder, so the old value is
            // kept and put back in finally.
            string folder = HEdit2.Options.Path.HeadFolder;
            try
            {
                PrintPage page = AddPage();
                PrintHead head = Child<PrintHead>(page);
                int count = head.GetChilds().Count();
                PanelPage.Instance.SelectedItem = head;
                // No extension; the save dialog adds ".xml", as File.Exists checks.
                string file = Path.Combine(dir, "head");
                Assert.True(TestDoc.Run("Page.Template.Save", f =>
                {
                    TestDoc.FileName(f, file);
                    Click(f, "Save");
                }));
                Assert.True(File.Exists(file + ".xml"));

                // The header is emptied first, so after loading, the child count comes only from
                // the file.
                head.Clear();
                Assert.True(TestDoc.Run("Page.Template.Load", f =>
                {
                    TestDoc.FileName(f, file + ".xml");
                    Click(f, "Open");
                }));
                Assert.Equal(count, head.GetChilds().Count());
                Assert.Equal(dir, HEdit2.Options.Path.HeadFolder);
            }
            finally
            {
                HEdit2.Options.Path.HeadFolder = folder;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Needs Printer's sheet: a 0x0 sheet gives one empty sheet.</summary>
        [Fact]
        public void PageBreaks_ShowsSheetBounds()
        {
            Assert.True(Printer.PageSize.Height > 0, "Printer.PageSize is 0x0 (no printer, or Mono's empty PrintableArea)");
            PrintPage page = AddPage();
            // 50 units wider than one sheet, so the page needs two sheets side by side.
            page.Width = Printer.PageSize.Width + 50;
            page.Update();
            GlyphSurface s = Surface;
            int before = LightGray(s);
            try
            {
                Assert.True(TestDoc.Run("View.Page.Breaks"));
                Assert.True(ActionList.GetAction("View.Page.Breaks").Checked);
                RectangleF[] sheets = Printer.GetPagesBounds(page);
                Assert.Equal(2, sheets.Length);
                Assert.All(sheets, r => Assert.True(s.SurfaceBounds.Contains(r)));
                // Sheet bounds are drawn in LightGray; more than 100 extra such pixels must
                // appear.
                Assert.True(LightGray(s) > before + 100);
            }
            finally
            {
                // Toggles the option back only if it is still on, so the shared option is off for
                // later tests.
                if (HEdit2.Options.View.PageBreaks) TestDoc.Run("View.Page.Breaks");
            }
        }

        [Fact] // issue 19, find 3
        public void SheetsNoTallerThanTheMarginStillEnd()
        {
            PrintPage page = new PrintPage { Height = Printer.PageSize.Height * 2 };
            float margin = HEdit2.Options.Print.PageMargin;
            // A margin as tall as the sheet leaves no printable height on a sheet for a page two
            // sheets tall.
            HEdit2.Options.Print.PageMargin = Printer.PageSize.Height;
            try
            {
                RectangleF[] sheets = null;
                // Runs on a background thread with a 5 second Join, so a call that never ends
                // fails the test, and the process can still exit.
                var run = new System.Threading.Thread(() => sheets = Printer.GetPagesBounds(page)) { IsBackground = true };
                run.Start();
                Assert.True(run.Join(5000), "GetPagesBounds never ends");
                Assert.Single(sheets);
            }
            finally { HEdit2.Options.Print.PageMargin = margin; }
        }

        /// <summary>Pixels of the sheet bounds' colour in the control's picture.</summary>
        static int LightGray(Control c)
        {
            // Only exact ARGB matches with LightGray count; blended edge pixels do not.
            int count = 0, gray = Color.LightGray.ToArgb();
            using (Bitmap bmp = Picture(c))
            {
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        if (bmp.GetPixel(x, y).ToArgb() == gray) count++;
            }
            return count;
        }
    }
}
