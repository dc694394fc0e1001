/*
 * Converts PDF pages to JPEG files beside the source and shrinks a PDF in place, both by passing
 * Ghostscript command-line arguments to a Ghostscript DLL in the executable's folder. The version
 * info built in the constructor is shared by every processor and rasterizer. PDFToImage renders
 * the images first, then opens the PDF again only to count pages and build the expected file
 * names. CompressPDF writes a temporary copy and then swaps it in for the input.
 */
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System;

using Ghostscript.NET.Processor;
using Ghostscript.NET.Rasterizer;
using Ghostscript.NET;

namespace GarlaTra.Controller
{
    class controller_Pdf
    {
        GhostscriptVersionInfo version;
        GhostscriptVersionInfo _gs_verssion_info;
        string basePath;

        public controller_Pdf()
        {

            // Entry assembly location gives the folder of the running executable, which is where
            // the DLL is looked up.
            this.basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location); //file real directory Calculate
            // Points Ghostscript.NET at gsdll32.dll beside the executable, with the version fixed
            // at 0.0.0 here.
            this.version = new GhostscriptVersionInfo(new System.Version(0, 0, 0), this.basePath + @"\gsdll32.dll", string.Empty, default(GhostscriptLicense));
        }

        /// <summary>
        /// Renders each page at 250 dpi with text and graphics anti-aliasing and one render thread
        /// per processor; outputPath needs a page-number format so every page gets its own file.
        /// </summary>
        string[] CreateJpegArgs(string inputPath, string outputPath)
        {
            List<string> argList = new List<string>();

            argList.Add("-dUseCropBox");
            argList.Add("-dUseTrimBox");
            argList.Add("-dBATCH");
            argList.Add("-dNOPAUSE");
            argList.Add("-dNOPROMPT");
            argList.Add("-sFONTPATH=" + Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            argList.Add("-sDEVICE=jpeg");
            argList.Add("-r250");
            argList.Add("-dNumRenderingThreads=" + Environment.ProcessorCount);
            argList.Add("-dTextAlphaBits=4");
            argList.Add("-dGraphicsAlphaBits=4");
            argList.Add("-sOutputFile=" + outputPath);
            argList.Add("-f" + inputPath);
            return argList.ToArray();
        }


        public List<string> PDFToImage(string path, bool scale = false)
        {
            string FileNameNoneExtension = System.IO.Path.GetFileNameWithoutExtension(path); //no extension files name
            string pagePathPrefix = Path.Combine(Path.GetDirectoryName(path), FileNameNoneExtension);

            using (GhostscriptProcessor processor = new GhostscriptProcessor(version, true))
            {
                // The %01d format becomes the page number, so page 3 of C:\a\report.pdf is written
                // as C:\a\report_Page_3.jpg, matching the names built below.
                string[] args = CreateJpegArgs(path, pagePathPrefix + "_Page_%01d.jpg");
                processor.Process(args);
            }
            List<string> ImgLst = new List<string>();

            using (GhostscriptRasterizer rst = new GhostscriptRasterizer())
            {


                // The rasterizer reads only the page count; the returned paths are derived from it
                // and are not checked to exist on disk.
                rst.Open(path, this.version, false);
                for (int i = 1; i <= rst.PageCount; i++)
                {
                    ImgLst.Add(pagePathPrefix + @"_Page_" + i + ".jpg");
                }

                return ImgLst;
            }
        }

        public void CompressPDF(string inputPath)
        {
            // The temporary file sits next to the input, so an existing tmp.pdf there is written
            // over.
            string outputPath = Path.Combine(Path.GetDirectoryName(inputPath), @"tmp.pdf");
            List<string> argList = new List<string>();

            argList.Add("-q");
            argList.Add("-dNOPAUSE");
            argList.Add("-dBATCH");
            argList.Add("-dSAFER");
            argList.Add("-dPDFA=2");
            argList.Add("-dPDFACompatibilityPolicy=1");
            argList.Add("-dSimulateOverprint=true");
            argList.Add("-sDEVICE=pdfwrite");
            argList.Add("-dCompatibilityLevel=1.3 ");
            // The /screen preset is combined with bicubic downsampling of colour, grey and mono
            // images to 150 dpi.
            argList.Add("-dPDFSETTINGS=/screen");
            argList.Add("-dEmbedAllFonts=true");
            argList.Add("-dSubsetFonts=true");
            argList.Add("-dAutoRotatePages=/None");
            argList.Add("-dColorImageDownsampleType=/Bicubic");
            argList.Add("-dColorImageResolution=150");
            argList.Add("-dGrayImageDownsampleType=/Bicubic");
            argList.Add("-dGrayImageResolution=150");
            argList.Add("-dMonoImageDownsampleType=/Bicubic");
            argList.Add("-dMonoImageResolution=150");
            argList.Add("-sOutputFile=" + outputPath);
            argList.Add("-f" + inputPath);

            using (GhostscriptProcessor processor = new GhostscriptProcessor(version, true))
            {
                processor.Process(argList.ToArray());
            }

            // Runs only after Process returns; if Ghostscript throws first, the input is kept and
            // tmp.pdf may be left behind.
            File.Delete(inputPath);
            File.Move(outputPath, inputPath);
        }
    }
}
