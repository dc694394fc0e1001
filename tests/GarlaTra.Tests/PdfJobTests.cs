/*
 * Runs the PDF tab's three profiles through controller_Main on a two-page A4 PDF that Ghostscript
 * builds for each test. Every page carries a 600x600 image of random bytes stored losslessly, so
 * the file is large and shrinks a lot when recompressed. The JPEG profiles write one file per page
 * next to the PDF, and Pages lists those files in page order. Compress rewrites the PDF where it
 * lies.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using GarlaTra.Controller;
using Xunit;
using static GarlaTra.Tests.TestSupport;

namespace GarlaTra.Tests
{
    /// <summary>The PDF tab's profiles, through controller_Main as view_Progress runs them.</summary>
    public class PdfJobTests
    {
        private readonly controller_Main controller;
        private readonly string dir = NewDir();
        private readonly string pdf;

        public PdfJobTests()
        {
            Start();
            controller = new controller_Main();
            controller.SelectedPage = "tab_PDF";
            // The space in the name checks that the path is quoted on its way to the PDF tools.
            pdf = Path.Combine(dir, "scan 1.pdf");
            // Two A4 pages, each with a losslessly stored 600x600 noise image.
            ProcessStartInfo gs = new ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -sPAPERSIZE=a4 "
                + "-dAutoFilterColorImages=false -dColorImageFilter=/FlateEncode \"-sOutputFile=" + pdf + "\" -")
            { UseShellExecute = false, RedirectStandardInput = true };
            using (Process process = Process.Start(gs))
            {
                // The loop runs twice, once per page. Each row is an 1800-byte string of random
                // values: 600 pixels times 3 colour channels, drawn at 450x450 points.
                process.StandardInput.Write("1 1 2 { pop gsave 72 100 translate 450 450 scale 600 600 8 [600 0 0 -600 0 600] "
                    + "{ 1800 string dup 0 1 1799 { 2 copy rand 256 mod put pop } for } false 3 colorimage grestore showpage } for\n");
                process.StandardInput.Close();
                process.WaitForExit();
            }
        }

        private string[] Pages()
        {
            // Sorting by path puts page 1 before page 2, to match the page order of the name
            // lists.
            return Directory.GetFiles(dir, "*.jpg").OrderBy(p => p).ToArray();
        }

        [Fact]
        public void DefaultWidthWritesEachPageBesideThePdfAt250Dpi()
        {
            controller.SelectedPreset = "Convert to Jpeg (Default width)";
            controller.ProcessFiles(pdf);
            Assert.Equal(new[] { "scan 1_Page_1.jpg", "scan 1_Page_2.jpg" }, Pages().Select(Path.GetFileName));
            // A4 is 8.27 in wide.
            Assert.All(Pages(), page => Assert.InRange(SizeOf(page).Width, 2060, 2070));
            // Converting again with controller_Pdf gives back the same paths in page order, as the
            // files it writes are the ones already there.
            Assert.Equal(Pages(), new controller_Pdf().PDFToImage(pdf));
        }

        [Fact]
        public void SixHundredWidthResizesEveryPage()
        {
            controller.SelectedPreset = "Convert to Jpeg (600px width)";
            controller.ProcessFiles(pdf);
            Assert.Equal(2, Pages().Length);
            Assert.All(Pages(), page => Assert.Equal(600, SizeOf(page).Width));
        }

        [Fact]
        public void CompressRewritesThePdfSmallerInPlace()
        {
            long before = new FileInfo(pdf).Length;
            controller.SelectedPreset = "Compress Pdf";
            controller.ProcessFiles(pdf);
            // The result must be non-empty and at most half the old size, which only happens
            // because the noise image was stored losslessly.
            Assert.InRange(new FileInfo(pdf).Length, 1, before / 2);
            // No temporary or extra files are left: the folder holds only the rewritten PDF.
            Assert.Equal(new[] { pdf }, Directory.GetFiles(dir));
            Assert.Equal("%PDF", new string(File.ReadAllText(pdf).Take(4).ToArray()));
        }
    }
}
