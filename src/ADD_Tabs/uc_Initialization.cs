using System.Windows.Forms;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll is shown while the plugin reads its state for the computer.
    /// </summary>
    public partial class uc_Initialization : UserControl
    {
        public uc_Initialization()
        {
            InitializeComponent();
        }
    }
}
