/*
 * Wraps every SQL read and write the plugin makes through the host object. It creates, drops and
 * probes the plugin's own tables, and keeps a single-row init record for global state and owner
 * credentials. It also stores per-computer state, builds, users, logs and config, and reads host
 * tables for services, commands, running, pending and scheduled scripts and script history.
 * Queries are built with string.Format, and text values pass through EscapeSql or the same inline
 * replaces before they are quoted. Single values come back as strings from GetSQL and are parsed,
 * and a parsed -9999 is taken to mean no matching row, which decides insert or update in the Set
 * methods. CreateTablesInDB has to run before the other methods touch the plugin tables, and
 * running it again wipes them.
 */
using CysaVex.ADD_Tabs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


namespace CysaVex.Models
{
    /// <summary>
    /// Stateless apart from the host wrapper, so one instance can serve any number of calls; every
    /// method sends one or more complete SQL statements and keeps no result between calls.
    /// </summary>
    public class Repository
    {
        /// <summary>
        /// Host wrapper that runs every statement here: GetSQL is used for single scalar results
        /// read as strings, GetDataSet for row sets read from Tables[0], and SetSQL for statements
        /// whose result is ignored.
        /// </summary>
        public ObjHostWrapper objHost;
        /// <summary>
        /// Only stores the wrapper passed in; nothing is queried until a method is called.
        /// </summary>
        public Repository(ObjHostWrapper controlcenter) 
        {
            this.objHost = controlcenter;
        }

        /// <summary>
        /// Script GUID that CreateConfigTable looks up in lt_scripts to find the script id stored
        /// under config param 1.
        /// </summary>
        private string scriptGUID = "d9586a6e-c91e-11e6-bb0c-005056a23078";

        /// <summary>
        /// Escape a value to be placed inside a quoted SQL string literal
        /// </summary>
        private static string EscapeSql(string value)
        {
            // A null value is handed back unchanged; when it is passed to string.Format it becomes
            // an empty string, so the column receives '' rather than SQL NULL.
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled before quotes are escaped; the other order would double the
            // backslash just added before each quote and leave the quote unescaped. Example:
            // C:\dir becomes C:\\dir, and it's becomes it\'s.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        #region Create methods

        /// <summary>
        /// Create table for plugin general state, status, local process settings, auth_data
        /// </summary>
        public void CreateMainTable() 
        {
            // Recreating the table discards any existing owner login, password and state, so every
            // caller of this method resets the plugin to uninitialised.
            if (this.IsMainPluginTableExist()) 
            {
                this.DeleteMainTable();
            }
            // Password is stored in the form produced by Encryption.Encrypt in InsertOwnerInfo,
            // not as plain text, and owner_id is a fixed 40-character column.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_init " +
                @"(init_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"init_isInit BIT(1), " +
                @"isForcedUpServ BIT(1), " +
                @"Plugin_state INT, " +
                @"State_step INT, " +
                @"Step_status VARCHAR(255), " +
                @"Step_error VARCHAR(255), " +
                @"init_login VARCHAR(255), " +
                @"init_password VARCHAR(255), " +
                @"owner_id CHAR(40), " +
                @"product_name VARCHAR(255), " +
                @"company_name VARCHAR(255));");
            // Seeds the single row that the other init methods depend on: they update without a
            // WHERE clause or read Rows[0]. The seed row starts uninitialised (init_isInit 0),
            // with forced service update on, Plugin_state 1 and step 0, and all text fields NULL.
            this.objHost.SetSQL(@"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_init " +
                @"(init_isInit, " +
                @"isForcedUpServ, " +
                @"Plugin_state, " +
                @"State_step, " +
                @"Step_status, " +
                @"Step_error, " +
                @"init_login, " +
                @"init_password, " +
                @"owner_id, " +
                @"product_name, " +
                @"company_name) VALUES(" +
                @"0," + //init_isInit
                @"1," + //isForcedUpServ
                @"1," + //Plugin_state
                @"0," + //State_step
                @"NULL," + //Step_status
                @"NULL," + //Step_error
                @"NULL," + //init_login
                @"NULL," + //init_password
                @"NULL," + //owner_id
                @"NULL," + //product_name
                @"NULL);"); //company_name
        }

        /// <summary>
        /// Create table for plugin state data
        /// </summary>
        public void CreatePluginStateTable()
        {
            // Same drop-then-create pattern as the other Create methods, so existing per-computer
            // state rows are lost.
            if (this.isPluginStateTableExist())
            {
                this.DeletePluginStateTable();
            }
            // One row per computer is expected; SetPluginState looks rows up by ComputerID and
            // GetPluginState reads only the first match. ComputerID must exist in the host
            // computers table because of the foreign key.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate " +
                @"(StateID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"ComputerID INT NOT NULL, " +
                @"Plugin_state INT, " +
                @"State_params VARCHAR(255), " +
                @"State_step INT, " +
                @"Step_status VARCHAR(255), " +
                @"Step_error VARCHAR(255), " +
                @"FOREIGN KEY(ComputerID) REFERENCES computers(ComputerID));");
        }

