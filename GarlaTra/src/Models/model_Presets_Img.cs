using System.Collections.Generic;
using System.IO;
using GarlaTra.Controller;

namespace GarlaTra.Models {
    /// <summary>
    /// The image profiles: one per "name|value" line of profiles.dat in appDataDir, which
    /// controller_Main has written by then, followed by "Custom".
    /// </summary>
    public class model_Presets_Img {
        private Dictionary<string, string> preset_list = new Dictionary<string, string>();

        public model_Presets_Img(controller_Main controller) {
            foreach (string line in File.ReadAllLines(Path.Combine(controller_Main.appDataDir, "profiles.dat"))) {
                // The value ("w550") follows the last '|'. A line without one is not a profile.
                int split = line.LastIndexOf('|');
                if (split > 0) {
                    preset_list[line.Substring(0, split)] = line.Substring(split + 1).Trim();
                }
            }
            preset_list["Custom"] = "";
        }

        public Dictionary<string, string> Preset_list {
            get { return preset_list; }
        }
    }
}
