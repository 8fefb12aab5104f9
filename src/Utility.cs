using CysaVex.Models;
using System;
using System.Collections.Generic;


namespace CysaVex
{
    static class Utility
    {
        public static buildTypes ParseBuildFromParams(string stateParams)
        {
            string[] mas = stateParams.Split(' ');
            string buidEdtionStr = mas[0].Replace("buildEdition=", "");
            string version = mas[1].Replace("version=", "");
            return new buildTypes(Int32.Parse(buidEdtionStr) ) { Version = version };
        }

        public static int ParseOperIDFromParams(string stateParams)
        {
            string[] mas = stateParams.Split(' ');
            return Int32.Parse(mas[4].Replace("operID=", ""));
        }

        public static string ParseStartedTimeFromParams(string stateParams)
        {
            string[] mas = stateParams.Split(' ');
            return mas[2].Replace("startedTime=", "") + " " + mas[3];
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
                string[] mas = stateParams.Split(',');
                foreach (var el in mas)
                {
                    var mas1 = el.Split(' ');
                    result.Add(Int32.Parse(mas1[0].Replace("commID", "")), mas1[1].Replace("path", ""));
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
