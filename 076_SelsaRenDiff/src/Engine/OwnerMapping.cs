namespace SelsaRen.Diff.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using SelsaRen.Diff.Engine.Helper;
    using XmlHelper = Helper.XmlHelper;

    /// <summary>
    /// Owner mapping table with maps a schema/ownership from
    /// schema/owner of the source connection to
    /// a schema/owner of the target connection. Schemas/Owners could be
    /// mapped also in the "reverse" direction
    /// </summary>
    public class OwnerMapping
    {
        /// <summary>
        /// Is the pairs checked flag
        /// </summary>
        public const string Checked = "Checked";

        /// <summary>
        /// Is the columns field name definition that holds the
        /// master's field name of a pair in the owner
        /// mapping table
        /// </summary>
        public const string OwnerMaster = "OwnerMaster";

        /// <summary>
        /// Is the columns field name definition that holds the
        /// target's field name of a pair in the owner
        /// mapping table
        /// </summary>
        public const string OwnerTarget = "OwnerTarget";

        /// <summary>
        /// The wrapped owner mapping dataset
        /// </summary>
        private DataTable ownerMapping;

        /// <summary>
        /// Creates a new instance of the owner mapping table with
        /// no default mappings
        /// </summary>
        public OwnerMapping()
        {
            // The table and OwnersMapList both start empty, and Add appends to both, so they hold
            // the same pairs in the same order unless OwnersMap is reassigned.
            this.ownerMapping = CreateMappingTable();
            this.OwnersMapList = new List<OwnerMappingPair>();
        }

        /// <summary>
        /// Returns the current settings of the owner mapping table
        /// in XML format
        /// </summary>
        public string AsXml
        {
            get
            {
                StringBuilder result = new StringBuilder();

                // Writes OwnerMappings as the root with one OwnerMapping element per row, in row
                // order, with owner names XML-encoded.
                result.Append("<OwnerMappings>\r\n");
                foreach (DataRow dr in this.ownerMapping.Rows)
                {
                    // A row whose Checked cell is null is written as checked ("1").
                    result.AppendFormat("\t<OwnerMapping Checked=\"{0}\" OwnerMaster=\"{1}\" OwnerTarget=\"{2}\" />\r\n",
                                        dr.IsNull(Checked) ? "1" : ((bool)dr[Checked] ? "1" : "0"),
                                        XmlHelper.XmlEncode(dr[OwnerMaster].ToString()),
                                        XmlHelper.XmlEncode(dr[OwnerTarget].ToString()));
                }
                result.Append("</OwnerMappings>\r\n");

                return result.ToString();
            }
            set
            {
                // A null or empty string keeps the current mappings; anything else replaces them.
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }

                //create the structure without the existing mappings
                this.ownerMapping.Clear();
                // Both stores are cleared before the XML is parsed, so a string that fails to
                // parse leaves no mappings behind.
                this.OwnersMapList.Clear();

                //validate if any mapping is stored
                System.Xml.XmlDocument d = new System.Xml.XmlDocument();
                // LoadXml throws XmlException on malformed input.
                d.LoadXml(value);

                //iterate trough all the pairs under the parent
                foreach (System.Xml.XmlElement node in
                            d.DocumentElement.SelectNodes("./OwnerMappings/OwnerMapping"))
                {
                    // This loop reads OwnerMappings nested one level under the root. For the
                    // getter's own output the root is OwnerMappings itself, so this path matches
                    // nothing there and the second loop reads the pairs. Only Checked="1" counts
                    // as checked; a missing attribute reads as "" and so as unchecked.
                    bool ischeck = node.GetAttribute(Checked) == "1";
                    string master = node.GetAttribute(OwnerMaster);
                    string target = node.GetAttribute(OwnerTarget);

                    // Add skips a master/target pair already present, so a pair found by both
                    // paths is stored once.
                    this.Add(ischeck, master, target);
                }
                // NOTE: try to ensure backward backward-compatibility
                foreach (System.Xml.XmlElement node in
                    d.DocumentElement.SelectNodes("./OwnerMapping"))
                {
                    // Reads OwnerMapping elements directly under the root, which is the shape the
                    // getter writes.
                    bool ischeck = node.GetAttribute(Checked) == "1";
                    string master = node.GetAttribute(OwnerMaster);
                    string target = node.GetAttribute(OwnerTarget);

                    this.Add(ischeck, master, target);
                }
            }
        }

        /// <summary>
        /// Gets or sets the owners map dataset
        /// </summary>
        public DataTable OwnersMap
        {
            get
            {
                return this.ownerMapping;
            }
            set
            {
                // OwnersMapList is not rebuilt here. Add and the lookups use the assigned table
                // from now on, so it needs the three columns made by CreateMappingTable.
                this.ownerMapping = value;
            }
        }

        /// <summary>
        /// Mirrors the pairs added through Add and is cleared by the AsXml setter; the Checked flag
        /// is not carried over.
        /// </summary>
        public List<OwnerMappingPair> OwnersMapList
        {
            get;
            internal set;
        }

        /// <summary>
        /// Adds a new owner mapping pair option to the owner mapping dataset
        /// </summary>
        /// <param name="isChecked">Specifies if the pair is checked</param>
        /// <param name="ownerMaster">Is the master owners name</param>
        /// <param name="ownerTarget">Is the target owners name</param>
        /// <returns>True if the new mapping pair is successfully
        /// added to the mapping table</returns>
        public bool Add(bool isChecked, string ownerMaster, string ownerTarget)
        {
            // Rejects an exact duplicate of master and target and returns false without adding.
            // The table is case-sensitive, so with ("dbo","sales") stored, ("dbo","Sales") is
            // still added. Names are quoted for the DataTable filter expression.
            if (this.ownerMapping.Select("OwnerMaster=" +
                 SqlHelper.SqlQuoted(ownerMaster) + " And OwnerTarget="
                 + SqlHelper.SqlQuoted(ownerTarget)).Length != 0)
                return false;

            DataRow row = this.ownerMapping.NewRow();
            row.BeginEdit();
            row[Checked] = isChecked;
            row[OwnerMaster] = ownerMaster;
            row[OwnerTarget] = ownerTarget;
            row.EndEdit();

            // The row goes in before the list entry, so the list only gains pairs that the table
            // accepted.
            this.ownerMapping.Rows.Add(row);

            this.OwnersMapList.Add(new OwnerMappingPair(ownerMaster, ownerTarget));

            return true;
        }

        /// <summary>
        /// Adds a new owner mapping pair option to the owner mapping dataset
        /// </summary>
        /// <param name="ownerMaster">Is the master owners name</param>
        /// <param name="ownerTarget">Is the target owners name</param>
        /// <returns>True if the new mapping pair is successfully added to the mapping
        /// table</returns>
        public bool Add(string ownerMaster, string ownerTarget)
        {
            // Pairs added through this overload are always checked.
            return this.Add(true, ownerMaster, ownerTarget);
        }

        /// <summary>
        /// Returns an array of owner mapping pairs
        /// </summary>
        /// <param name="ownerToBeMapped">The owner that will be queried</param>
        /// <returns>An array of owners for which the mapping exists</returns>
        public string[] GetMappedOwners(string ownerToBeMapped)
        {
            // Stays null when nothing matches, so callers get null rather than an empty array.
            string[] ownersMapping = null;

            //Get the mapping of the owner
            DataRow[] mapping_array = this.ownerMapping.Select(
                                        "OwnerMaster=" + SqlHelper.SqlQuoted(
                                          ownerToBeMapped));

            if (mapping_array.Length != 0)
            {
                // Unchecked rows are returned too; Checked plays no part in the lookup.
                ownersMapping = new string[mapping_array.Length];

                //Retrieve the owners
                int i = 0;
                foreach (DataRow row in mapping_array)
                {
                    ownersMapping[i] = (string)row[OwnerTarget];
                    i++;
                }
            }

            return ownersMapping;
        }

        /// <summary>
        /// Returns an array of owner mapping pairs,
        /// from target to source
        /// </summary>
        /// <param name="ownerToBeMapped">The owner that will be queried</param>
        /// <returns>An array of owners for which the mapping exists</returns>
        public string[] GetMappedOwnersTargetToSource(string ownerToBeMapped)
        {
            // A null owner gives an empty array, but an owner with no match gives null.
            if (ReferenceEquals(ownerToBeMapped, null))
            {
                return new string[0];
            }

            string[] ownersMapping = null;

            //Get the mapping of the owner
            DataRow[] mapping_array = this.ownerMapping.Select(
                                        ""
                                        + OwnerMapping.OwnerTarget
                                        + "="
                                        + SqlHelper.SqlQuoted(ownerToBeMapped));

            if (mapping_array.Length != 0)
            {
                // Unchecked rows are included here as well.
                ownersMapping = new string[mapping_array.Length];

                //Retrieve the owners
                int i = 0;
                foreach (DataRow row in mapping_array)
                {
                    ownersMapping[i] = (string)row[OwnerMaster];
                    i++;
                }
            }

            // Null when no row has this target.
            return ownersMapping;
        }

        /// <summary>
        /// Returns a single owner mapped to the owner being asked for
        /// </summary>
        /// <param name="ownerToBeMapped">The owner whose mapping is required.</param>
        /// <returns>If mapping exists, then the string containing the mapped
        /// owner to the parameter is returned. Else, the parameter string
        /// is returned as it is</returns>
        public string GetMapppedOwner(string ownerToBeMapped)
        {
            //Return the name of the owner as such
            if (this.ownerMapping.Rows.Count <= 0)
                return ownerToBeMapped;

            //Find the mapping and return the name
            foreach (DataRow row in this.ownerMapping.Rows)
            {
                // The first row in table order wins, using an ordinal, case-sensitive comparison
                // that ignores Checked. With no match, or with an empty table, the input comes
                // back unchanged.
                if ((string)row[OwnerMaster] == ownerToBeMapped)
                    return (string)row[OwnerTarget];
            }

            //Return the string as it is
            return ownerToBeMapped;
        }

        /// <summary>
        /// Verifies if a mapping pair is valid on the owner mapping table
        /// </summary>
        /// <param name="ownerMaster">Is the string value of the owner master</param>
        /// <param name="ownerTarget">Is the string value of the owner target</param>
        /// <returns>True if the specified mapping pair exists in the owner mapping table</returns>
        public bool IsValidMapping(string ownerMaster, string ownerTarget)
        {
            // True for any stored pair, whether or not it is checked.
            if (this.ownerMapping.Select("OwnerMaster=" +
                 SqlHelper.SqlQuoted(ownerMaster) + " And OwnerTarget=" +
                 SqlHelper.SqlQuoted(ownerTarget)).Length != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Creates the owner mapping table options
        /// </summary>
        /// <returns>Newly created owner mapping dataset</returns>
        public static DataTable CreateMappingTable()
        {
            // The column names are the constants used in the filter strings and in the XML
            // attributes.
            DataTable mappingTable = new DataTable();

            // Setup the table to use case-sensitive data
            mappingTable.CaseSensitive = true;
            // CaseSensitive makes Select compare case-sensitively, so "dbo" and "DBO" are separate
            // owners.
            mappingTable.TableName = "OwnerMapping";

            mappingTable.Columns.Add(OwnerMapping.Checked, Type.GetType("System.Boolean"));
            mappingTable.Columns.Add(OwnerMapping.OwnerMaster, Type.GetType("System.String"));
            mappingTable.Columns.Add(OwnerMapping.OwnerTarget, Type.GetType("System.String"));

            return mappingTable;
        }

        /// <summary>
        /// Holds only the two names; the Checked flag of the pair is not kept here.
        /// </summary>
        public class OwnerMappingPair
        {
            public OwnerMappingPair()
            {
            }

            public OwnerMappingPair(string m, string t)
            {
                this.Master = m;
                this.Target = t;
            }

            public string Master
            {
                get;
                set;
            }

            public string Target
            {
                get;
                set;
            }
        } // OwnerMappingPair
    }
}
