using LabTech.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Threading.Tasks;
using System.Threading;
using CysaVex.Models;
using CysaVex.Workers;
using CysaVex.RESTApi;

namespace CysaVex.ADD_Tabs
{
    public partial class uc_Computer : UserControl
    {
        /// <summary>
        /// Класс Repository
        /// </summary>
        public Repository repo { get; set; }
        public OwnerInfo ownerInfo { get; set; }
        /// <summary>
        /// Переменная для хранения времени ожидания задачи в формате для SQL запроса
        /// </summary>
        private string tempTimeEx;
        public RegisteringWorker registeringWorker;
        public GettingUsersWorker gettingUsersWorker;
        public ProgressInstallationWorker progressInstallationWorker;
        public GettingBuildsWorker gettingBuildsWorker;
        public InstalledBuildWorker installedBuildWorker;
        public DeletingBuildWorker deletingBuildWorker;
        public WorkerReader workerReader;
        private Thread workerThread;
        public ObjHostWrapper mobjHost { get; set; }

        /// <summary>
        /// Переменная для хранения времени ожидания задачи в формате для SQL запроса
        /// </summary>
        private string tempTimeExSql;
        private bool isScriptScheduled;
        private bool isScriptRunning;
        private bool isUsersGot;
        private string ScriptStartedTime;       //переменная для отслеживания смены значения ScriptStatus
        public int mComputerID;                 //Id компьютера пользователя много раз вычисляли лучше запомнить       
        private MBSClient _client;              //клиент для отправки запросов на api

        public MBSClient client { get { return _client; } set { _client = value; } }
        public int scriptID { get; set; }
        private PluginState _plugin_state;
        /// <summary>
        /// Состояния плагина
        /// </summary>
        public PluginState PluginState
        {
            get
            {
                return _plugin_state;
            }
            // The database is updated before the field. Assigning _plugin_state directly skips
            // that write.
            set
            {
                //также обновляем состояние плагина в базе
                if (repo != null) repo.SetPluginState(value);
                _plugin_state = value;
            }
        }

        /// <summary>
        /// Переменные для модов плагина
        /// </summary>
        private uc_Initialization uc_initialization = new uc_Initialization();
        private uc_Registering uc_registering;
        private uc_ProcessRegistering uc_processRegistering;
        private uc_ProcessFetchInstalledBuilds uc_fetchingBuilds;
        private uc_Install uc_install;
        private uc_ProcessInstall uc_processInstall;
        private uc_Installed uc_installed;
        private uc_ProcessUninstall uc_processUninstall;
        private uc_ProcessFetchAvailableBuilds uc_processFetchAvailableBuilds;
        private uc_ProcessUpdate uc_processUpdate;

        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        private bool isInit;
        public SubscribersFlags subscribersFlags = new SubscribersFlags();
        private int counterOfParentVisibleTrue; //Counter bug in ticket 593, 8,3,2017
        private bool isVisibleTrueAfterFalse;
        private Control watchedParent;
        private EventHandler parentVisibleChanged;
        /// <summary>
        /// таймер для проверки установились ли билды за минуту
        /// </summary>
        private System.Threading.Timer timerForGettingBuildWorker;

        /// <summary>
        /// Init is not called here. The initialization view stays until the parent visibility
        /// handler runs Init.
        /// </summary>
        public uc_Computer(int ID,IControlCenter objHost)
        {
            InitializeComponent();

            mobjHost = new ObjHostWrapper(objHost);
            repo = new Repository(mobjHost);
            mComputerID = ID;
            client = new MBSClient(Globals.EndPoint);
            this.Controls.Add(uc_initialization); //Init Controll
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            // Only the current parent is watched: the old one's handler is removed, and with no
            // parent nothing is watched.
            if (watchedParent != null) watchedParent.VisibleChanged -= parentVisibleChanged;
            watchedParent = this.Parent;
            if (watchedParent == null) return;
            // Init runs only when the parent becomes visible after having been hidden at least
            // once, because isVisibleTrueAfterFalse starts false. Hiding the parent stops the
            // workers, and showing it again restarts them.
            parentVisibleChanged = (sender, args) =>
            {
                if (!this.Parent.Visible)
                {
                    if (isInit)
                    {
                        Cancel();
                        isInit = false;
                    }

                    isVisibleTrueAfterFalse = true;
                    counterOfParentVisibleTrue = 0;
                }

                if (this.Parent.Visible)
                {
                    if (isVisibleTrueAfterFalse && !isInit)
                    {
                        Init();
                        isInit = true;
                    }
                    counterOfParentVisibleTrue++;
                    // A fourth visible event with no hide in between stops the workers. The next
                    // hide resets the counter, and the next show initializes again.
                    if (counterOfParentVisibleTrue > 3 && isInit)
                    {
                        Cancel();
                        isInit = false;
                    }
                    isVisibleTrueAfterFalse = false;
                }
            };
            watchedParent.VisibleChanged += parentVisibleChanged;
        }

