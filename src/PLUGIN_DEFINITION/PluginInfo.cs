/*
 * Plug-in identity that the host reads for name, author, version and file name, plus the hooks it
 * calls on install and removal. Install builds the plug-in's database tables and Remove deletes
 * them, each through a fresh Repository over a wrapped host. Both report success once the call
 * returns without throwing.
 */
using System;
using LabTech.Interfaces;
using CysaVex.ADD_Tabs;
using CysaVex.Models;

namespace CysaVex.PLUGIN_DEFINITION
{
    public class PluginInfo : IPlugin
    {
        public string About
        {
            get { return "Managed backup plugin v.1 \r\n Copyright 2017 Torbero"; }
        }

        public string Author
        {
            get { return "Torbero"; }
        }

        public string Filename
        {
            get { return "CloudberryPlugin.dll"; }
            // Assignments are ignored, so the file name always reads back the fixed value.
            set { }
        }

        public string Md5Hash { get; set; }

        /// <summary>
        /// The interface's hash property is mapped onto the public Md5Hash, so both names share one
        /// value.
        /// </summary>
        string IPlugin.hMD5
        {
            get { return Md5Hash; }
            set { Md5Hash = value; }
        }

        public string Name
        {
            get { return "Managed Backup Plugin"; }
        }

        public int Version
        {
            get { return Globals.mVersion; }
        }

        public bool Install(IControlCenter host)
        {
            var repo = new Repository(new ObjHostWrapper(host));
            repo.CreateTablesInDB();
            return true;
        }

        public bool IsCompatible(IControlCenter host)
        {
            return true;
        }

        public bool IsLicensed()
        {
            return true;
        }

        public bool IsLicensed(IControlCenter host)
        {
            return true;
        }

        public bool Remove(IControlCenter host)
        {
            var repo = new Repository(new ObjHostWrapper(host));
            repo.DeleteTablesInDB();
            return true;
        }
    }
}
