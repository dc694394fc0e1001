// Stand-in for Ghostscript.NET's GhostscriptRasterizer: only Open and PageCount, which it asks
// Debian's gs for.
using System;

namespace Ghostscript.NET.Rasterizer
{
    public class GhostscriptRasterizer : IDisposable
    {
        public int PageCount { get; private set; }

        public void Open(string path, GhostscriptVersionInfo versionInfo, bool dllFromMemory)
        {
            string output = GhostscriptRunner.Run(new string[] {
                "-q", "-dNODISPLAY", "--permit-file-read=" + path, "-sFile=" + path,
                "-c", "File (r) file runpdfbegin pdfpagecount = quit" });
            PageCount = int.Parse(output.Trim());
        }

        public void Dispose()
        {
        }
    }
}
