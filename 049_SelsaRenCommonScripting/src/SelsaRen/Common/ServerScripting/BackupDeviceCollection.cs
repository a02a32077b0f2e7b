/*
 * Loads backup devices from the server into the collection. One query returns the devices. On a
 * full load, each device's name is checked against the optional name list and then used to fetch
 * its media set header and its backup sets. The device row and both tables go to
 * BackupDevice.Init. A per-device query that fails is replaced by an empty table, so the device is
 * still added with default media values or with no backup sets.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// BackupDevice collection
    /// </summary>
    public class BackupDeviceCollection : SqlObjectsCollection
    {
        #region constructor
        /// <summary>
        /// ctor
        /// </summary>
        public BackupDeviceCollection()
            : base("BackupDevices")
        {
        }
        #endregion

        #region internal methods
        /// <summary>
        /// fills the collection
        /// </summary>
        /// <param name="connection">the server</param>
        /// <param name="fullReload">full load (with metadata) or not</param>
        /// <param name="list">the list of backup device names to be fetch</param>
        /// <returns>true if it succeds</returns>
        internal bool Fill(SqlConnection connection, bool fullReload, StringCollection list, Scripting.IScriptFormatProvider formatProvider)
        {
            SqlCommand cmd = connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            if (fullReload)
            {
                // No name filter goes into this query; the list is applied row by row below, after
                // all devices have been fetched.
                cmd.CommandText = QueryConstants.ReloadMetadataBackupDevice;
            }
            else
            {
                cmd.CommandText = QueryConstants.ReloadListBackupDevice;
            }
            DataTable table = new DataTable();
            SqlDataAdapter adp = new SqlDataAdapter(cmd);
            adp.Fill(table);
            adp.Dispose();
            cmd.Dispose();

            foreach (DataRow row in table.Rows)
            {
                ServerScripting.BackupDevice bdevice = new BackupDevice();
                string s = row["Name"].ToString();
                DataTable tbl = new DataTable();
                DataTable tblb = new DataTable();
                if (fullReload)
                {
                    // A null list keeps every device. Matching ignores case, so "DISK1" in the
                    // list selects a device named "disk1". In list-only mode the list is not
                    // consulted at all.
                    if (list != null)
                    {
                        bool contains = false;
                        foreach (string n in list)
                        {
                            if (string.Compare(n, s, true) == 0)
                            {
                                contains = true;
                                break;
                            }
                        }
                        if (!contains)
                        {
                            continue;
                        }
                    }
                    try
                    {
                        SqlCommand cmdMediaSet = connection.CreateCommand();
                        cmdMediaSet.CommandType = CommandType.Text;
                        // The device name is placed into the query template's {0} slot.
                        cmdMediaSet.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadBackupDeviceMediaSet, s);

                        SqlDataAdapter adp1 = new SqlDataAdapter(cmdMediaSet);
                        adp1.Fill(tblb);
                        adp1.Dispose();
                        cmdMediaSet.Dispose();
                    }
                    catch(InvalidOperationException)
                    { 
                        // A fresh table replaces the old one, so any rows filled before the
                        // failure are dropped and Init sees no media row.
                        tblb = new DataTable();
                    }
                    catch(System.Data.SqlClient.SqlException)
                    { 
                        tblb = new DataTable();
                    }

                    try
                    {
                        SqlCommand cmdBackupSet = connection.CreateCommand();
                        cmdBackupSet.CommandType = CommandType.Text;
                        cmdBackupSet.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadBackupDeviceBackupSet, s);

                        SqlDataAdapter adp2 = new SqlDataAdapter(cmdBackupSet);
                        adp2.Fill(tbl);
                        adp2.Dispose();
                        cmdBackupSet.Dispose();
                    }
                    catch(InvalidOperationException)
                    { 
                        // A fresh table replaces the old one, so Init builds no backup sets for
                        // this device.
                        tbl = new DataTable();
                    }
                    catch(System.Data.SqlClient.SqlException)
                    { 
                        tbl = new DataTable();
                    }
                }

                // tblb holds the media set rows and tbl the backup set rows, matching Init's
                // parameter order. In list-only mode both tables are empty and Init does not read
                // them.
                bdevice.Init(row, tblb, tbl, fullReload);
                bdevice.Formater = formatProvider;
                // Key is "BackupDevice.<name>", set by Init.
                this.Add(bdevice.Key, bdevice);
            }

            return true;
        }
        #endregion
    }
}
