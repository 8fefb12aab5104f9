/*
 * Describes one computer's plugin progress as stored in the repository: its database id, computer
 * id, state, step, status, error and extra state parameters. Both the constructor and SetFields
 * turn null texts into empty strings. Equality compares only the reported progress, so two records
 * count as equal when their state, step, status and error match, whatever their ids or parameters.
 */
using System;

namespace CysaVex.Models
{
    public class PluginState
    {
        public PluginState() {}
        public PluginState(int computerID, StateOfPlugin state, int step, string status = null, string error = null, string stateParams = null)
        {
            this.computerID = computerID;
            this.state = state;
            this.step = step;
            this.status = status == null ? "" : status;
            this.error = error == null ? "" : error;
            this.stateParams = stateParams == null ? "" : stateParams;
        }
        public int idDB { get; set; }
        public int computerID { get; set; }
        public StateOfPlugin state { get; set; }
        public int step { get; set; }
        public string status { get; set; } = "";
        public string error { get; set; } = "";
        public string stateParams { get; set; } = "";

        /// <summary>
        /// Casting to object keeps this operator from calling itself. Two nulls are equal, and a
        /// null against a non-null is not.
        /// </summary>
        public static bool operator ==(PluginState state1, PluginState state2)
        {
            if ((object) state1 == null) return (object) state2 == null;
            return state1.Equals((object) state2);
        }

        public static bool operator !=(PluginState state1, PluginState state2)
        {
            return !(state1 == state2);
        }

        /// <summary>
        /// Example: records for computers 3 and 7, both at ProcessInstalled, step 2, with equal
        /// texts, compare equal, since idDB, computerID and stateParams are not checked.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is PluginState other)) return false;
            return other.error == error && other.state == state &&
                   other.step == step && other.status == status;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return "idDB: " + this.idDB + "\r\ncomputerID: " + this.computerID + "\r\nstate: " + this.state
                   + "\r\nstep: " + this.step + "\r\nstatus: " + this.status.IfNullThenNullStr() + "\r\nerror: " +
                   this.error.IfNullThenNullStr() + "\r\nstateParams: " + this.stateParams.IfNullThenNullStr() + "\r\n";
        }

        /// <summary>
        /// Overwrites the progress fields in place and leaves idDB and computerID as they were, so
        /// the object still refers to the same computer and database id.
        /// </summary>
        public void SetFields(StateOfPlugin state, int step, string status = null, string error = null, string stateParams = null)
        {
            this.state = state;
            this.step = step;
            this.status = status == null ? "" : status;
            this.error = error == null ? "" : error;
            this.stateParams = stateParams == null ? "" : stateParams;
        }
    }
}
