using System.Windows.Forms;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll stands for the update of the Backup agent; no state leads to it yet.
    /// </summary>
    public partial class uc_ProcessUpdate : UserControl
    {
        public uc_ProcessUpdate()
        {
            InitializeComponent();
        }
    }
}
