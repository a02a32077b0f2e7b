/*
 * Holds one backup device read from server metadata and, on a full load, its media set header and
 * the backup sets stored on it. BackupDeviceCollection runs the queries and hands Init the device
 * row plus two result tables. Init copies the row, maps the numeric device type to a text label,
 * takes the media details from the first media row and builds one BackupSet per backup row.
 * Conversion failures of the kinds caught inside the type, media and backup-set steps are absorbed
 * there, leaving defaults or a shorter list. Scripting overrides write nothing and report success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using System.Globalization;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// BackupDevice 
    /// </summary>
    public class BackupDevice : SqlObject
    {
        #region nested backupset class
        /// <summary>
        /// Backup set
        /// </summary>
        public class BackupSet
        {
            /// <summary>
            /// Plain holder for one backup set. BackupDevice.Init copies every value in and
            /// substitutes empty strings, zero or DateTime.MinValue where the source column holds a
            /// database null.
            /// </summary>
            private string recoveryModel;
            private int position = 0;
            private DateTime date;
            private int size = 0;
            private string user;
            private string name;
            private string server;
            private string database;
            private string type;
            private DateTime expiration;

            /// <summary>
            /// The constructor is internal, so only code in this assembly creates backup sets.
            /// Callers outside it receive them through BackupDevice.BackupSets.
            /// </summary>
            internal BackupSet()
            { }

            /// <summary>
            /// Recovery model
            /// </summary>
            public string RecoveryModel
            {
                get { return this.recoveryModel; }
                set { this.recoveryModel = value; }
            }
            /// <summary>
            /// Backup name
            /// </summary>
            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }
            /// <summary>
            /// Backup type
            /// </summary>
            public string Type
            {
                // Text label chosen by Init from the numeric backup type. It is "Unknown" when the
                // code is not one Init maps.
                get { return this.type; }
                set { this.type = value; }
            }
            /// <summary>
            /// Backup position
            /// </summary>
            public int Position
            {
                // Zero when the source Position value is null.
                get { return this.position; }
                set { this.position = value; }
            }
            /// <summary>
            /// Backup date
            /// </summary>
            public DateTime Date
            {
                // Taken from the backup finish date, or DateTime.MinValue when that is null.
                get { return this.date; }
                set { this.date = value; }
            }
            /// <summary>
            /// Expiration date
            /// </summary>
            public DateTime Expiration
            {
                get { return this.expiration; }
                set { this.expiration = value; }
            }
            /// <summary>
            /// Backup user
            /// </summary>
            public string User
            {
                get { return this.user; }
                set { this.user = value; }
            }
            /// <summary>
            /// Database name
            /// </summary>
            public string Database
            {
                get { return this.database; }
                set { this.database = value; }
            }
            /// <summary>
            /// Server name
            /// </summary>
            public string Server
            {
                get { return this.server; }
                set { this.server = value; }
            }
            /// <summary>
            /// Backup size
            /// </summary>
            public int Size
            {
                // Capped by Init at int.MaxValue, so a larger backup reports 2,147,483,647.
                get { return this.size; }
                set { this.size = value; }
            }
        }
        #endregion

        #region fields
        /// <summary>
        /// Read from the phyname column on a full load.
        /// </summary>
        string file;
        /// <summary>
        /// Text label derived from the device's control type code. It is empty when the code is not
        /// one Init maps.
        /// </summary>
        string backupType;
        string mediaSetName;
        string mediaSetDescription;
        /// <summary>
        /// The media fields keep these defaults until a full Init resets them and then reads a
        /// non-empty media table.
        /// </summary>
        int mediaFamilyCount = 0;
        int mediaSequence = 0;
        int familySequence = 0;
        DateTime mediaCreateDate;
        /// <summary>
        /// Created once with the device. A full load clears it rather than replacing it, so the
        /// list handed out by BackupSets stays the same instance.
        /// </summary>
        List<BackupSet> backupSets = new List<BackupSet>();
        #endregion

        #region constructor
        /// <summary>
        /// ctor
        /// </summary>
        public BackupDevice()
            : base()
        {
            // The class tag is set first, so it is already in place when InitOrder is called;
            // ObjectClass returns the same value.
            objectClass = SqlObjClass.BackupDevice;
            InitOrder();
            return;
        }
        #endregion

        #region public properties
        /// <summary>
        /// the name of the sql object class
        /// </summary>
        override public string ObjectClassName
        {
            get
            {
                return "BackupDevice";
            }
        }

        /// <summary>
        /// the object type
        /// </summary>
        override public SqlObjClass ObjectClass
        {
            get
            {
                return SqlObjClass.BackupDevice;
            }
        }

        /// <summary>
        /// if this object has to check the existance before create it
        /// </summary>
        override public string ExistsStatement
        {
            get
            {
                // An empty string: no existence check is supplied for backup devices.
                return string.Empty;
            }
        }

        /// <summary>
        /// script create object sql
        /// </summary>
        /// <param name="script">the output script</param>
        /// <returns>true if succeeds</returns>
        override public bool ScriptCreate(StreamWriter script)
        {
            // Writes nothing to script and reports success, so a backup device adds no create
            // statement.
            return true;
        }

        /// <summary>
        /// script drop object sql
        /// </summary>
        /// <param name="script">the output script</param>
        /// <returns>true if succeeds</returns>
        override public bool ScriptDrop(StreamWriter script)
        {
            // Writes nothing to script and reports success, so a backup device adds no drop
            // statement.
            return true;
        }

        /// <summary>
        /// Physical file name
        /// </summary>
        public string File
        {
            get
            {
                return this.file;
            }
        }
        /// <summary>
        /// Backup type
        /// </summary>
        public string BackupType
        {
            get
            {
                return this.backupType;
            }
        }
        /// <summary>
        /// Media set name
        /// </summary>
        public string MediaSetName
        {
            get
            {
                return this.mediaSetName;
            }
        }
        /// <summary>
        /// Media set description
        /// </summary>
        public string MediaSetDescription
        {
            get
            {
                return this.mediaSetDescription;
            }
        }
        /// <summary>
        /// Media sequence
        /// </summary>
        public int MediaSequence
        {
            get
            {
                return this.mediaSequence;
            }
        }
        /// <summary>
        /// Family sequence
        /// </summary>
        public int FamilySequence
        {
            get
            {
                return this.familySequence;
            }
        }
        /// <summary>
        /// Media creation
        /// </summary>
        public DateTime MediaCreateDate
        {
            get
            {
                return this.mediaCreateDate;
            }
        }
        /// <summary>
        /// Family count
        /// </summary>
        public int MediaFamilyCount
        {
            get
            {
                return this.mediaFamilyCount;
            }
        }
        /// <summary>
        /// Backup sets
        /// </summary>
        public List<BackupSet> BackupSets
        {
            get
            {
                // Returns the internal list itself. Changes a caller makes show up in this device,
                // and the next full Init clears them.
                return this.backupSets;
            }
        }

        #endregion

        #region overrided methods
        /// <summary>
        /// rebuild the object key
        /// </summary>
        public override void RebuildKey()
        {
            // Keyed by class and name, for example "BackupDevice.Nightly". Devices are unique by
            // name here, not by id.
            this.objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.ObjectClass, this.Name);
            return;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// sets the objects' members from a table data row
        /// </summary>
        /// <param name="row">the table data row</param>
        /// <param name="fullReload">if full load (with metadata) or not</param>
        internal bool Init(DataRow row, DataTable mediaSetTable, DataTable backupSetTable, bool fullReload)
        {
            Exception ex = null;
            try
            {
                // Name is read in both modes. A row without a Name column throws
                // ArgumentException, which the outer catch turns into a false result.
                this.Name = row["Name"].ToString();

                // A list-only load skips everything below, so both tables are ignored and the
                // other fields keep their earlier values.
                if (fullReload)
                {
                    this.file = row["phyname"].ToString();
                    string bType = string.Empty;
                    // 2 is the fallback when the cntrltype value throws one of the three
                    // exceptions caught below, so such a device is labelled "Disk Backup File".
                    int iBtype = 2;//default disk
                    try
                    {
                        iBtype = Convert.ToInt32(row["cntrltype"]);
                    }
                    catch (ArgumentException)
                    { }
                    catch (FormatException)
                    { }
                    catch (OverflowException)
                    { }

                    // Codes 3 and 4 share one label. Code 1, and any code above 6, leaves bType
                    // empty.
                    switch (iBtype)
                    {
                        case 0: bType = "Non-CD-ROM Database File"; break;
                        case 2: bType = "Disk Backup File"; break;
                        case 3:
                        case 4: bType = "Diskette Backup File"; break;
                        case 5: bType = "Tape Backup File"; break;
                        case 6: bType = "Named-Pipe File"; break;
                        default: break;
                    }

                    this.backupType = bType;

                    // The media fields are reset before the media table is read. A null or empty
                    // table, or a failed read, then leaves zeros, empty strings and
                    // DateTime.MinValue instead of values from an earlier load.
                    this.familySequence = 0;
                    this.mediaCreateDate = DateTime.MinValue;
                    this.mediaFamilyCount = 0;
                    this.mediaSequence = 0;
                    this.mediaSetDescription = string.Empty;
                    this.mediaSetName = string.Empty;

                    try
                    {
                        // Only the first media row is used; any further rows are ignored.
                        if (mediaSetTable != null && mediaSetTable.Rows.Count > 0)
                        {
                            // These are unboxing casts, so the column must hold a 32-bit int. If a
                            // cast throws, fields assigned before it keep their new values and the
                            // rest keep the reset defaults.
                            this.familySequence = (int)mediaSetTable.Rows[0]["FamilySequenceNumber"];
                            this.mediaCreateDate = Convert.ToDateTime(mediaSetTable.Rows[0]["MediaDate"]);
                            this.mediaFamilyCount = (int)mediaSetTable.Rows[0]["FamilyCount"];
                            this.mediaSequence = (int)mediaSetTable.Rows[0]["MediaSequenceNumber"];
                            // A null description or name becomes an empty string instead of
                            // DBNull's text form.
                            this.mediaSetDescription = Convert.IsDBNull(mediaSetTable.Rows[0]["MediaDescription"]) ? string.Empty : mediaSetTable.Rows[0]["MediaDescription"].ToString();
                            this.mediaSetName = Convert.IsDBNull(mediaSetTable.Rows[0]["MediaName"]) ? string.Empty : mediaSetTable.Rows[0]["MediaName"].ToString();
                        }
                    }
                    catch (InvalidCastException)
                    { }
                    catch (NullReferenceException)
                    { }
                    catch (ArgumentException)
                    { }
                    
                    try
                    {
                        // Cleared first so that a repeated full Init does not append to the sets
                        // from an earlier load. A null backupSetTable throws
                        // NullReferenceException at the loop, which is caught below, so the list
                        // stays empty.
                        this.backupSets.Clear();
                        // If a row throws one of the exceptions caught after the loop, the loop
                        // stops there: sets added before that row stay in the list and later rows
                        // are skipped.
                        for (int i = 0; i < backupSetTable.Rows.Count; i++)
                        {
                            BackupSet bset = new BackupSet();
                            bset.Name = Convert.IsDBNull(backupSetTable.Rows[i]["BackupName"]) ? string.Empty : Convert.ToString(backupSetTable.Rows[i]["BackupName"]);
                            bset.Date = Convert.IsDBNull(backupSetTable.Rows[i]["BackupFinishDate"]) ? DateTime.MinValue : Convert.ToDateTime(backupSetTable.Rows[i]["BackupFinishDate"]);
                            bset.Expiration = Convert.IsDBNull(backupSetTable.Rows[i]["ExpirationDate"]) ? DateTime.MinValue : Convert.ToDateTime(backupSetTable.Rows[i]["ExpirationDate"]);
                            bset.Position = Convert.IsDBNull(backupSetTable.Rows[i]["Position"]) ? 0 : Convert.ToInt32(backupSetTable.Rows[i]["Position"]);
                            bset.RecoveryModel = Convert.IsDBNull(backupSetTable.Rows[i]["RecoveryModel"]) ? string.Empty : Convert.ToString(backupSetTable.Rows[i]["RecoveryModel"]);
                            bset.Server = Convert.IsDBNull(backupSetTable.Rows[i]["ServerName"]) ? string.Empty : Convert.ToString(backupSetTable.Rows[i]["ServerName"]);
                            bset.Database = Convert.IsDBNull(backupSetTable.Rows[i]["DatabaseName"]) ? string.Empty : Convert.ToString(backupSetTable.Rows[i]["DatabaseName"]);
                            // BackupSize is read as a 64-bit value and capped before the int cast,
                            // so 3,000,000,000 becomes 2,147,483,647.
                            bset.Size = Convert.IsDBNull(backupSetTable.Rows[i]["BackupSize"]) ? 0 : (int)Math.Min(Convert.ToInt64(backupSetTable.Rows[i]["BackupSize"]), int.MaxValue);
                            bset.User = Convert.IsDBNull(backupSetTable.Rows[i]["UserName"]) ? string.Empty : Convert.ToString(backupSetTable.Rows[i]["UserName"]);
                            // This default stays for any code the switch does not map, such as 3.
                            bset.Type = "Unknown";
                            try
                            {
                                // A null BackupType is treated as code 1, so it is labelled
                                // "Database".
                                switch (Convert.IsDBNull(backupSetTable.Rows[i]["BackupType"]) ? 1 : Convert.ToInt32(backupSetTable.Rows[i]["BackupType"]))
                                {
                                    case 1:
                                        bset.Type = "Database"; break;
                                    case 2:
                                        bset.Type = "Transaction Log"; break;
                                    case 4:
                                        bset.Type = "File";
                                        break;
                                    case 5:
                                        bset.Type = "Full Differential"; break;
                                    case 6:
                                        bset.Type = "File Differential"; break;
                                    case 7:
                                        bset.Type = "Partial"; break;
                                    case 8:
                                        bset.Type = "Partial Differential"; break;
                                    default: break;
                                }
                            }
                            catch(InvalidCastException)
                            { }
                            catch(NullReferenceException)
                            {}
                            catch(ArgumentException)
                            { }
                            // The set is added even when the type lookup threw one of the three
                            // exceptions caught just above; it then keeps "Unknown".
                            this.backupSets.Add(bset);
                        }
                    }
                    catch(NullReferenceException)
                    { }
                    catch(InvalidCastException)
                    { }
                    catch(FormatException)
                    { }
                    catch(ArgumentException)
                    { }
                }
                // This runs only when nothing escaped the outer try, so Key reflects the name just
                // read.
                this.RebuildKey();
            }
            catch(NullReferenceException exp)
            {
                ex = exp;
            }
            catch (ArgumentException exp)
            {
                ex = exp;
            }

            // False only when a NullReferenceException or ArgumentException reached the outer
            // catch. The inner catches never set ex.
            return (ex == null);
        }
        #endregion
    }
}
