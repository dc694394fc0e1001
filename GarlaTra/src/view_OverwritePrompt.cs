using System.Windows.Forms;

namespace GarlaTra
{
    public partial class view_OverwritePrompt : Form
    {
        /// <summary>
        /// Warns that the files are overwritten in place: Continue returns DialogResult.OK, Cancel
        /// returns DialogResult.Cancel.
        /// </summary>
        public view_OverwritePrompt()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether "Don't ask again" is ticked.
        /// </summary>
        public bool cbx_val
        {
            get { return cbx_dontAsk.Checked; }
        }
    }
}