        /// <summary>
        /// Does nothing until Init has run. Only tasks started with a token from tokenSource are
        /// cancelled.
        /// </summary>
        public void Cancel()
        {
            if (isInit)
            {
                tokenSource.Cancel();
                // The cancelled source is replaced so that workers started later get a live token.
                // Task.Factory.StartNew with an already cancelled token never runs its delegate.
                tokenSource = new CancellationTokenSource();
            }
        }

        private void Init()
        {
            //проверка на инициализацию плагина (есть ли информация в БД о компьютере)
            if (repo.IsPluginInit())
            {          
                ownerInfo = repo.GetOwnerInfo();

                //получаем состояние плагина
                PluginState pluginState = repo.GetPluginState(mComputerID);
                if (pluginState == null)
                {
                    
                    PluginState = new PluginState(mComputerID, StateOfPlugin.AfterRegisteringGetFullInstalledBuilds, 0, null, null, null);
                }
                else
                {
                    // The field is set rather than the property, so the state just read from the
                    // database is not written back.
                    _plugin_state = pluginState;
                    //если билды с компьютера установлены сделать просчет по времени и только заново из github загрузить билды
                    if (pluginState.state == StateOfPlugin.Install || pluginState.state == StateOfPlugin.Installed)
                    {
                        DateTime serverTime = repo.GetServerTime();
                        //от серверного времени отнимаем 6 минут сравнивать с билдами вытащенными из базы если дата билда 
                        //меньше причем значительно значит билды парамнявные за последние 6 минут
                        DateTime agoTime = serverTime.AddMinutes(-6);

                        //запрашиваем информацию от бд по билду установленному на пользовательском
                        //компьютере
                        buildTypes bt = repo.GetBuildForComputer(mComputerID);
                        //если информации о билде нет то запрашиваем заново с гитхаба инфо
                        //via service
                        if (bt == null || bt.TimeInfoGot < agoTime)
                        {
                            PluginState = new PluginState(mComputerID, StateOfPlugin.AfterRegisteringGetFullInstalledBuilds, 0, "", null, null);                           
                            
                        }
                        else
                        {
                            //если пользователь уже нажал Install 
                            //и произошел перезапуск агента процедура регистрации
                            //начнется заново и плагин все равно начнет спрашивать 6 минут
                            //о состоянии билдов на ПК если не сработали обновление ProgressInstallationWorker
                            //невыводим новый статус

                            if (bt.innerType==buildTypes.buildTypeEnum.novalue)
                            {
                                PluginState = new PluginState(mComputerID, StateOfPlugin.ProcessGetAvailableBuilds, 0, "", null, null);
                            }
                            else
                            {
                             
                                // The Installed view is built before the state is set, because the
                                // Installed case in switchModOfPlugin adds uc_installed without
                                // creating it.
                                uc_installed = new uc_Installed(this, bt);
                                PluginState = new PluginState(mComputerID, StateOfPlugin.Installed, 0, "", null, null);
                            }
                            
                            

                        }

                    }
                }

            }
            //если плагин не инициализирован то начинаем работать с регистрации
            else
            {
                // Any saved state other than Install or Installed is kept as is, and
                // switchModOfPlugin resumes it.
                PluginState = new PluginState(mComputerID, StateOfPlugin.Registering, 0, null, null, null);
            }

            //переключаем мод плагина
            switchModOfPlugin();
        }


