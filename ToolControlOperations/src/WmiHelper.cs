/*
 * Builds WQL strings for Win32_ classes and runs them through System.Management: locally to read
 * one property as text, or remotely against a machine's root\CIMV2 namespace to return every
 * matching object.
 */
using System.Collections.Generic;
using System.Management;

namespace ToolControlOperations
{
/// <summary>
/// wrapper for wmi queries
/// </summary>
public static class WmiHelper
    {
        public static string RunQuery(string tableName, string propertyName, string filter = null, string selects = "*", bool logProblems = true)
        {
            // The filter is appended raw, so tableName "Process" with filter "where Name='x'"
            // gives "Select * from Win32_Process where Name='x'".
            using var mgtQuery = new ManagementObjectSearcher("Select " + selects + " from Win32_" + tableName + " " + filter);
            using var results = mgtQuery.Get();
            foreach (ManagementObject tableObj in results)
            {
                try
                {
                    // A null property value throws here too, so the loop moves on and returns the
                    // first row that reads cleanly.
                    return tableObj[propertyName].ToString();
                }
                catch (System.Exception ex)
                {
                    if (logProblems)
                        Common.Log.Write(ex);
                }
            }
            // Reached when no rows match or every row threw.
            return null;
        }

        public static List<ManagementObject> RunRemoteQuery(string remoteMachineName, string tableName, string filter = null, string selects = "*")
        {
            ManagementScope ms = new ManagementScope("\\\\" + remoteMachineName + "\\root\\CIMV2");
            // Connection failures throw to the caller before any query is built.
            ms.Connect();
            ObjectQuery query = new ObjectQuery("SELECT " + selects+ " FROM Win32_" + tableName + " " + filter);
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher(ms, query);
            List<ManagementObject> returner = new List<ManagementObject>();
            using ManagementObjectCollection results = searcher.Get();
            foreach (ManagementObject queryObj in results)
            {
                returner.Add(queryObj);
            }
            return returner;
        }
    }
}
