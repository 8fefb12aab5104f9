// Stand-in for the host program ("Control Center"): its IControlCenter over a MariaDB database.
using System;
using System.Data;
using System.IO;
using LabTech.Interfaces;
using LabTech.Scripting;
using MySqlConnector;

namespace ControlCenter
{
    public class ControlCenter : IControlCenter
    {
        private readonly string connectionString;

        public ControlCenter(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>Creates the host's own tables that are missing (host-tables.sql beside the program).</summary>
        public void CreateHostTables()
        {
            SetSQL(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host-tables.sql")));
        }

        /// <summary>Adds the computer's row when it has none.</summary>
        public void AddComputer(int computerId)
        {
            Execute("INSERT IGNORE INTO computers (ComputerID, Name) VALUES (@id, @name)", "@id", computerId, "@name", "Computer " + computerId);
        }

        public string GetSQL(string query)
        {
            using (var connection = Open())
            using (var command = new MySqlCommand(query, connection))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read()) return "-9999";
                return Convert.ToString(reader.GetValue(0));
            }
        }

        public void SetSQL(string query)
        {
            Execute(query);
        }

        public DataSet GetDataSet(string query)
        {
            var set = new DataSet();
            using (var connection = Open())
            using (var adapter = new MySqlDataAdapter(query, connection))
            {
                adapter.Fill(set);
            }
            return set;
        }

        public int SendCommand(int computerId, int command, string parameters)
        {
            return (int)Execute("INSERT INTO commands (ComputerID, Command, Parameters, Status) VALUES (@id, @command, @parameters, 0)",
                "@id", computerId, "@command", command, "@parameters", parameters);
        }

        public void QueueScript(int computerId, scriptResultReturn resultReturn, int scriptId, string parameters, DateTime nextRun, bool option)
        {
            Execute("INSERT INTO scheduledscripts (ComputerID, ScriptID, NextRun, Parameters) VALUES (@id, @script, @nextRun, @parameters)",
                "@id", computerId, "@script", scriptId, "@nextRun", nextRun, "@parameters", parameters);
        }

        public void LogMessage(string message)
        {
            Console.WriteLine("[Control Center] " + message);
        }

        /// <summary>Runs a statement with its values as name, value pairs and returns the id it inserted.</summary>
        public long Execute(string sql, params object[] nameValuePairs)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, nameValuePairs))
            {
                command.ExecuteNonQuery();
                return command.LastInsertedId;
            }
        }

        /// <summary>Runs a query with its values as name, value pairs and returns its first value.</summary>
        public object Scalar(string sql, params object[] nameValuePairs)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, nameValuePairs))
            {
                return command.ExecuteScalar();
            }
        }

        private static MySqlCommand Command(MySqlConnection connection, string sql, object[] nameValuePairs)
        {
            var command = new MySqlCommand(sql, connection);
            for (int i = 0; i < nameValuePairs.Length; i += 2)
                command.Parameters.AddWithValue((string)nameValuePairs[i], nameValuePairs[i + 1]);
            return command;
        }

        private MySqlConnection Open()
        {
            var connection = new MySqlConnection(connectionString);
            connection.Open();
            return connection;
        }
    }
}