        /// <summary>
        /// меняем мод плагина(например пользователь начинает устанавливать скрипт) этот мод
        /// и показываем окно с установкой скрипта
        /// метод устанавливает в соответсвии состоянию плагина
        /// состояния плагина
        /// </summary>
        public void switchModOfPlugin()
        {
            // Each case replaces the visible child control and starts the workers for that state.
            // Some cases set a new state and call this method again.
            StateOfPlugin state = PluginState.state;
            switch (state)
            {
                case StateOfPlugin.Registering:

                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    uc_registering = new uc_Registering(this);          
                    this.Controls.Add(uc_registering);
                    break;
                case StateOfPlugin.ProcessRegistering:

                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    uc_processRegistering = new uc_ProcessRegistering(this);
                    this.Controls.Add(uc_processRegistering);
                    // The second argument becomes the WorkerReader lastStep. Each state passes its
                    // own value.
                    StartWorkerReader(PluginState, 4);
                    break;
                case StateOfPlugin.Install:
                    
                    scriptID = repo.GetScriptIDDownloadAndInstall();
                    uc_install = new uc_Install(this);
                    uc_install.setState(PluginState);
                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    this.Controls.Add(uc_install);


                    break;
                case StateOfPlugin.ProcessInstall:
                    // scriptID must be read before StartProgressInstallationWorker, which passes
                    // it to the worker.
                    scriptID = repo.GetScriptIDDownloadAndInstall();    
                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    uc_processInstall = new uc_ProcessInstall(this);
                    this.Controls.Add(uc_processInstall);
                    uc_processInstall.setState(PluginState);
                    StartProgressInstallationWorker();
                    StartWorkerReader(PluginState, 9);

                    break;
                case StateOfPlugin.AfterRegisteringGetFullInstalledBuilds:
                    //меняем состояние плагина на ProcessInstalled
                    //чтобы перейти сразу в процесс получения билдов
                    PluginState = new PluginState(mComputerID, StateOfPlugin.ProcessInstalled, 0, null, null, null);
                    switchModOfPlugin();
                    break;
                case StateOfPlugin.AfterRegisteringGetFromDBInstalledBuilds:
                    // This follows the same branching as Init but without the six minute age
                    // check. A null record leads through two recursive calls to ProcessInstalled.
                    buildTypes bt = repo.GetBuildForComputer(mComputerID);
                 
                        if (bt == null)
                        {
                            PluginState = new PluginState(mComputerID, StateOfPlugin.AfterRegisteringGetFullInstalledBuilds, 0, "", null, null);

                        }
                        else
                        {

                            if (bt.innerType == buildTypes.buildTypeEnum.novalue)
                            {
                                PluginState = new PluginState(mComputerID, StateOfPlugin.ProcessGetAvailableBuilds, 0, "", null, null);
                            }
                            else
                            {

                                uc_installed = new uc_Installed(this, bt);
                                PluginState = new PluginState(mComputerID, StateOfPlugin.Installed, 0, "", null, null);
                            }

                        }
                        switchModOfPlugin();
                  
                    break;
                case StateOfPlugin.ProcessInstalled:
                    try {
                      
                        if (this.Controls.Count > 0)
                            this.Controls.Clear();
                        uc_fetchingBuilds = new uc_ProcessFetchInstalledBuilds(this);
                        uc_fetchingBuilds.setState(PluginState);
                        this.Controls.Add(uc_fetchingBuilds);
                        StartWorkerReader(PluginState,5);
                        //если степ 0 то есть работаем над загрузкой информации с гитхаба
                        if (PluginState.step == 0)
                        {
                            StartInstalledBuildWorker();
                              
                        }
                    }catch(Exception)
                    {
                    }

                    break;
                case StateOfPlugin.Installed:
                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    // uc_installed has been set by Init or by the
                    // AfterRegisteringGetFromDBInstalledBuilds case before this state is reached.
                    this.Controls.Add(uc_installed);

                    break;
                case StateOfPlugin.DeleteIsComplete:
                case StateOfPlugin.ProcessUninstall:
                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    uc_processUninstall = new uc_ProcessUninstall(this);
                    uc_processUninstall.setState(PluginState);
                    this.Controls.Add(uc_processUninstall);
                    StartWorkerReader(PluginState, 3);
                    break;
                case StateOfPlugin.ProcessUpdate:
                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    this.Controls.Add(uc_processUpdate);
                    break;

                case StateOfPlugin.ProcessGetAvailableBuilds:

                    uc_processFetchAvailableBuilds = new uc_ProcessFetchAvailableBuilds(this);
                    if (this.Controls.Count > 0)
                        this.Controls.Clear();
                    this.Controls.Add(uc_processFetchAvailableBuilds);
                    StartWorkerReader(PluginState, 3);

                    if (PluginState.step == 0)
                    {
                        StartGettingBuildsWorker();
                    }


                    break;

                // There is no view change here. Progress is written into uc_install.cmbUsers when
                // the reader reports back.
                case StateOfPlugin.ProcessGetUsers:

                    StartWorkerReader(PluginState, 4);
                    break;

                case StateOfPlugin.UsersGot:
                    // An existing uc_install is reused so its current contents stay. A new one is
                    // created only when none exists.
                    if (uc_install == null)
                    {
                        uc_install = new uc_Install(this);
                        this.Controls.Clear();
                        this.Controls.Add(uc_install);
                    }
                    uc_install.SetUsers();
                    break;
            }


        }
        /// <summary>
        /// Метод обрабатывающий смена состояния плагина
        /// в результате работы воркера WorkerReader // aka switch Mods
        /// </summary>        
        private void OnWorkerReaderDone(object sender, ReadingStateEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The reader raises this event on a worker thread. BeginInvoke moves it to the UI
                // thread without blocking the worker.
                this.BeginInvoke(new MethodInvoker(() => this.OnWorkerReaderDone(sender, e)));
                return;

            }

