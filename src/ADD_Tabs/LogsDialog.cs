/*
 * Modal dialog that lists log entries in a grid. The constructor builds the controls, fills the
 * grid from the given logs, and makes Ok the Enter-key button, which closes the dialog with
 * DialogResult.OK.
 */
using CysaVex.Models;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CysaVex.ADD_Tabs
{
    public partial class LogsDialog : Form
    {
        public LogsDialog(List<Log> logs)
        {
            InitializeComponent();
            initGridView(logs);
            AcceptButton = btnOk;
        }

        private void initGridView(List<Log> logs)
        {
            // The first entry seeds an anonymous-typed array so that a typed list exists to add
            // the rest to, which means an empty logs list throws here. Num is 1-based, so entry i
            // gets i + 1.
            var list = new[]
            {
                new { Num=1, Message = logs[0].Message, Log_type = logs[0].OperCode.ToString(), Date = logs[0].HistoryDate.ToMySqlString() },
            }.ToList();
            for (int i = 1; i < logs.Count; i++)
            {
                list.Add(new { Num = i + 1, Message = logs[i].Message, Log_type = logs[i].OperCode.ToString(), Date = logs[i].HistoryDate.ToMySqlString() });
            }
            gridLogs.DataSource = list.ToDataTable();
            gridLogs.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            gridLogs.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            gridLogs.AllowUserToAddRows = false;
            gridLogs.Columns[0].Width = 20;
            gridLogs.Columns[0].HeaderText = "#";
            gridLogs.Columns[1].Width = 300;
            gridLogs.Columns[1].HeaderText = "Message";
            gridLogs.Columns[2].Width = 80;
            gridLogs.Columns[2].HeaderText = "Log type";
            gridLogs.Columns[3].Width = 120;
            gridLogs.Columns[3].HeaderText = "Time";

        }
    }
}
