using System.Collections.Generic;

namespace GarlaTra.Models {
    /// <summary>
    /// The PDF profiles. controller_Main.ProcessFiles compares the names, so they must match it.
    /// </summary>
    public class model_Presets_Pdf {
        private Dictionary<string, string> preset_list = new Dictionary<string, string>() {
            { "Convert to Jpeg (Default width)", "" },
            { "Convert to Jpeg (600px width)", "" },
            { "Compress Pdf", "" }
        };

        public Dictionary<string, string> Preset_list {
            get { return preset_list; }
        }
    }
}