            try
            {
                //обновляем инфу о PluginState из события
                _plugin_state = e.PluginState;


                // The switch is on the state the reader was started for. The new state decides
                // whether to change views or only update progress.
                switch (e.InitialStateOfPlugin)
                {
                    case StateOfPlugin.ProcessRegistering:

                        if (PluginState.state == StateOfPlugin.AfterRegisteringGetFullInstalledBuilds)
                        {
                            //обновляем информацию об инфо пользователя так как уже практически зарегистрировались 
                            ownerInfo = repo.GetOwnerInfo();

                            //а значит переходим к процессу View Builds Installed
                            switchModOfPlugin();
                        }
                        else
                        {
                            uc_processRegistering.setState(PluginState);
                        }
                        break;
                    case StateOfPlugin.ProcessInstalled:
                        //конец обработки билдов переходим к обработке доступных билдов
                        if (PluginState.state == StateOfPlugin.ProcessGetAvailableBuilds)
                        {
                            switchModOfPlugin();
                        }else
                        if(PluginState.state==StateOfPlugin.AfterRegisteringGetFromDBInstalledBuilds)
                        {
                            switchModOfPlugin();
                        }else
                        {
                            uc_fetchingBuilds.setState(PluginState);
                        }
                        break;
                    case StateOfPlugin.ProcessGetAvailableBuilds:

                        if (PluginState.state == StateOfPlugin.Install)
                        {
                            switchModOfPlugin();

                        }
                        else
                        {
                            uc_processFetchAvailableBuilds.setState(PluginState);
                        }
                        break;
                    case StateOfPlugin.ProcessGetUsers:
                        if (PluginState.state == StateOfPlugin.UsersGot)
                        {
                            switchModOfPlugin();
                        }
                        else
                        {
                            // An error text takes precedence over the status text.
                            if (string.IsNullOrEmpty(PluginState.error))
                                uc_install.cmbUsers.Text = PluginState.status;
                            else
                                uc_install.cmbUsers.Text = PluginState.error;

                        }
                        break;
                    case StateOfPlugin.ProcessInstall:


                        uc_processInstall.setState(PluginState);
                        break;
                    case StateOfPlugin.ProcessUninstall:
                        uc_processUninstall.setState(PluginState);
                        break;
                }
            }catch(Exception ex)
            {
                if (uc_processRegistering != null)
                    uc_processRegistering.lblStatusInitProcess.Text = "Error. Exception" + ex.Message;
            }

        }

        
        /// <summary>
        /// старт работы воркера который читает информацию о текущем
        /// состоянии плагина из базы 
        /// </summary>
        /// <param name="pluginstate"></param>
        /// <param name="lastStep"></param>
        public void StartWorkerReader(PluginState pluginstate, int lastStep)
        {
            // The token is taken now, so a later Cancel still reaches this task even after
            // tokenSource is replaced.
            var cancelToken = tokenSource.Token;

            workerReader = new WorkerReader(mComputerID, repo, lastStep, pluginstate.state);

            // Each call creates a new reader and subscribes a new handler.
            workerReader.WorkerDone += new System.EventHandler<ReadingStateEventArgs>(OnWorkerReaderDone);
            Task.Factory.StartNew(() => workerReader.StartWork(cancelToken), cancelToken);
        }

