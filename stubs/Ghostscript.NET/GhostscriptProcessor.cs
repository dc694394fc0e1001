// Stand-in for Ghostscript.NET's GhostscriptProcessor: hands the arguments on to Debian's gs.
namespace Ghostscript.NET.Processor
{
    public class GhostscriptProcessor
    {
        public GhostscriptProcessor(GhostscriptVersionInfo version, bool fromMemory)
        {
        }

        /// <summary>Runs Ghostscript with these arguments; throws when it fails.</summary>
        public void Process(string[] args)
        {
            GhostscriptRunner.Run(args);
        }
    }
}
