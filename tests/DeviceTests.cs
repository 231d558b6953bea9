using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using melteNor;
using melteNor.HE2;
using melteNor.HE2.Data;
using melteNor.HE2.IO;
using melteNor.HE2.Print;
using Xunit;

namespace HoleEditor2.Tests
{
    /// <summary>
    /// The jobs that reach outside programs and devices: the CUPS PDF printer, PDF export, the
    /// hle_conv converter (stand-in stubs/libhle_conv.so), xdg-open and the help viewer (stand-ins
    /// in stubs/, put first on PATH here as the README's start command does). Dialogs the commands
    /// open are answered from a timer (TestDoc.Run).
    /// </summary>
    public class DeviceTests : IDisposable
    {
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        readonly string tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "he2-devices-" + Guid.NewGuid().ToString("N"))).FullName;
        readonly string log;
        readonly string head = HEdit2.Options.Print.HeadTemplate;

        public DeviceTests()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(Stubs + ":")) Environment.SetEnvironmentVariable("PATH", Stubs + ":" + path);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.Combine(Stubs, "help-viewer"));
            log = Path.Combine(tmp, "stubs.log");
            File.WriteAllText(log, "");
            Environment.SetEnvironmentVariable("HE2_STUB_LOG", log);
            TestDoc.Actions();
        }

        /// <summary>The current document gets a page from the default header with both curves on it.</summary>
        static Document PageWithCurves(string well)
        {
            Document doc = TestDoc.TwoCurves();
            doc.Values.SetValue("Скважина", well);
            HEdit2.Options.Print.HeadTemplate = "";
            HEdit2.Mode = HeMode.Page;
            Assert.True(TestDoc.Run("Page.Add"));
            HEdit2.Selected.Curves = doc.Curves.ToArray();
            Assert.True(TestDoc.Run("Page.AddCurves"));
            return doc;
        }

        /// <summary>PageWithCurves leaves page mode and the header template as they were.</summary>
        public void Dispose()
        {
            HEdit2.Mode = HeMode.Edit;
            HEdit2.Options.Print.HeadTemplate = head;
            Directory.Delete(tmp, true);
        }

        /// <summary>Waits until the condition holds, at most the given seconds.</summary>
        static bool Wait(Func<bool> done, int seconds)
        {
            for (int i = 0; i < seconds * 10 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        string Log()
        {
            Wait(() => new FileInfo(log).Length > 0, 10);
            return File.ReadAllText(log);
        }

        static string PdfText(string pdf)
        {
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        static void Radio(Form f, string name)
        {
            TestDoc.All(f).OfType<RadioButton>().Single(r => r.Name == name).Checked = true;
        }

        static float[] Values(Curve c)
        {
            return Enumerable.Range(0, c.Data.Count).Select(i => c.Data[i]).ToArray();
        }

        [Fact]
        public void PrintPrintLeavesPdfOfThePageInPrinterQueue()
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string[] before = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
            PageWithCurves("П-3");
            Assert.True(TestDoc.Run("Print.Print", TestDoc.Ok));
            Assert.True(Wait(() => Directory.Exists(dir) && Directory.GetFiles(dir, "*.pdf").Except(before).Any(p => PdfText(p).Contains("Скважина П-3\nПлощадь")), 60),
                "no PDF of the page from the printer queue in " + dir);
        }

        [Fact]
        public void PrintSetupTurnsTheSheetThatPagesAreCutInto()
        {
            SizeF portrait = Printer.PageSize;
            Assert.True(portrait.Width > 200 && portrait.Height > portrait.Width, portrait.ToString());
            Assert.True(TestDoc.Run("Print.Setup", f => { Radio(f, "rbLandscape"); TestDoc.Ok(f); }));
            // The printer's own A4 in the list may differ from the default by 1/100 inch.
            Assert.Equal(portrait.Height, Printer.PageSize.Width, 0);
            Assert.Equal(portrait.Width, Printer.PageSize.Height, 0);
            Assert.True(TestDoc.Run("Print.Setup", f => { Radio(f, "rbPortrait"); TestDoc.Ok(f); }));
            Assert.Equal(portrait.Height, Printer.PageSize.Height, 0);
        }

        [Fact] // issue 23, find 26
        public void PrintSetupOpensForPrinterNotInstalledAndTakesThePickedOne()
        {
            PrinterSettings ps = (PrinterSettings)typeof(Printer).GetField("PrinterSettings", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ps.PrinterName = "";   // Mono's name when no printer is installed
            try
            {
                Assert.True(TestDoc.Run("Print.Setup", f => { TestDoc.All(f).OfType<ComboBox>().Single(c => c.Name == "cbPrinter").SelectedItem = "PDF"; TestDoc.Ok(f); }));
                Assert.Equal("PDF", ps.PrinterName);
            }
            finally { ps.PrinterName = "PDF"; }
        }

        [Fact]
        public void PageExportPdfWritesHeaderTextAndOpensTheFile()
        {
            PageWithCurves("Р-17");
            string pdf = Path.Combine(tmp, "page.pdf");
            Assert.True(TestDoc.Run("Page.Export.PDF", f => { TestDoc.FileName(f, pdf); TestDoc.Ok(f); }));

            string text = PdfText(pdf);
            Assert.Contains("Скважина Р-17", text);
            Assert.Contains("gk", text);
            Assert.Equal("xdg-open " + pdf, Log().Trim());
            // issue 22, find 42: a font of 10 pt is 10 * 25.4 / 72 mm on the PDF page, drawn in millimetres
            var device = new melteNor.HE2.Action.PDFRenderDevice(new PdfSharp.Pdf.PdfDocument().AddPage());
            var font = (PdfSharp.Drawing.XFont)device.GetType().GetMethod("MakeXFont", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(device, new object[] { new Font("Arial", 10) });
            Assert.Equal(10 * 25.4 / 72, font.Size, 2);
        }

        [Fact]
        public void HleMadeHereOpensWithItsCurvesAndSavesAgain()
        {
            Document doc = TestDoc.TwoCurves();
            doc.Curves[1].Data[3] = float.NaN;
            string first = Path.Combine(tmp, "first.hle"), second = Path.Combine(tmp, "second.hle");
            HleAdapter hle = new HleAdapter();
            hle.SaveFile(first, doc);

            Document opened = hle.OpenFile(first);
            Assert.Equal(new[] { "GK", "NGK" }, opened.Curves.ToArray().Select(c => c.Name));
            Assert.Equal(100, opened.Curves[0].Data.Range.Min);
            // Samples come back as saved; the gap, stored as the format's null value -999, as a gap.
            Assert.Equal(Values(doc.Curves[0]), Values(opened.Curves[0]));
            Assert.Equal(Values(doc.Curves[1]), Values(opened.Curves[1]));

            // A gap at the curve's end has no hidden zone: its -999 comes back as a gap too (issue 20, find 36).
            opened.Curves[0].Data[opened.Curves[0].Data.Count - 1] = float.NaN;
            hle.SaveFile(second, opened);
            Assert.Equal(Values(opened.Curves[1]), Values(hle.OpenFile(second).Curves[1]));
            Assert.DoesNotContain(-999f, Values(hle.OpenFile(second).Curves[0]));

            // The converter's nonzero result for a file it cannot read becomes an exception; its temp file is gone.
            int temps = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Length;
            Exception e = Assert.ThrowsAny<Exception>(() => hle.OpenFile(first + ".missing.hle"));
            Assert.Contains("Не удалось Сконверитровать файл", e.Message);
            Assert.Equal(temps, Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Length); // issue 20, find 65
        }

        [Fact]
        public void WebCommandsOpenTheVendorAddressesThroughXdgOpen()
        {
            Assert.True(TestDoc.Run("Web.OpenSite"));
            Assert.Equal("xdg-open " + HEdit2.URLzgsoft, Log().Trim());
            File.WriteAllText(log, "");
            Assert.True(TestDoc.Run("Web.Download"));
            Assert.Equal("xdg-open http://vendor.example/update.php?app=he2&ver=" + HEdit2.VersionInt, Log().Trim());
        }

        [Fact]
        public void HelpHelpShowsIndexPageOfHelpFileBesideTheProgram()
        {
            Assert.True(TestDoc.Run("Help.Help"));
            string help = HEdit2.Options.Path.Help.Replace('\\', '/');
            Assert.Equal("help-viewer " + help + "::/index.html", Log().Trim());
        }
    }
}
