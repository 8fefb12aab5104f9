using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CysaVex.Models
{
    /// <summary>
    /// class for special buildtypes
    /// </summary>
    public class buildTypes
    {
        /// <summary>
        /// inner in this program type of build
        /// </summary>
        public buildTypeEnum innerType;

        /// <summary>
        /// build types list
        /// </summary>
        public enum buildTypeEnum
        {
            /// <summary>
            /// novalue enum
            /// </summary>
            [EnumMember(Value = "novalue")]
            novalue=-1,
            /// <summary>
            /// desktop
            /// </summary>
            [EnumMember(Value = "Desktop")]
            desktop=1,

            /// <summary>
            /// mssql
            /// </summary>
            [EnumMember(Value = "SqlServer")]
            mssql = 2,/* 2 */

            /// <summary>
            /// The baremetal
            /// </summary>
            [EnumMember(Value = "BareMetal")]
            baremetal,/* 3 */

            /// <summary>
            /// The msexchange
            /// </summary>
            [EnumMember(Value = "Exchange")]
            msexchange,/* 4 */

            /// <summary>
            /// The mssqlexange
            /// </summary>
            [EnumMember(Value = "SqlExchange")]
            mssqlexange,/* 5 */

            /// <summary>
            /// The ultimate
            /// </summary>
            [EnumMember(Value = "Ultimate")]
            ultimate,/* 6 */

            /// <summary>
            /// The vmware
            /// </summary>
            [EnumMember(Value = "VMware")]
            vmware,/* 7 */

            /// <summary>
            /// The unknown
            /// </summary>
            [EnumMember(Value = "Unknown")]
            unknown/* 8 */
        }
        //version of build
        private string version = "";

        /// <summary>
        /// Путь до дерриктории с установленным билдом
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string Path { get; set; } = "";

        /// <summary>
        /// Gets or sets the id. after it id in program of current type.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int idInDatabase { get; set; } = -9999;

        /// <summary>
        /// Initializes a new instance of the <see cref="buildTypes"/> class.
        /// </summary>
        public buildTypes()
        {
            // A parameterless instance reports unknown, so Version shows the fixed older-build
            // text until innerType is set, as the object initializers in getBuildTypesForVersion
            // do.
            innerType = buildTypeEnum.unknown;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="buildTypes"/> class by number
        /// </summary>
        /// <param name="edition">The edition.</param>
        public buildTypes(int edition)
        {
            // The int is cast without a check, so a number outside the enum, such as 0 or 9, gives
            // a value that StringForCL and StringFromCL map to null and StringForViewing shows as
            // "no value".
            innerType = (buildTypeEnum)edition;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="buildTypes"/> class.
        /// </summary>
        /// <param name="edition">The edition.</param>
        public buildTypes(buildTypeEnum edition)
        {
            innerType = edition;
        }

        /// <summary>
        /// Gets or sets the time last update info.
        /// </summary>
        /// <value>
        /// The time information got.
        /// </value>
        public DateTime TimeInfoGot { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get
            {
                // For unknown the stored version is ignored, so a Version set on an unknown build
                // is kept but never returned until the type changes.
                return innerType == buildTypeEnum.unknown ? "older then 5.4.x.xx" : version;
            }
            set { version = value; }
        }

        /// <summary>
        /// cbb program path 
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string CbbPath
        {
            get
            {
                // Wrapped in double quotes so an install path containing spaces stays one argument
                // on a command line; with Path "C:\X" this gives "\"C:\X\cbb.exe\"".
                return "\"" + Path + "\\cbb.exe" + "\"";
            }
            set
            {
                // Strips the file name and every quote, so the quoted value from the getter
                // round-trips to the same Path; a path with no "\cbb.exe" is stored whole, minus
                // quotes.
                Path = value.Replace("\\cbb.exe", "").Replace("\"","");
            }
        }

        /// <summary>
        /// uninst.exe path
        /// </summary>
        /// <value>
        /// The venodr path.
        /// </value>
        public string UninstPath
        {
            get
            {
                return "\"" + Path + "\\uninst.exe" + "\"";
            }
            set
            {
                Path = value.Replace("\\uninst.exe", "").Replace("\"", "");
            }
        }
        
        /// <summary>
        /// Strings for cl.
        /// </summary>
        /// <value>
        /// The string for cl.
        /// </value>
        public string StringForCL
        {
            get
            {
                // Lowercase names for a command line; novalue and unknown fall through to null, so
                // callers must handle null before building an argument.
                switch (innerType)
                {
                    case buildTypeEnum.desktop:
                        return "desktop";
                    case buildTypeEnum.mssql:
                        return "mssql";
                    case buildTypeEnum.baremetal:
                        return "baremetal";
                    case buildTypeEnum.msexchange:
                        return "msexchange";
                    case buildTypeEnum.mssqlexange:
                        return "mssqlexange";
                    case buildTypeEnum.ultimate:
                        return "ultimate";
                    case buildTypeEnum.vmware:
                        return "vmware";
                }
                return null;
            }
        }

        /// <summary>
        /// Strings for cl from server.
        /// </summary>
        /// <value>
        /// The string for cl.
        /// </value>
        /// <exception cref="System.ArgumentException">this is bad name of edition</exception>
        public string StringFromCL
        {
            get
            {
                // These strings match the EnumMember values of buildTypeEnum plus "NoValue"; the
                // setter below must accept exactly the same set, or a value read here could not be
                // written back.
                switch (innerType)
                {
                    case buildTypeEnum.desktop:
                        return "Desktop";
                    case buildTypeEnum.mssql:
                        return "SqlServer";
                    case buildTypeEnum.baremetal:
                        return "BareMetal";
                    case buildTypeEnum.msexchange:
                        return "Exchange";
                    case buildTypeEnum.mssqlexange:
                        return "SqlExchange";
                    case buildTypeEnum.ultimate:
                        return "Ultimate";
                    case buildTypeEnum.vmware:
                        return "VMware";
                    case buildTypeEnum.novalue:
                        return "NoValue";
                    case buildTypeEnum.unknown:
                        return "Unknown";
                }
                return null;
            }
            set
            {
                // Matching is case-sensitive, so "desktop" or "Sqlserver" throws; null also
                // reaches the default branch and throws ArgumentException.
                switch (value)
                {
                    case "Desktop":
                        innerType = buildTypeEnum.desktop;
                        break;
                    case "SqlServer":
                        innerType = buildTypeEnum.mssql;
                        break;
                    case "BareMetal":
                        innerType = buildTypeEnum.baremetal;
                        break;
                    case "Exchange":
                        innerType = buildTypeEnum.msexchange;
                        break;
                    case "SqlExchange":
                        innerType = buildTypeEnum.mssqlexange;
                        break;
                    case "Ultimate":
                        innerType = buildTypeEnum.ultimate;
                        break;
                    case "VMware":
                        innerType = buildTypeEnum.vmware;
                        break;
                    case "NoValue":
                        innerType = buildTypeEnum.novalue;
                        break;
                    case "Unknown":
                        innerType = buildTypeEnum.unknown;
                        break;
                    default:
                        throw new ArgumentException("this is bad name of edition");
                }
            }
        }

        /// <summary>
        /// Strings for viewing.
        /// </summary>
        /// <value>
        /// The string for viewing.
        /// </value>
        public string StringForViewing
        {
            get
            {
                // The unknown case leaves out the version text; any other value outside the listed
                // cases, including novalue, shows "no value".
                switch (innerType)
                {
                    case buildTypeEnum.desktop:
                        return "Desktop/Server (File Backup) Edition " + Version;
                    case buildTypeEnum.mssql:
                        return "MS SQL Server Edition " + Version;
                    case buildTypeEnum.baremetal:
                        return "Imaged Base Edition " + Version;
                    case buildTypeEnum.msexchange:
                        return "MS Exchane Edition " + Version;
                    case buildTypeEnum.mssqlexange:
                        return "MS SQL Server + MS Exchange Edition " + Version;
                    case buildTypeEnum.ultimate:
                        return "Ultimate Edition " + Version;
                    case buildTypeEnum.vmware:
                        return "Virtual Machine Edition " + Version;
                    case buildTypeEnum.unknown:
                        return "Unknown build";
                }
                return "no value";
            }
        }

        /// <summary>
        /// Strings for viewing without version.
        /// </summary>
        /// <value>
        /// The string for viewing.
        /// </value>
        public string StringForViewingWithoutVersion
        {
            get
            {
                // Labels must stay in step with StringForViewing, which is the same text with the
                // version appended.
                switch (innerType)
                {
                    case buildTypeEnum.desktop:
                        return "Desktop/Server (File Backup) Edition";
                    case buildTypeEnum.mssql:
                        return "MS SQL Server Edition";
                    case buildTypeEnum.baremetal:
                        return "Imaged Base Edition";
                    case buildTypeEnum.msexchange:
                        return "MS Exchane Edition";
                    case buildTypeEnum.mssqlexange:
                        return "MS SQL Server + MS Exchange Edition";
                    case buildTypeEnum.ultimate:
                        return "Ultimate Edition";
                    case buildTypeEnum.vmware:
                        return "Virtual Machine Edition";
                    case buildTypeEnum.unknown:
                        return "N/A";
                }
                return "no value";
            }
        }

        /// <summary>
        /// Link of build.
        /// </summary>
        /// <value>
        /// The link.
        /// </value>
        public string Link { get; set; } = "";

        /// <summary>
        /// Gets the type of the build types for version.
        /// </summary>
        /// <param name="WinV">The vin v.</param>
        /// <param name="LinkWin">The link win.</param>
        /// <param name="WMV">The WMV.</param>
        /// <param name="LinkWM">The link wm.</param>
        /// <returns>binding list </returns>
        public static BindingList<buildTypes> getBuildTypesForVersion(string WinV = "", string LinkWin = "", string WMV = "", string LinkWM = "")
        {
            // vmware alone takes the second version and link pair; every other edition shares the
            // first pair. novalue and unknown are left out, so the list holds seven entries.
            return new BindingList<buildTypes>()
            {
                new buildTypes(){innerType = buildTypeEnum.desktop, Version = WinV, Link = LinkWin},
                new buildTypes(){innerType = buildTypeEnum.baremetal, Version = WinV, Link = LinkWin},
                new buildTypes(){innerType = buildTypeEnum.msexchange, Version = WinV, Link = LinkWin},
                new buildTypes(){innerType = buildTypeEnum.mssql, Version = WinV, Link = LinkWin},
                new buildTypes(){innerType = buildTypeEnum.mssqlexange, Version = WinV, Link = LinkWin},
                new buildTypes(){innerType = buildTypeEnum.ultimate, Version = WinV, Link = LinkWin},
                new buildTypes(){innerType = buildTypeEnum.vmware, Version = WMV, Link = LinkWM},
            };
        }
    }
}