        /// <summary>
        /// старт работы воркера который проверяет исполнение скрипта на компьютере
        /// и мониторит статус скрипта добавляя информацию о процессе 
        /// установки скрипта в необходимую таблицу
        /// </summary>
        public void StartProgressInstallationWorker()
        {
            progressInstallationWorker = new ProgressInstallationWorker(repo, mComputerID,scriptID, PluginState);          
            var token = tokenSource.Token;
            Task.Factory.StartNew(() => progressInstallationWorker.StartWork(token), token);

        }

        /// <summary>
        /// Метод для запуска процесса удаления версии билда
        /// с компьютера
        /// </summary>
        /// <param name="build">Билд который будет удаляться</param>
        public void StartDeletingBuildWorker(buildTypes build)
        {
            deletingBuildWorker = new DeletingBuildWorker(repo, this.mobjHost,mComputerID,build);
            // This worker is started without a token, so Cancel does not stop it.
            Task.Factory.StartNew(() => deletingBuildWorker.StartWork());
        }

        /// <summary>
        /// Метод для записи информации из словаря в текстбокс
        /// </summary>
        /// <param name="txt">текстбокс</param>
        /// <param name="dic">Словарь</param>
        private void addDictionaryToTxt(TextBox txt, Dictionary<string, string> dic)
        {
            // Lines are appended as "key = value" with CRLF. Existing text is kept, and an empty
            // dictionary leaves the text unchanged.
            foreach (var pair in dic)
            {

                txt.Text += pair.Key + " = " + pair.Value + "\r\n";
            }
        }

        /// <summary>
        /// Метод для записи информации из списка листа в текстбокс
        /// </summary>
        /// <param name="txt">текстбокс</param>
        /// <param name="list">лист</param>
        private void addListToTxt(TextBox txt, List<int> list)
        {
            // One number per line is appended after the existing text.
            foreach (var l in list)
            {

                txt.Text += l + "\r\n";
            }
        }

        /// <summary>
        /// Метод для запуска процесса получения информации о билдах на ПК
        /// </summary>
        private void StartInstalledBuildWorker() {
            try {
                installedBuildWorker = new InstalledBuildWorker(repo,this.mobjHost, mComputerID,ownerInfo);
                var token = tokenSource.Token;
               
                Task.Factory.StartNew(() => installedBuildWorker.StartWork(token), token);
            }catch(Exception)
            {
            }
        }

        private void OnDeletingBuildWorkerDone(object sender,DeletingBuildArgs e)
        {

        }

        /// <summary>
        /// Метод для запуска процесса получения доступных версий билдов
        /// с сервера
        /// </summary>
        public void StartGettingBuildsWorker()
        {
       
            // This is a one-shot timer: the first call comes after 60000 ms (60 s), and a period
            // of Timeout.Infinite means it never repeats. Its callback runs on a thread-pool
            // thread, so the view is updated on the UI thread. A timer left from an earlier fetch
            // is stopped first.
            timerForGettingBuildWorker?.Dispose();
            timerForGettingBuildWorker = new System.Threading.Timer(
                (o) =>
                {
                    
                    // Only a fetch still under way after a minute is marked as failed; the current
                    // step is kept so only the error text changes.
                    if (_plugin_state.state != StateOfPlugin.ProcessGetAvailableBuilds) return;
                    PluginState = new PluginState(mComputerID, StateOfPlugin.ProcessGetAvailableBuilds, _plugin_state.step, null, "Server is not available.", null);
                    BeginInvoke(new MethodInvoker(() => uc_processFetchAvailableBuilds.setState(PluginState)));
                }, null, 60000, Timeout.Infinite);

            gettingBuildsWorker = new GettingBuildsWorker(mComputerID, client,ownerInfo, repo);
            // This worker is started without a token, so Cancel does not stop it.
            Task.Factory.StartNew(() => gettingBuildsWorker.StartWork());
        }
        
        private void label7_Click(object sender, EventArgs e)
        {

        }

    }
}