        /// <summary>
        /// Create table for available builds in repo
        /// </summary>
        private void CreateAvailableBuildsTable()
        {
            // Existing build rows are dropped with the table; SetAvailableBuilds later fills it
            // with one row per buildType.
            if (this.isAvailableBuildsTableExist())
            {
                this.DeleteAvailableBuildsTable();
            }
            // The link column is limited to 256 characters and version to 50, so longer values
            // passed to SetAvailableBuilds must fit within these limits.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds " +
                @"(id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"buildType INT NOT NULL, " +
                @"version VARCHAR(50), " +
                @"link VARCHAR(256)" +
                @");");
        }


        /// <summary>
        /// MAX over a CASE across information_schema.tables gives 1 when a table with this name
        /// exists in any visible schema and 0 otherwise, because there is no table_schema filter.
        /// Only the exact string "1" counts as existing.
        /// </summary>
        private bool isUsersTableExist()
        {
            string isExistsUsersTableStr = this.objHost.GetSQL(
                "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_users' THEN 1 ELSE 0 END) AS TableExists " +
                "FROM information_schema.tables");
            if (isExistsUsersTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void CreateUsersTable()
        {
            // Drops the users table if present so the create below cannot collide with an existing
            // one.
            if (this.isUsersTableExist())
            {
                this.DeleteUsersTable();
            }
            // Email column holds at most 50 characters; SetAvailableUsers writes each address into
            // it.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_users " +
                @"(id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"email VARCHAR(50)" +
                @");");
        }

        /// <summary>
        /// Create table for pc
        /// </summary>
        public void CreateComputersTable()
        {
            // Recreating this table removes every stored build record, so GetBuildForComputer
            // returns null for all computers until SetBuildForComputer runs again.
            if (this.isComputersTableExist())
            {
                this.DeleteComputersTable();
            }
            // The table is keyed in practice by computer_id, which the build methods use for
            // lookups. TimeInfoGot is filled by the default on insert and refreshed with NOW()
            // only by SetBuildForComputer's update.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_computers " +
                @"(id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"computer_id INT NOT NULL, " +
                @"computer_cloudberry_id INT NOT NULL, " +
                @"buildType INT NOT NULL, " +
                @"version VARCHAR(50), " +
                @"path VARCHAR(256), " +
                @"TimeInfoGot TIMESTAMP DEFAULT CURRENT_TIMESTAMP " +
                @");");
        }

        /// <summary>
        /// Create table for logs
        /// </summary>
        public void CreateLogsTable()
        {
            // Dropping the logs table also restarts operation numbering, because SetLog derives
            // the next OperID from rows in this table.
            if (this.isLogsTableExist())
            {
                this.DeleteLogsTable();
            }
            // OperID groups log lines of one operation per ComputerID and OperType, and HisID
            // gives each line its own id. HistoryDate defaults to insert time, which
            // GetLogsByOperID sorts by and isLogSaved matches on.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_logs " +
                @"(HisID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"OperID INT NOT NULL, " +
                @"ComputerID INT NOT NULL, " +
                @"OperType INT NOT NULL, " +
                @"OperCode INT NOT NULL, " +
                @"Log VARCHAR(256), " +
                @"HistoryDate TIMESTAMP DEFAULT CURRENT_TIMESTAMP, " +
                @"FOREIGN KEY(ComputerID) REFERENCES computers(ComputerID)" +
                @");");
        }

        /// <summary>
        /// Config is a param/value table of integers; only param 1, the download-and-install script
        /// id, is used here.
        /// </summary>
        public void CreateConfigTable()
        {
            // Drops any existing config table, so a stored script id is replaced by a fresh lookup
            // below.
            if (this.isConfigTableExist())
            {
                this.DeleteConfigTable();
            }
            // Both param and value are INT, so only numeric settings such as script ids can be
            // kept here.
            this.objHost.SetSQL(@"CREATE TABLE PLUGIN_TORBERO_MANAGEDBACKUP_config " +
                @"(id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, " +
                @"param INT, " +
                @"value INT" +
                @");");

            // If the GUID is not found or the result does not parse, GetScriptIDFromLT returns
            // -9999, and that value is then stored as the script id.
            int scriptID = this.GetScriptIDFromLT(this.scriptGUID);
            // Runs after the CREATE so the config table exists; on a fresh table the lookup inside
            // normally takes the insert branch.
            this.SetScriptIDDownloadAndInstall(scriptID);
        }
        #endregion

        

        /// <summary>
        /// Create all tables
        /// </summary>
        public void CreateTablesInDB() 
        {
            // Each Create call drops its table first, so this resets all plugin data.
            // CreateConfigTable runs last and needs lt_scripts to be readable.
            this.CreateComputersTable();
            this.CreateMainTable();
            this.CreatePluginStateTable();
            this.CreateAvailableBuildsTable();
            this.CreateUsersTable();
            this.CreateLogsTable();
            this.CreateConfigTable();
        }

        /// <summary>
        /// Delete all tables
        /// </summary>
        public void DeleteTablesInDB()
        {
            // Issues the drops in sequence with no existence check, unlike the Create methods,
            // which probe first.
            this.DeleteMainTable();
            this.DeletePluginStateTable();
            this.DeleteConfigTable();
            this.DeleteLogsTable();
            this.DeleteComputersTable();
            this.DeleteAvailableBuildsTable();
            this.DeleteUsersTable();
        }

        #region Delete methods

        /// <summary>
        /// Delete table for plugin general state, status, local process settings, auth_data
        /// </summary>
        public void DeleteMainTable()
        {
            // Removes the init row, including the encrypted credentials; later reads of the init
            // table fail and their callers return null or false.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_init;");
        }

        /// <summary>
        /// Delete table for plugin state data
        /// </summary>
        public void DeletePluginStateTable()
        {
            // Drops all per-computer state rows in one statement.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate;");
        }

        /// <summary>
        /// Delete available builds table
        /// </summary>
        public void DeleteAvailableBuildsTable()
        {
            // Drops the stored builds list.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds;");
        }

        /// <summary>
        /// Delete users table
        /// </summary>
        public void DeleteUsersTable()
        {
            // Drops the stored user emails.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_users;");
        }

        /// <summary>
        /// Delete computers table
        /// </summary>
        public void DeleteComputersTable()
        {
            // Drops the per-computer build records.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_computers;");
        }

        public void DeleteConfigTable()
        {
            // Drops the stored download-and-install script id; GetScriptIDDownloadAndInstall then
            // fails and returns -9999.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_config;");
        }

        /// <summary>
        /// Delete logs table
        /// </summary>
        public void DeleteLogsTable()
        {
            // Drops all log history along with the OperID sequence derived from it.
            this.objHost.SetSQL(@"DROP TABLE PLUGIN_TORBERO_MANAGEDBACKUP_logs;");
        }
        #endregion

        #region IsExist methods

        /// <summary>
        /// Public because callers may check it before reading owner info or state; uses the same
        /// information_schema probe as the private checks.
        /// </summary>
        public bool IsMainPluginTableExist()
        {
            string isExistsTableStr = this.objHost.GetSQL(
                "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_init' THEN 1 ELSE 0 END) AS TableExists " +
                "FROM information_schema.tables");
            // Comparison is on the returned string, so any result other than "1", including null
            // or an empty string, counts as absent.
            if (isExistsTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Probe for the logs table, used by CreateLogsTable to decide whether to drop first.
        /// </summary>
        private bool isLogsTableExist()
        {
            string isExistsTableStr = this.objHost.GetSQL(
                "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_logs' THEN 1 ELSE 0 END) AS TableExists " +
                "FROM information_schema.tables");
            if (isExistsTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Probe for the per-computer state table.
        /// </summary>
        private bool isPluginStateTableExist()
        {
            string isExistsTableStr = this.objHost.GetSQL(
                "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate' THEN 1 ELSE 0 END) AS TableExists " +
                "FROM information_schema.tables");
            if (isExistsTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Probe for the per-computer builds table.
        /// </summary>
        private bool isComputersTableExist()
        {
            string isExistsTableStr = this.objHost.GetSQL(
                "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_computers' THEN 1 ELSE 0 END) AS TableExists " +
                "FROM information_schema.tables");
            if (isExistsTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Probe for the available-builds table.
        /// </summary>
        private bool isAvailableBuildsTableExist()
        {
            string isExistsTableStr = this.objHost.GetSQL(
                 "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds' THEN 1 ELSE 0 END) AS TableExists " +
                 "FROM information_schema.tables");
            if (isExistsTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Probe for the config table.
        /// </summary>
        private bool isConfigTableExist()
        {
            string isExistsTableStr = this.objHost.GetSQL(
                 "SELECT MAX(CASE WHEN table_name = 'PLUGIN_TORBERO_MANAGEDBACKUP_config' THEN 1 ELSE 0 END) AS TableExists " +
                 "FROM information_schema.tables");
            if (isExistsTableStr == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Update processing methods
        #region PluginState
        /// <summary>
        /// Reads global state from the first row of the init table; with the seeded row this gives
        /// state 1, step 0 and empty status and error.
        /// </summary>
        public GeneralPluginState GetGeneralPluginState()
        {
            //General state
            const string generalPluginStateQuery =
                @"SELECT Plugin_state, State_step, Step_status, Step_error FROM PLUGIN_TORBERO_MANAGEDBACKUP_init;";

            GeneralPluginState state = null;
            try
            {
                // Throws inside the try if the table or row is missing, or if Plugin_state or
                // State_step is NULL, since Convert.ToInt32 rejects DBNull; each of these cases
                // returns null.
                DataSet generalPluginStateSet = this.objHost.GetDataSet(generalPluginStateQuery);
                state = new GeneralPluginState()
                {
                    state = (GeneralStateOfPlugin)Convert.ToInt32(generalPluginStateSet.Tables[0].Rows[0]["Plugin_state"]),
                    step = (Convert.ToInt32(generalPluginStateSet.Tables[0].Rows[0]["State_step"])),
                    status = (generalPluginStateSet.Tables[0].Rows[0]["Step_status"] == DBNull.Value) ? ("") : (generalPluginStateSet.Tables[0].Rows[0]["Step_status"].ToString()),
                    error = (generalPluginStateSet.Tables[0].Rows[0]["Step_error"] == DBNull.Value) ? ("") : (generalPluginStateSet.Tables[0].Rows[0]["Step_error"].ToString())
                };
            }
            catch (Exception)
            {
                // Null means the state could not be read, not that it is empty; callers must check
                // for it.
                return null;
            }
            return state;
        }

        /// <summary>
        /// Overwrites the global state columns on every init row, because the UPDATE has no WHERE
        /// clause.
        /// </summary>
        public void SetGeneralPluginState(GeneralPluginState pluginState)
        {
            try
            {
                // The state enum is written as its integer value; status and error are escaped and
                // quoted, and a null status or error is stored as ''.
                this.objHost.SetSQL(string.Format(
                    @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_init SET Plugin_state = {0}, State_step = {1}, Step_status = '{2}', Step_error = '{3}';",
                    (int)pluginState.state, pluginState.step, EscapeSql(pluginState.status), EscapeSql(pluginState.error)));

            }
            catch (Exception e)
            {
                // Database errors propagate to the caller, unlike the getters, which return null.
                throw (e);
            }
        }

        /// <summary>
        /// Check global init flag
        /// </summary>
        public bool IsPluginInit()
        {
            // Sorting ascending and taking one row returns the smallest flag, so if several init
            // rows existed, one uninitialised row would make this false. With no rows, the result
            // is whatever GetSQL returns, which is not "1".
            string initFlagStr = this.objHost.GetSQL(
                "SELECT init_isInit FROM PLUGIN_TORBERO_MANAGEDBACKUP_init ORDER BY init_isInit ASC LIMIT 1;");
            if (initFlagStr == "1")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get global owner info
        /// </summary>
        public OwnerInfo GetOwnerInfo()
        {
            // Credentials and names come from the same single init row that holds the init flag.
            string ownerQuery =
                @"SELECT init_isInit, owner_id, init_login, init_password, company_name, product_name FROM PLUGIN_TORBERO_MANAGEDBACKUP_init;";
            OwnerInfo ownerInf = null;
            try
            {
                DataSet ownerSet = this.objHost.GetDataSet(ownerQuery);
                // An uninitialised row yields null, the same result as a read failure.
                if (ownerSet.Tables[0].Rows[0]["init_isInit"].ToString() != "1")
                {
                    return ownerInf;
                }
                // ToString on a DBNull column gives an empty string, so missing values come back
                // as "" rather than null.
                string ownerID = ownerSet.Tables[0].Rows[0]["owner_id"].ToString();
                string login = ownerSet.Tables[0].Rows[0]["init_login"].ToString();
                // Reverses the Encryption.Encrypt applied in InsertOwnerInfo; a stored value it
                // cannot decrypt throws, and the catch below then leaves the result null.
                string password = Encryption.Decrypt(ownerSet.Tables[0].Rows[0]["init_password"].ToString());
                string company = ownerSet.Tables[0].Rows[0]["company_name"].ToString();
                string product = ownerSet.Tables[0].Rows[0]["product_name"].ToString();

                ownerInf = new OwnerInfo()
                {
                    Login = login,
                    Password = password,
                    OwnerId = ownerID,
                    Company = company,
                    Product = product
                };
            }
            catch (Exception)
            {

            }
            return ownerInf;
        }

        /// <summary>
        /// Marks the plugin initialised and stores the owner credentials in a single UPDATE.
        /// </summary>
        public void InsertOwnerInfo(OwnerInfo ownerInfo)
        {
            try
            {
                // Encrypts before escaping, so escaping applies to the ciphertext that is actually
                // stored.
                string password = Encryption.Encrypt(ownerInfo.Password);
                // The WHERE init_isInit = 0 clause makes this a one-time write: once the row is
                // initialised, later calls match nothing and change nothing. It also moves
                // Plugin_state to 3 with step 0 and clears status and error.
                this.objHost.SetSQL(string.Format(
                    @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_init SET init_isInit = 1, Plugin_state = 3, State_step = 0, Step_status = '', Step_error = ''," +
                    " init_login = '{0}', init_password = '{1}', owner_id = '{2}', company_name = '{3}', product_name = '{4}' WHERE init_isInit = 0;",
                    EscapeSql(ownerInfo.Login), EscapeSql(password), EscapeSql(ownerInfo.OwnerId), EscapeSql(ownerInfo.Company), EscapeSql(ownerInfo.Product)));
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        #endregion


        #region setters and getters to database

        #region FromDB
        /// <summary>
        /// Looks a script up in the host lt_scripts table by its GUID.
        /// </summary>
        public int GetScriptIDFromLT(string ScriptGuid)
        {
            int ScriptID = 0;
            try
            {
                string query = string.Format("SELECT ScriptId FROM lt_scripts WHERE ScriptGuid = '{0}';", EscapeSql(ScriptGuid));
                // A missing row or non-numeric result makes int.Parse throw, and the catch turns
                // that into -9999.
                ScriptID = int.Parse(this.objHost.GetSQL(query));
            }
            catch (Exception)
            {
                // Returns the same value that other methods treat as not found, so callers can
                // test failure and absence with one comparison.
                return -9999;
            }
            return (ScriptID);
        }
        /// <summary>
        ///  Get plugin state for PC
        /// </summary>
        /// <param name="compID">Computer ID in LT</param>

        public PluginState GetPluginState(int compID)
        {
            // Returns null when the computer has no state row, when reading fails, or when a
            // numeric column is NULL.
            PluginState state = null;
            const string pluginStateQuery = @"SELECT  StateID, Plugin_state, State_params, State_step, Step_status, Step_error FROM " +
                @"PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate WHERE ComputerID = {0};";

            try
            {
                // Checks existence first so a computer with no row returns null directly instead
                // of failing on Rows[0].
                string stateExistStr = this.objHost.GetSQL(string.Format(
                    "SELECT EXISTS(SELECT 1 FROM PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate WHERE ComputerID = {0} LIMIT 1)",
                    compID));
                // EXISTS yields 0 or 1, so 0 means no row for this ComputerID.
                if (int.Parse(stateExistStr) == 0)
                {//state doesn't exist
                    return null;
                }

                // Only the first matching row is read if several exist for the computer.
                DataSet generalPluginStateSet = this.objHost.GetDataSet(string.Format(pluginStateQuery, compID));
                // Text columns that are NULL become "", so later SetPluginState calls with these
                // values do not hit null.
                state = new PluginState()
                {
                    idDB = Convert.ToInt32(generalPluginStateSet.Tables[0].Rows[0]["StateID"]),
                    computerID = compID,
                    state = (StateOfPlugin)Convert.ToInt32(generalPluginStateSet.Tables[0].Rows[0]["Plugin_state"]),
                    stateParams = (generalPluginStateSet.Tables[0].Rows[0]["State_params"] == DBNull.Value) ? ("") : (generalPluginStateSet.Tables[0].Rows[0]["State_params"].ToString()),
                    step = (Convert.ToInt32(generalPluginStateSet.Tables[0].Rows[0]["State_step"])),
                    status = (generalPluginStateSet.Tables[0].Rows[0]["Step_status"] == DBNull.Value) ? ("") : (generalPluginStateSet.Tables[0].Rows[0]["Step_status"].ToString()),
                    error = (generalPluginStateSet.Tables[0].Rows[0]["Step_error"] == DBNull.Value) ? ("") : (generalPluginStateSet.Tables[0].Rows[0]["Step_error"].ToString())
                };
            }
            catch (Exception)
            {
                return null;
            }
            return state;
        }

        /// <summary>
        /// Loads every computer's state row in one query, in whatever order the server returns
        /// them.
        /// </summary>
        public List<PluginState> GetAllPluginState()
        {
            List<PluginState> result = new List<PluginState>();
            const string pluginStateQuery = @"SELECT StateID, ComputerID, Plugin_state, State_params, State_step, Step_status, Step_error FROM " +
                @"PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate;";
            try
            {
                DataSet generalPluginStateSet = this.objHost.GetDataSet(pluginStateQuery);
                // Each row maps to one PluginState with the same NULL-to-"" handling as
                // GetPluginState.
                foreach (DataRow row in generalPluginStateSet.Tables[0].Rows)
                {
                    PluginState state = new PluginState()
                    {
                        idDB = Convert.ToInt32(row["StateID"]),
                        computerID = Convert.ToInt32(row["ComputerID"]),
                        state = (StateOfPlugin)Convert.ToInt32(row["Plugin_state"]),
                        stateParams = (row["State_params"] == DBNull.Value) ? ("") : (row["State_params"].ToString()),
                        step = (Convert.ToInt32(row["State_step"])),
                        status = (row["Step_status"] == DBNull.Value) ? ("") : (row["Step_status"].ToString()),
                        error = (row["Step_error"] == DBNull.Value) ? ("") : (row["Step_error"].ToString())
                    };
                    result.Add(state);
                }
            }
            catch (Exception)
            {
                // Failure gives an empty list rather than null, so callers cannot tell an error
                // from a table with no rows.
                return new List<PluginState>();
            }
            return result;
        }

        /// <summary>
        /// Inserts or updates one state row, keyed by ComputerID.
        /// </summary>
        public void SetPluginState(PluginState pluginState)
        {
            const string pluginStateQuery = @"SELECT StateID FROM PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate " +
                @"WHERE ComputerID = {0};";
            const string pluginStateInsertQuery = @"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate " +
                @"(ComputerID, Plugin_state, State_params, State_step, Step_status, Step_error)" +
                @" VALUES ({0}, {1}, '{2}', {3}, '{4}', '{5}');";
            const string pluginStateUpdateQuery = @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_pluginstate SET " +
                @"Plugin_state = {0}, State_params = '{1}', State_step = {2}, Step_status = '{3}', Step_error = '{4}' WHERE StateID = {5};";

            try
            {
                // Takes the StateID of this computer's row; a parsed -9999 selects the insert
                // branch. A non-numeric result throws and is rethrown.
                int id = int.Parse(this.objHost.GetSQL(string.Format(pluginStateQuery, pluginState.computerID)));
                if (id == -9999)
                {
                    // stateParams, status and error are escaped inline like EscapeSql, but calling
                    // Replace on a null field throws, so all three must be non-null.
                    this.objHost.SetSQL(string.Format(pluginStateInsertQuery, pluginState.computerID, (int)pluginState.state,
                         pluginState.stateParams.Replace("\\", "\\\\").Replace("'", "\\'"), pluginState.step, pluginState.status.Replace("\\", "\\\\").Replace("'", "\\'"), pluginState.error.Replace("\\", "\\\\").Replace("'", "\\'")));
                }
                else
                {
                    // Updates by StateID, so only the row found above changes, even if other rows
                    // exist for the same computer.
                    this.objHost.SetSQL(string.Format(pluginStateUpdateQuery, (int)pluginState.state,
                        pluginState.stateParams.Replace("\\", "\\\\").Replace("'", "\\'"), pluginState.step, pluginState.status.Replace("\\", "\\\\").Replace("'", "\\'"), pluginState.error.Replace("\\", "\\\\").Replace("'", "\\'"), id));
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Reads the host services table for entries whose PathName contains the scheduler
        /// executable name.
        /// </summary>
        public List<Service> GetBackupLikeServForAllPCs() 
        {
            List<Service> listOfService = new List<Service>();
            // The LIKE match is a substring match on the path, so any service path containing that
            // file name is included; results are sorted by ComputerID.
            const string query = @"SELECT ComputerID, PathName FROM services WHERE PathName LIKE '%Cloud.Backup.Scheduler.exe%' " +
                @"ORDER BY ComputerID ASC;";
            try
            {
                DataSet set = this.objHost.GetDataSet(query);
                foreach (DataRow row in set.Tables[0].Rows)
                {
                    // Both ComputerID and the full PathName are kept, so callers can group
                    // services by computer.
                    listOfService.Add(new Service() { ComputerID = Convert.ToInt32(row["ComputerID"]), FullName = row["PathName"].ToString()});
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return listOfService;
        }

        /// <summary>
        /// Same LIKE filter as the all-computer version, limited to one computer.
        /// </summary>
        public List<Service> GetBackupLikeServForPC(int compId) 
        {
            List<Service> services = new List<Service>();
            const string query = @"SELECT PathName FROM services WHERE ComputerID = {0} AND PathName LIKE '%Cloud.Backup.Scheduler.exe%';";
            try
            {
                DataSet set = this.objHost.GetDataSet(string.Format(query, compId));
                foreach (DataRow row in set.Tables[0].Rows)
                {
                    // Only FullName is set here; ComputerID is left at its default value because
                    // the query selects just PathName.
                    services.Add(new Service() { FullName = row[0].ToString() });
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return services;
        }

        /// <summary>
        /// Finds a service by exact PathName on one computer and returns its ServiceID.
        /// </summary>
        public int GetServiceIdByFullName(int compID, string FullName) 
        {
            int id = -1;
            const string query = @"SELECT ServiceID FROM services WHERE ComputerID = {0} AND PathName = '{1}';";
            try
            {
                // The path is escaped, because paths usually contain backslashes that would
                // otherwise act as escape characters inside the literal.
                string idStr = this.objHost.GetSQL(string.Format(query, compID, EscapeSql(FullName)));
                // A parsed -9999 is mapped to -1, so not-found and errors both come back as -1.
                id = (int.Parse(idStr) == -9999) ? (-1) : (int.Parse(idStr));
            }
            catch (Exception)
            {
                return id;
            }
            return id;
        }
        /// <summary>
        /// Reads the forced-update flag seeded as 1 by CreateMainTable.
        /// </summary>
        public bool IsForcedUpdateServices() 
        {
            // Ascending order with LIMIT 1 picks the smallest value, so any 0 row makes the result
            // false.
            const string query = @"SELECT isForcedUpServ FROM PLUGIN_TORBERO_MANAGEDBACKUP_init ORDER BY isForcedUpServ ASC LIMIT 1;";

            // No try block here, so an error from GetSQL propagates to the caller.
            if(this.objHost.GetSQL(query) == "1") return true;
            else return false;
        }

        /// <summary>
        /// Sets the forced-update flag on every init row; there is no WHERE clause.
        /// </summary>
        public void SetModeUpdateServices(bool isForced) 
        {
            // Maps the bool to 1 or 0 for the BIT column.
            int boolInt = (isForced) ? (1) : (0);
            const string query =  @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_init SET isForcedUpServ = {0};";
            try
            {
                this.objHost.SetSQL(string.Format(query, boolInt));
            }
            catch (Exception e)
            {
                throw (e);
            }
        } 

        /// <summary>
        /// Return available builds from db
        /// </summary>
        /// <returns>List of available builds</returns>
        public List<buildTypes> GetAvailableBuilds() 
        {
            // Stays null if the query fails, which tells the caller apart from an empty table,
            // which gives an empty list.
            List<buildTypes> list = null;
            const string queryTypes = @"SELECT id, buildType, version, link FROM PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds;";
            try
            {
                DataSet set = this.objHost.GetDataSet(queryTypes);
                list = new List<buildTypes>();
                foreach (DataRow row in set.Tables[0].Rows)
                {
                    // buildType is cast straight to buildTypeEnum, so numbers without a named
                    // member still pass through.
                    list.Add(new buildTypes()
                    { 
                        idInDatabase = Convert.ToInt32(row["id"]), 
                        innerType = (buildTypes.buildTypeEnum) Convert.ToInt32(row["buildType"]), 
                        Version = row["version"].ToString(), 
                        Link = row["link"].ToString() 
                    });
                }
            }
            catch (Exception)
            {
                return null;
            }
            return list;
        }

        /// <summary>
        /// Returns the stored emails as User objects; null on failure and an empty list when there
        /// are none.
        /// </summary>
        public List<User> GetAvailableUsers()
        {
            List<User> emails = null;
            const string query = @"SELECT email FROM PLUGIN_TORBERO_MANAGEDBACKUP_users;";
            try
            {
                DataSet set = this.objHost.GetDataSet(query);
                emails = new List<User>();
                foreach (DataRow row in set.Tables[0].Rows)
                {
                    emails.Add(new User()
                    {
                        Email = row["email"].ToString()
                    });
                }
            }
            catch (Exception)
            {
                return null;
            }
            return emails;
        }
        /// <summary>
        /// Return build info for pc, null if not set
        /// </summary>
        /// <param name="compID">Computer ID in LT</param>
        /// <returns>Build info for computer</returns>
        public buildTypes GetBuildForComputer(int compID) 
        {
            // Reads the build record for one computer by computer_id; the second id column is not
            // read.
            const string queryTypes = @"SELECT buildType, version, path, TimeInfoGot FROM PLUGIN_TORBERO_MANAGEDBACKUP_computers WHERE computer_id = {0};";
            try
            {
                DataSet set = this.objHost.GetDataSet(string.Format(queryTypes, compID));
                // Uses only the first row. No row, a NULL buildType or an unparsable TimeInfoGot
                // makes this throw, and the catch returns null. idInDatabase is left unset.
                return (new buildTypes() 
                { 
                    innerType = (buildTypes.buildTypeEnum) Convert.ToInt32(set.Tables[0].Rows[0]["buildType"]), 
                    Version = set.Tables[0].Rows[0]["version"].ToString(),
                    Path = set.Tables[0].Rows[0]["path"].ToString(),
                    TimeInfoGot = DateTime.Parse(set.Tables[0].Rows[0]["TimeInfoGot"].ToString())
                });
            }
            catch (Exception)
            {
                return null;
            }
        }
               
        /// <summary>
        /// Upserts each build by buildType, so there is at most one row per type as long as only
        /// this method writes the table.
        /// </summary>
        public bool SetAvailableBuilds(List<buildTypes> builds) 
        {
            const string queryTypes = @"SELECT id FROM PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds WHERE buildType = {0};";
            const string queryTypesInsert = @"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds (buildType, version, link) VALUES ({0}, '{1}', '{2}');";
            const string queryTypesUpdate = @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_availableBuilds SET version = '{0}', link = '{1}' WHERE id = {2};";
            
            try
            {
                foreach (buildTypes build in builds)
                {
                    // Looks up the row id for this build type; a parsed -9999 selects the insert
                    // branch.
                    int idInDB = int.Parse(this.objHost.GetSQL(string.Format(queryTypes, (int)build.innerType)));
                    if (idInDB == -9999)
                    {
                        // Inserts a new row; version and link are escaped, so a null value becomes
                        // ''.
                        this.objHost.SetSQL(string.Format(queryTypesInsert, (int)build.innerType,
                            EscapeSql(build.Version), EscapeSql(build.Link)));
                    }
                    else
                    {
                        // Updates version and link in place, keeping the row id and build type.
                        this.objHost.SetSQL(string.Format(queryTypesUpdate, EscapeSql(build.Version),
                            EscapeSql(build.Link), idInDB));
                    }
                        
                }
            }
            catch (Exception)
            {
                // Returns false at the first failure; builds already written in this call stay
                // written, since no transaction wraps the loop. A null list also ends here.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Replaces the whole users list: it empties the table, then inserts one row per user.
        /// </summary>
        public bool SetAvailableUsers(List<User> users)
        {
            const string queryDelete = @"TRUNCATE PLUGIN_TORBERO_MANAGEDBACKUP_users;";
            const string queryInsert = @"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_users (email)" + 
                @" VALUES ('{0}');";

            try
            {
                // TRUNCATE runs before any insert, so a failure partway leaves only the users
                // inserted so far.
                this.objHost.SetSQL(queryDelete);
                foreach (User user in users)
                {
                        // Each email is escaped and inserted on its own, and duplicates are stored
                        // as separate rows.
                        this.objHost.SetSQL(string.Format(queryInsert, EscapeSql(user.Email)));

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Set build info for pc
        /// </summary>
        /// <param name="compID">Computer ID in LT</param>
        /// /// <param name="build">Build Info for computer</param>
        /// <returns>Result of operation</returns>
        public bool SetBuildForComputer(int compID, buildTypes build) 
        {
            // Looks for an existing record for this computer to choose between insert and update.
            const string queryTypes = @"SELECT id FROM PLUGIN_TORBERO_MANAGEDBACKUP_computers WHERE computer_id = {0};";
            // On insert the second id column is set to 0, and TimeInfoGot comes from the column
            // default.
            const string queryTypesInsert = @"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_computers (computer_id, computer_cloudberry_id, buildType, version, path)" + 
                @" VALUES ({0}, 0, {1}, '{2}', '{3}');";
            const string queryTypesUpdate = @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_computers SET buildType = {0}, version = '{1}', path = '{2}'," +
                @" TimeInfoGot = NOW() WHERE computer_id = {3};";
            try
            {
                // A parsed -9999 means the computer has no record yet.
                int idInDB = int.Parse(this.objHost.GetSQL(string.Format(queryTypes, compID)));
                if (idInDB == -9999)
                {
                    // Path is escaped inline like EscapeSql, but a null Path throws here, and the
                    // catch then returns false.
                    this.objHost.SetSQL(string.Format(queryTypesInsert, compID, (int)build.innerType, 
                        EscapeSql(build.Version), build.Path.Replace("\\", "\\\\").Replace("'", "\\'")));
                }
                else
                {
                    // The update also sets TimeInfoGot to NOW(), so GetBuildForComputer reports
                    // when the build info was last written.
                    this.objHost.SetSQL(string.Format(queryTypesUpdate, (int)build.innerType,
                        EscapeSql(build.Version), build.Path.Replace("\\", "\\\\").Replace("'", "\\'"), compID));
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Remove build info for pc
        /// </summary>
        /// <param name="compID">Computer ID in LT</param>
        /// <returns>Result of operation</returns>
        public bool RemoveBuildForComputer(int compID) 
        {
            // Clears a computer's build info by writing a placeholder instead of deleting the row.
            const string queryTypes = @"SELECT id FROM PLUGIN_TORBERO_MANAGEDBACKUP_computers WHERE computer_id = {0};";
            const string queryTypesInsert = @"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_computers (computer_id, computer_cloudberry_id, buildType, version, path)" +
                @" VALUES ({0}, 0, {1}, '{2}', '{3}');";
            const string queryTypesUpdate = @"UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_computers SET buildType = {0}, version = '{1}', path = '{2}'";
            try
            {
                // As in SetBuildForComputer, -9999 means no existing row.
                int idInDB = int.Parse(this.objHost.GetSQL(string.Format(queryTypes, compID)));
                if (idInDB == -9999)
                {
                    // With no row, inserts a placeholder with buildType -1 and empty version and
                    // path. A computer that never had a record therefore gains one, and
                    // GetBuildForComputer then returns buildType -1 instead of null.
                    this.objHost.SetSQL(string.Format(queryTypesInsert, compID, -1, "", ""));
                }
                else
                {
                    // The WHERE clause is appended after formatting; TimeInfoGot is not refreshed
                    // here, unlike SetBuildForComputer.
                    this.objHost.SetSQL(string.Format(queryTypesUpdate, -1, "", "") + string.Format(" WHERE computer_id = {0};", compID));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #region AsyncResults
        #region FromDB
        /// <summary>
        /// Gets Status and Output for certain Command by its ID
        /// </summary>
        /// <param name="commandID">command  ID</param>
        /// <returns>CommandInfo</returns>
        public CommandInfo GetCommandStatusAndOutPut(int commandID)
        {
            CommandInfo result = null;
            try
            {
                // Reads the host commands table by CmdID.
                string getCommandStatusAndOutPutQuery = string.Format("Select Status, Output from commands where CmdID = {0}",
                    commandID);
                DataSet commandSet = this.objHost.GetDataSet(getCommandStatusAndOutPutQuery);
                // Status is parsed from text and cast to CommandStatus; a missing row or a
                // non-numeric status returns null.
                result = new CommandInfo()
                {
                    CommandID = commandID,
                    Status = (CommandStatus)int.Parse(commandSet.Tables[0].Rows[0]["Status"].ToString()),
                    Output = commandSet.Tables[0].Rows[0]["Output"].ToString()
                };
            }
            catch (Exception)
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Get plugin logs list, sort in asc mode by datetime
        /// </summary>
        /// <param name="compID">Pc id in LT</param>
        /// <param name="operation">Operation to get logs</param>
        /// <param name="operID">Operation id in DB</param>
        /// <returns></returns>
        public List<Log> GetLogsByOperID(int compID, StateOfPlugin operation, int operID)
        {
            // A log group is identified by ComputerID, OperType and OperID, matching how SetLog
            // assigns OperID. Sorting by HistoryDate keeps lines in insert order to the second.
            const string queryStr = @"SELECT HisID, OperCode, Log, HistoryDate FROM PLUGIN_TORBERO_MANAGEDBACKUP_logs " +
                @"WHERE (ComputerID = {0} AND OperType = {1} AND OperID = {2}) ORDER BY HistoryDate ASC;";
            List<Log> logs = new List<Log>();
            try
            {
                // The operation enum is written as its integer to match the OperType column.
                DataSet logsSet = this.objHost.GetDataSet(string.Format(queryStr, compID, (int)operation, operID));
                foreach (DataRow logRow in logsSet.Tables[0].Rows)
                {
                    // CompID, OperID and OperationType are copied from the arguments rather than
                    // read, since the query already filters on them.
                    Log newLog = new Log()
                    {
                        HisID = Convert.ToInt32(logRow["HisID"]),
                        CompID = compID,
                        OperID = operID,
                        OperationType = operation,
                        Message = logRow["Log"].ToString(),
                        HistoryDate = DateTime.Parse(logRow["HistoryDate"].ToString()),
                        OperCode = (LogCode)Convert.ToInt32(logRow["OperCode"])
                    };
                    logs.Add(newLog);
                }
            }
            catch (Exception)
            {
                // Null means the read failed; an operation with no lines gives an empty list.
                return null;
            }
            return logs;
        }

        /// <summary>
        /// Tests for an existing log line with the same message text and exact HistoryDate,
        /// regardless of computer or operation.
        /// </summary>
        public bool isLogSaved(Log log){
            try
            {
                // The date is written through ExtendedMethodsClass.ToMySqlString, so the match
                // depends on that format equalling the stored timestamp exactly.
                string idStr = this.objHost.GetSQL(string.Format(
                    "SELECT EXISTS(SELECT 1 FROM plugin_torbero_managedbackup_logs WHERE" +
                    "(Log = '{0}' AND HistoryDate = '{1}') LIMIT 1)", EscapeSql(log.Message), ExtendedMethodsClass.ToMySqlString(log.HistoryDate)));
                if (int.Parse(idStr) == 1)
                {
                    return true;
                }
                else 
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Errors propagate, unlike most readers here.
                throw (e);
            }
        }

        #endregion
        #region forDB
        /// <summary>
        /// Add log to logs table
        /// </summary>
        /// <param name="log">Log info</param>
        /// <returns></returns>
        public int SetLog(Log log)
        {
            try
            {
                // Reads the newest OperID for this computer and operation type; with no earlier
                // rows the result is expected to parse to -9999.
                int operID = int.Parse(this.objHost.GetSQL(string.Format(
                  "SELECT OperID FROM PLUGIN_TORBERO_MANAGEDBACKUP_logs WHERE (ComputerID = {0} AND OperType = {1}) ORDER BY OperID DESC LIMIT 1;",
                  log.CompID, (int)log.OperationType)));

                // A BeginOperation entry opens a new group numbered one past the latest. Example:
                // if the latest OperID is 4, the begin line gets 5, and later non-begin lines for
                // the same computer and type also get 5.
                if (log.OperCode == LogCode.BeginOperation)
                {
                    if (operID != -9999)
                    {
                        log.OperID = operID + 1;
                    }
                    else
                    {
                        // The first operation of this kind for the computer starts at 1.
                        log.OperID = 1; //start operID
                    }
                }
                else
                {
                    // Non-begin entries join the latest group; with no earlier group they take the
                    // value read above, -9999.
                    log.OperID = operID;
                }

                // HisID and HistoryDate are filled by the table defaults.
                string queryStr = @"INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_logs (OperID, ComputerID, OperType, OperCode, Log) VALUES" +
                   @"({0}, {1}, {2}, {3}, '{4}');";

                // The message is escaped inline like EscapeSql, but a null Message throws and
                // returns -1.
                this.objHost.SetSQL(string.Format(queryStr, log.OperID, log.CompID, (int)log.OperationType,
                    (int)log.OperCode, log.Message.Replace("\\","\\\\").Replace("'", "\\'")));
                // Returns the OperID used, which the caller can pass to GetLogsByOperID; the same
                // value is also written back into log.OperID.
                return log.OperID;

            }
            catch (Exception)
            {
                // -1 covers both read and insert failures; log.OperID may already have been
                // changed.
                return -1;
            }
        }
        #endregion
        #endregion
        #region Scripts
        #region FromDB
        /// <summary>
        /// True when the script has a schedule entry for this computer whose NextRun falls within
        /// five minutes of the database server's current time.
        /// </summary>
        public bool IsScriptScheduled(int compID, int scriptID)
        {
            //get current server time
            DateTime serverTime = DateTime.Parse(this.objHost.GetSQL(@"SELECT Now() as 'ServerTime';"));
            //build time range
            DateTime time = serverTime.AddMinutes(5);
            // Uses server time rather than local time, so the window matches NextRun values stored
            // by the server. Example: server time 12:00:00 gives a range from 11:55:00 to
            // 12:05:00.
            string maxLocalDateTime = time.ToString("yyyy-MM-dd HH:mm:ss");
            time = serverTime.AddMinutes(-5);
            string minLocalDateTime = time.ToString("yyyy-MM-dd HH:mm:ss");

            // BETWEEN includes both ends of the window.
            string getIDofScheduledScriptQuery = string.Format("SELECT scheduledID from scheduledscripts where" +
                "(ComputerID = {0} and ScriptID = {1} and (NextRun between '{2}' and '{3}'))", compID, scriptID,
                minLocalDateTime, maxLocalDateTime);
            List<string> scheduledID = new List<string>();
            try
            {
                // The ids are only counted; the list itself is not returned.
                DataSet id = this.objHost.GetDataSet(getIDofScheduledScriptQuery);
                foreach (DataRow row in id.Tables[0].Rows)
                {
                    scheduledID.Add(row["scheduledID"].ToString());
                }
            }
            catch (Exception)
            {
                // A query failure reads as not scheduled. Server time is parsed before the try, so
                // a failure there propagates instead.
                return false;
            }
            if (scheduledID.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns the script's variable/value pairs for one computer, or null when there are none.
        /// </summary>
        public Dictionary<string, string> GetScriptState(int compID, int scriptID)
        {
            Dictionary<string, string> scriptState = null;
            try
            {
                string scriptStateQuery = string.Format("SELECT Variable, Value FROM scriptstate WHERE (ComputerID = {0} AND ScriptID = {1})",
                    compID, scriptID);
                DataSet scriptStateSet = this.objHost.GetDataSet(scriptStateQuery);
                // No rows gives null rather than an empty dictionary, unlike
                // GetAllVariablesFromScript.
                if (scriptStateSet.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                scriptState = new Dictionary<string, string>();
                foreach (DataRow row in scriptStateSet.Tables[0].Rows)
                {
                    // Add throws on a repeated Variable name, and that failure ends up in the
                    // catch below.
                    scriptState.Add(row["Variable"].ToString(), row["Value"].ToString());
                }
            }
            catch (Exception e)
            {
                // Errors come back as a one-entry dictionary under the key "Exeception" (spelled
                // as here) holding the message, not as null; callers must check for that key.
                scriptState = new Dictionary<string, string>() { { "Exeception", e.Message } };
            }
            return scriptState;
        }

        /// <summary>
        /// Same query as GetScriptState, but it returns an empty dictionary for no rows and null on
        /// failure.
        /// </summary>
        public Dictionary<string, string> GetAllVariablesFromScript(int compID, int scriptID)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                string query = string.Format("SELECT Variable, Value FROM scriptstate WHERE (ComputerID = {0} AND ScriptID = {1});",
                    compID, scriptID);
                DataSet set = this.objHost.GetDataSet(query);
                foreach (DataRow row in set.Tables[0].Rows)
                {
                    // The indexer is used, so a repeated Variable keeps the last value read
                    // instead of throwing.
                    result[row["Variable"].ToString()] = row["Value"].ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Returns the database server's clock; parse or query errors propagate.
        /// </summary>
        public System.DateTime GetServerTime()
        {
            //get current server time
            return DateTime.Parse(this.objHost.GetSQL(@"SELECT Now() as 'ServerTime';"));
        }
        /// <summary>
        /// Maps each scriptstats Name for the computer to its Count as text; a repeated Name keeps
        /// the last value.
        /// </summary>
        public Dictionary<string, string> GetScriptStats(int compID)
        {
            Dictionary<string, string> statistics = new Dictionary<string, string>();
            try
            {
                string scriptStateQuery = string.Format("SELECT Name, Count FROM scriptstats WHERE ComputerID = {0};",
                    compID);
                DataSet scriptStateSet = this.objHost.GetDataSet(scriptStateQuery);
                foreach (DataRow row in scriptStateSet.Tables[0].Rows)
                {
                    statistics[row["Name"].ToString()] = row["Count"].ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
            return statistics;
        }
        /// <summary>
        /// Get start time of the script running on this machine
        /// </summary>
        /// <param name="compID">Computer ID on this ML</param>
        /// <param name="scriptID">Script ID on this ML</param>
        /// <returns>Start datetime</returns>
        public DateTime? GetStartTime(int compID, int scriptID)
        {
            DateTime? execTime = null;
            try
            {
                
                string getStartTimeQuery = string.Format(
                    "SELECT Start, Executed FROM runningscripts WHERE (ComputerID = {0} AND ScriptID = {1});",
                    compID, scriptID);
                DataSet getStartTimeSet = this.objHost.GetDataSet(getStartTimeQuery);
                // Only Start is used; the first row is taken when several instances are running.
                execTime = DateTime.Parse(getStartTimeSet.Tables[0].Rows[0]["Start"].ToString());
                
            }
            catch (Exception)
            {
                return null;
            }
            return execTime;
        }

        /// <summary>
        ///  Get thread IDs and running flags of the script running on this machine.
        /// </summary>
        /// <param name="compID">Computer id in LT</param>
        /// <param name="scriptID">Script id on this ML</param>
        /// <returns></returns>
        public Dictionary<string, string> GetIDofRunningScript(int compID, int scriptID)
        {
            Dictionary<string, string> threadID = new Dictionary<string, string>();
            try
            {
                //get thread IDs
                string getIDofRunningScriptQuery = string.Format("SELECT ThreadID, Running FROM runningscripts WHERE (ComputerID = {0} AND ScriptID = {1});",
                    compID, scriptID);
                DataSet getIDofRunningScriptSet = this.objHost.GetDataSet(getIDofRunningScriptQuery);
                foreach (DataRow row in getIDofRunningScriptSet.Tables[0].Rows)
                {
                    // ThreadID is used as the key, so a repeated id keeps the last Running value.
                    threadID[row["ThreadID"].ToString()] = row["Running"].ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
            return threadID;
        }
        /// <summary>
        /// Get IDs of the script scheduled on this machine
        /// </summary>
        /// <param name="compID"></param>
        /// <param name="scriptID"></param>
        /// <param name="nextrun"></param>
        /// <returns></returns>
        public List<int> GetIDofScheduledScript(int compID, int scriptID, int nextrun) 
        {
            List<int> scheduledID = new List<int>();
            try
            {
                //get scheduledID
                string getIDofScheduledScriptQuery = string.Format("SELECT scheduledID FROM scheduledscripts WHERE (ComputerID = {0} AND ScriptID = {1});",
                    compID, scriptID);
                DataSet schedID = this.objHost.GetDataSet(getIDofScheduledScriptQuery);
                foreach (DataRow row in schedID.Tables[0].Rows)
                {
                    // A non-numeric id makes int.Parse throw, and the whole call returns null.
                    scheduledID.Add(int.Parse(row["scheduledID"].ToString()));
                }
            }
            catch (Exception)
            {
                return null;
            }
            return scheduledID;
        }

        /// <summary>
        /// Get IDs of the script pending on this machine
        /// </summary>
        /// <param name="compID">Computer ID in lt</param>
        /// <param name="scriptID">Script ID in ML</param>
        /// <returns></returns>
        public List<int> GetIDofPendingScript(int compID, int scriptID)
        {
            List<int> pendingID = new List<int>();
            try
            {
                //get pendingID
                string getIDofPendingScriptQuery = string.Format("SELECT PendingScriptID FROM pendingscripts WHERE (ComputerID = {0} AND ScriptID = {1});",
                    compID, scriptID);
                DataSet pendingSet = this.objHost.GetDataSet(getIDofPendingScriptQuery);
                foreach (DataRow row in pendingSet.Tables[0].Rows)
                {
                    pendingID.Add(int.Parse(row["PendingScriptID"].ToString()));
                }
            }
            catch (Exception)
            {
                return null;
            }
            return pendingID;
        }

        /// <summary>
        /// Get status from runned script
        /// </summary>
        /// <param name="compID">Computer ID in lt</param>
        /// <param name="scriptID">Script ID in ml</param>
        /// <returns>Script status code</returns>
        public List<int> GetScriptsStatus(int compID, int scriptID)
        {
            List<int> statuses = new List<int>();
            try
            {
                //get script status
                string getScriptStatusQuery = string.Format("SELECT ScriptStatus FROM h_scripts WHERE (ComputerID = {0} AND ScriptID = {1});",
                    compID, scriptID);
                DataSet scriptStatus = this.objHost.GetDataSet(getScriptStatusQuery);
                foreach (DataRow row in scriptStatus.Tables[0].Rows)
                {
                    // Statuses are returned as raw integers, not mapped to an enum.
                    statuses.Add(int.Parse(row["ScriptStatus"].ToString()));
                }
            }
            catch (Exception)
            {
                return null;
            }
            return statuses;
        }
        /// <summary>
        /// get result from script, inner script result is string, you need to know an answer (code and message) of script, execute 
        /// </summary>
        /// <param name="compID"></param>
        /// <param name="scriptID"></param>
        /// <param name="startedTime"></param>
        /// <returns></returns>
        public List<ScriptResult> GetResultScript(int compID, int scriptID, string startedTime)
        {
            List<ScriptResult> results = null;
            try
            {
                // startedTime is escaped and compared as a literal against HistoryDate, so it must
                // be in a form the server can compare with that column.
                string getResultScriptStatusQuery = string.Format(
                    "SELECT HisID, ScriptStatus, Message, HistoryDate, StartedDate FROM h_scripts WHERE (ComputerID = {0} AND ScriptID = {1} AND (HistoryDate >= '{2}'))",
                    compID, scriptID, EscapeSql(startedTime));
                DataSet scriptResult = this.objHost.GetDataSet(getResultScriptStatusQuery);
                results = new List<ScriptResult>();
                foreach (DataRow row in scriptResult.Tables[0].Rows)
                {
                    // StartedDate is kept as the raw string, while HistoryDate is parsed, so an
                    // unparsable HistoryDate makes the whole call return null.
                    results.Add(new ScriptResult() { 
                        HisID = Convert.ToInt32(row["HisID"]),
                        Code = int.Parse(row["ScriptStatus"].ToString()),
                        Message = row["Message"].ToString(),
                        HistoryDate = DateTime.Parse(row["HistoryDate"].ToString()),
                        StartedDate = row["StartedDate"].ToString()
                    });
                }
            }
            catch (Exception)
            {
                return null;
            }

            return results;
        }

        /// <summary>
        /// Reads the step list of a script from scriptsteps; the filter is on ScriptID only, so the
        /// result is the same for every computer.
        /// </summary>
        public List<scriptstep> GetScriptStep(int compID, int scriptID)
        {
            List<scriptstep> scriptsteps = null;
            try
            {
                string scriptStateQuery = string.Format("SELECT StepID, FunctionID, Action FROM scriptsteps WHERE ScriptID = {0}",
                    scriptID);
                DataSet scriptStateSet = this.objHost.GetDataSet(scriptStateQuery);
                // No steps gives null.
                if (scriptStateSet.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                scriptsteps = new List<scriptstep>();
                foreach (DataRow row in scriptStateSet.Tables[0].Rows)
                {
                    scriptsteps.Add(new scriptstep() { Action = row["Action"].ToString(),
                     FunctionID = row["FunctionID"].ToString(),
                         StepID = row["StepID"].ToString()});
                }

            }
            catch (Exception e)
            {
                // Errors come back as a list with one step whose FunctionID is "-9999" and StepID
                // "Exception", carrying the message in Action, not as null.
                scriptsteps = new List<scriptstep>();
                scriptsteps.Add(new scriptstep() { Action = e.Message,
                     FunctionID = "-9999",
                         StepID = "Exception"});
            }
            return scriptsteps;
        }

        #endregion
        #region forDB
        /// <summary>
        /// Get script ID from DB for script who download and install. 
        /// </summary>
        /// <returns>Script ID to download and install(looking in DB)</returns>
        public int GetScriptIDDownloadAndInstall()
        {
            int ScriptID = 0;
            try
            {
                string query = string.Format("SELECT value FROM PLUGIN_TORBERO_MANAGEDBACKUP_config WHERE param = {0};", 1);
                // A missing row or non-numeric value makes int.Parse throw, and the catch returns
                // -9999; -9999 is also returned when that value was stored after a failed GUID
                // lookup.
                ScriptID = int.Parse(this.objHost.GetSQL(query));
            }
            catch (Exception)
            {
                return -9999;
            }
            return (ScriptID);
        }
        /// <summary>
        /// Set script ID in DB for script who download and install.
        /// </summary>
        /// <param name="ScriptID">Script ID to set in DB</param>
        public void SetScriptIDDownloadAndInstall(int ScriptID)
        {
            try
            {
                string query = string.Format("SELECT value FROM PLUGIN_TORBERO_MANAGEDBACKUP_config WHERE param = {0};", 1);
                // A parsed -9999 chooses insert; a non-numeric result throws and is rethrown.
                if (int.Parse(this.objHost.GetSQL(query)) == -9999)
                {//write
                    this.objHost.SetSQL(string.Format(
                        "INSERT INTO PLUGIN_TORBERO_MANAGEDBACKUP_config (param, value) VALUES ({0}, {1})", 1, ScriptID));
                }
                else 
                {//update
                    // Updates the value in place.
                    this.objHost.SetSQL(string.Format(
                        "UPDATE PLUGIN_TORBERO_MANAGEDBACKUP_config SET value = {0} WHERE param = {1};", ScriptID, 1));
                }
            }
            catch (Exception e)
            {
                // Errors propagate, so a failure here also fails CreateConfigTable and
                // CreateTablesInDB.
                throw (e);
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
