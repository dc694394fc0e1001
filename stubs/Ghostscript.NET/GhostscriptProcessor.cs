// Stand-in for Ghostscript.NET's GhostscriptProcessor: hands the arguments on to Debian's gs.
using System;

namespace Ghostscript.NET.Processor
{
    public class GhostscriptProcessor : IDisposable
    {
        public GhostscriptProcessor(GhostscriptVersionInfo version, bool fromMemory)
        {
        }

        /// <summary>Runs Ghostscript with these arguments; throws when it fails.</summary>
        public void Process(string[] args)
        {
            GhostscriptRunner.Run(args);
        }

        /// <summary>Each gs run has ended by the time Process returns: nothing is left to free.</summary>
        public void Dispose()
        {
        }
    }
}
