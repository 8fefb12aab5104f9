/*
 * Parsers for the space-separated parameter strings stored with plug-in state, of the form
 * "buildEdition=E version=V startedTime=D T operID=N numSavedLogsFromDB=N", where the time value
 * holds one space. Each parser reads a fixed position, so field order matters. Some parsers throw
 * on bad input, while others fall back to 0, -1 or null.
 */
using CysaVex.Models;
using System;
using System.Collections.Generic;


namespace CysaVex
{
    static class Utility
    {
        public static buildTypes ParseBuildFromParams(string stateParams)
        {
            string[] parts = stateParams.Split(' ');
            string buildEditionStr = parts[0].Replace("buildEdition=", "");
            string version = parts[1].Replace("version=", "");
            // The edition is parsed as an integer and passed to buildTypes; missing parts or a
            // non-numeric edition throw.
            return new buildTypes(Int32.Parse(buildEditionStr) ) { Version = version };
        }

        public static int ParseOperIDFromParams(string stateParams)
        {
            string[] parts = stateParams.Split(' ');
            return Int32.Parse(parts[4].Replace("operID=", ""));
        }

        public static string ParseStartedTimeFromParams(string stateParams)
        {
            string[] parts = stateParams.Split(' ');
            // The time value spans parts 2 and 3, so they are rejoined with the space that the
            // split removed.
            return parts[2].Replace("startedTime=", "") + " " + parts[3];
        }

        public static int ParseNumSavedLogsFromStateParams(string stateParams)
        {
            int result = 0;
            try
            {
                result = Int32.Parse(stateParams.Split(' ')[5].Replace("numSavedLogsFromDB=", ""));
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        public static int ParseCommandIdFromStateParams(string stateParams)
        {
            int result = -1;
            try
            {
                // Expects the whole string to be one field, so "commID=17" gives 17; anything else
                // gives -1.
                result = Int32.Parse(stateParams.Replace("commID=", ""));
            }
            catch
            {
                result = -1;
            }

            return result;
        }

        public static Dictionary<int, string> ParseCommandIDsAndPath(string stateParams)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            try
            {
                string[] pairs = stateParams.Split(',');
                foreach (var pair in pairs)
                {
                    var parts = pair.Split(' ');
                    // Pairs look like "commID5 pathC:\a" and are comma separated, with no equals
                    // signs; a duplicate id makes Add throw, and the whole result becomes null.
                    result.Add(Int32.Parse(parts[0].Replace("commID", "")), parts[1].Replace("path", ""));
                }
            }
            catch
            {
                result = null;
            }
            return result;
        }
    }
}
