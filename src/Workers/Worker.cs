/*
 * Base for the background workers, holding the repository, host wrapper, computer id, owner info,
 * server client and general flag they share. Each is optional, and the computer id is -1 by
 * default. Subclasses override whichever StartWork overload they run, and both base versions do
 * nothing. State writes go straight to the repository, and the timer fields serve a subclass's own
 * timeout.
 */
using CysaVex.ADD_Tabs;
using CysaVex.Models;
using CysaVex.RESTApi;
using System.Threading;

namespace CysaVex.Workers
{
    public abstract class Worker
    {
        protected Repository repo;
        protected ObjHostWrapper objHost;
        protected int compID;
        protected OwnerInfo ownerInfo;
        protected Timer timer;
        protected bool isTimerExpire;
        protected MBSClient client;
        protected bool isGeneral;
        protected Worker(int compID = -1, Repository repo=null, ObjHostWrapper objHost=null, MBSClient client=null, OwnerInfo ownerInfo=null, bool isGeneral = false)
        {
            this.compID = compID;
            this.repo = repo;
            this.objHost = objHost;
            this.client = client;
            this.ownerInfo = ownerInfo;
            this.isGeneral = isGeneral;
        }
        public virtual void StartWork()
        {
        }
        public virtual void StartWork(CancellationToken token)
        {
        }
        protected virtual void SetPluginState(PluginState pluginState)
        {
            repo.SetPluginState(pluginState);
        }
        protected void SetGeneralPluginState(GeneralPluginState pluginState)
        {
            repo.SetGeneralPluginState(pluginState);
        }
    }
}
