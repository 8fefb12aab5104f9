/*
 * User control that shows one of three child views, chosen by the stored plugin state. State is
 * loaded once, the first time the control becomes visible. switchModOfPlugin then swaps in the
 * matching child. For ProcessRegistering it also starts a background reader, whose WorkerDone
 * event comes back through OnWorkerReaderDone. There the state is updated on the UI thread and the
 * view is advanced. Dispose cancels the reader's token source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LabTech.Interfaces;
using CysaVex.RESTApi;
using CysaVex.Models;
using CysaVex.Workers;

namespace CysaVex.ADD_Tabs
{
    

    public partial class uc_Config : UserControl
    {
        private ObjHostWrapper objHost;
        /// <summary>
        /// VisibleChanged fires on both show and hide, so this flag keeps the load from running
        /// more than once.
        /// </summary>
        private bool isInit = false;
        private bool isRegistered = false;
        private GeneralPluginState _plugin_state;
        private uc_Registering uc_registering = null;
        private uc_ProcessRegistering uc_processRegistering = null;
        private uc_RegisteredConfig uc_registeredConfig = null;
        private CancellationTokenSource tokenSource;
        private CancellationToken cancelToken;
        private GeneralWorkerReader workerReader;
        private OwnerInfo ownerInfo;
        public Repository repo{ get; set; }
        public MBSClient client { get; set; }

        public GeneralPluginState PluginState
        {
            get => _plugin_state;
            // The new value is written to the repository before the field changes; when repo is
            // null only the field is set.
            set {
                repo?.SetGeneralPluginState(value);
                _plugin_state = value;
            }
        }

        public uc_Config(IControlCenter objHost)
        {
            InitializeComponent();
            this.objHost = new ObjHostWrapper(objHost);
            repo = new Repository(this.objHost);
            client = new MBSClient(Globals.EndPoint);
            this.VisibleChanged += Uc_Config_VisibleChanged;
        }

        private void Uc_Config_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && !isInit)
            {
                isInit = true;
                // A stored state is used as is. If none is stored, a Registering state is created
                // and saved through the property. If the table is missing, the state is set on the
                // field only, so nothing is written.
                if (repo.IsMainPluginTableExist())
                {
                    GeneralPluginState state = repo.GetGeneralPluginState();
                    if(state != null)
                    {
                        _plugin_state = state;
                    }
                    else
                    {
                        PluginState = new GeneralPluginState(GeneralStateOfPlugin.Registering, 0, null, null);
                    }
                    
                }
                else
                {
                    _plugin_state = new GeneralPluginState(GeneralStateOfPlugin.Registering, 0, null, null);
                }
                switchModOfPlugin();
            }
        }

        public void switchModOfPlugin()
        {
            switch (PluginState.state)
            {
                case GeneralStateOfPlugin.Registering:
                    // Only one child view is hosted at a time, so the previous one is removed
                    // before the new one is added.
                    if (Controls.Count > 0) Controls.Clear();
                    uc_registering = new uc_Registering(this);
                    Controls.Add(uc_registering);
                    break;
                case GeneralStateOfPlugin.ProcessRegistering:
                    if (Controls.Count > 0) Controls.Clear();
                    uc_processRegistering = new uc_ProcessRegistering(this);
                    // The reader starts before the progress view is added; its results reach that
                    // view through OnWorkerReaderDone.
                    this.StartWorkerReader(PluginState, 4);
                    Controls.Add(uc_processRegistering);
                    break;
                case GeneralStateOfPlugin.Registered:
                    if (Controls.Count > 0) Controls.Clear();
                    uc_registeredConfig = new uc_RegisteredConfig(this);
                    Controls.Add(uc_registeredConfig);
                    break;
            }
        }

        public void StartWorkerReader(GeneralPluginState pluginstate, int lastStep)
        {
            // Each call creates a fresh source and overwrites the field, so Dispose cancels only
            // the most recent one. If it is cancelled before the task starts, StartNew never runs
            // the work.
            tokenSource = new CancellationTokenSource();
            cancelToken = tokenSource.Token;
            workerReader = new GeneralWorkerReader(repo, lastStep, pluginstate);
            workerReader.WorkerDone += OnWorkerReaderDone;
            Task.Factory.StartNew(
            () => { workerReader.StartWork(cancelToken); },
                cancelToken
            );
        }

        private void OnWorkerReaderDone(object sender, ReadingGeneralStateEventArgs e)
        {
            // WorkerDone is raised on the worker's thread, so the call is re-posted to the UI
            // thread before any control is touched.
            if (InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate ()
                {
                    OnWorkerReaderDone(sender, e);
                });
                return;
            }
            try
            {
                // Only the field is assigned here, so the new state is not written back through
                // the repository.
                _plugin_state = e.PluginState;
                if (e.InitialStateOfPlugin == GeneralStateOfPlugin.ProcessRegistering)
                {
                    // Once registration finishes, the view switches to the registered config;
                    // otherwise the progress view is refreshed with the latest state.
                    if (PluginState.state == GeneralStateOfPlugin.Registered)
                    {
                        switchModOfPlugin();
                        return;
                    }
                    uc_processRegistering.setState(PluginState);
                }                
            }
            catch { }
        }

    }
}
