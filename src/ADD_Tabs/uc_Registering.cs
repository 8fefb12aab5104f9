using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using CysaVex.Models;
using CysaVex.Workers;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll asks for the backup service account and starts the registration, for a
    /// computer's tab or for the config tab.
    /// </summary>
    public partial class uc_Registering : UserControl
    {
        private uc_Computer computerParent = null;
        private uc_Config configParent = null;

        public uc_Registering(uc_Computer parent)
        {
            InitializeComponent();
            this.computerParent = parent;
        }

        public uc_Registering(uc_Config parent)
        {
            InitializeComponent();
            this.configParent = parent;
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            RegisteringWorker worker;
            // The progress state is stored before the worker starts, so the reader started by
            // switchModOfPlugin sees each step the worker writes after it.
            if (computerParent != null)
            {
                computerParent.PluginState = new PluginState(computerParent.mComputerID, StateOfPlugin.ProcessRegistering, 0);
                worker = new RegisteringWorker(txtLogin.Text, txtPassword.Text, computerParent.mComputerID, computerParent.repo, computerParent.client);
                computerParent.registeringWorker = worker;
            }
            else
            {
                configParent.PluginState = new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, 0);
                worker = new RegisteringWorker(txtLogin.Text, txtPassword.Text, -1, configParent.repo, configParent.client, true);
            }
            Task.Factory.StartNew(() => worker.StartWork());
            if (computerParent != null) computerParent.switchModOfPlugin();
            else configParent.switchModOfPlugin();
        }
    }
}
