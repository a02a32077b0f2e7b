using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Field : SQLObject, IObjectKey, INotifyPropertyChanged
    {
        readonly ArrayList filter = new ArrayList();
        SqlColumn dmoColumn;
        int length;

        bool changeRowKey;
        bool hasChanges;
        bool isChecked;
        bool isDirty;
        bool isWatch;
        bool rowKey;

        public Field(SqlColumn schema)
            : base(schema)
        {
            dmoColumn = schema;
            // The length is computed once, from the native type name and the column length, and is
            // cached for the life of this object.
            length = SQLCommon.GetSQLDataTypeLength(dmoColumn.NativeTypeName, dmoColumn.Length);

            IsDirty = false;
        }

        #region Properties

        /// <summary>
        /// Gets the default name.
        /// </summary>
        /// <value>The default name.</value>
        [Intellisence]
        public string Default
        {
            get
            {
                // A column without a default constraint yields an empty string, not null.
                if (dmoColumn.DefaultConstraint != null)
                {
                    return dmoColumn.DefaultConstraint.Body;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public ArrayList Filter
        {
            get { return filter; }
        }

        /// <summary>
        /// Gets or sets a value whether the field has changes.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return hasChanges;
            }
            set
            {
                // Only a real change marks the field dirty. Setting the same value again does
                // nothing.
                if (hasChanges != value)
                {
                    hasChanges = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether has filter.
        /// </summary>
        /// <value><c>true</c> if has filter; otherwise, <c>false</c>.</value>
        public bool HasFilter
        {
            get { return filter.Count > 0; }
        }

        /// <summary>
        /// Gets a value whether [this field is a BLOB].
        /// </summary>
        /// <value><c>true</c> if this field is a BLOB; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsBLOB
        {
            get { return dmoColumn.IsBlob; }
        }

        /// <summary>
        /// Gets or sets a value whether [is checked].
        /// </summary>
        /// <value><c>true</c> if this field is checked; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // do not change for computed columns
                if (!IsComputed)
                {
                    // Computed columns cannot be checked or unchecked. Only a real change marks
                    // the field dirty and raises PropertyChanged.
                    if (isChecked != value)
                    {
                        isChecked = value;
                        IsDirty = true;
                        OnPropertyChanged("IsChecked");
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value whether [this field is computed].
        /// </summary>
        /// <value><c>true</c> if this field is computed; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsComputed
        {
            get { return dmoColumn.IsComputed; }
        }

        /// <summary>
        /// Gets or sets a value whether [is dirty].
        /// </summary>
        /// <value><c>true</c> if this field is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // DirtyChangedFire runs only on a transition. The false assignment in the
                // constructor matches the initial value, so it raises nothing.
                if (isDirty != value)
                {
                    isDirty = value;
                    DirtyChangedFire(isDirty);
                }
            }
        }

        /// <summary>
        /// Gets a value whether [this field is a filestream].
        /// </summary>
        /// <value><c>true</c> if this field is a filestream; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsFilestream
        {
            get
            {
                // Only Sql2008Column carries filestream information. Every other column type
                // reports false.
                if (dmoColumn is Sql2008Column)
                {
                    return (dmoColumn as Sql2008Column).IsFilestream;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value whether [this field is a GUID].
        /// </summary>
        /// <value><c>true</c> if this field is a GUID; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsGUID
        {
            // The check uses the bracket-stripped native type name.
            get { return this.SQL_Datatype == "uniqueidentifier"; }
        }

        /// <summary>
        /// Gets a value whether [this field is a identity].
        /// </summary>
        /// <value><c>true</c> if this field is a identity; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsIdentity
        {
            get { return dmoColumn.IsIdentity; }
        }

        /// <summary>
        /// Gets a value whether [this field is in primary key].
        /// </summary>
        /// <value><c>true</c> if this field is in primary key; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsInPrimaryKey
        {
            get { return dmoColumn.InPrimaryKey; }
        }

        /// <summary>
        /// Gets or sets a value whether [is in row key].
        /// </summary>
        /// <value><c>true</c> if this field is in row key; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsInRowKey
        {
            get { return rowKey; }
            set
            {
                // Changes are ignored silently unless EnableChangeIsInRowKey(true) was called
                // first. BLOB, xml, geometry and geography columns can never enter the row key.
                if (changeRowKey && rowKey != value && !IsBLOB &&
                    SQL_Datatype != "xml" &&
                    SQL_Datatype != "geometry" && SQL_Datatype != "geography")
                {
                    rowKey = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets a value whether [this field is key].
        /// </summary>
        /// <value><c>true</c> if this field is key; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsKey
        {
            get { return IsInPrimaryKey; }
        }

        /// <summary>
        /// Gets a value whether [this field is nullable].
        /// </summary>
        /// <value><c>true</c> if this field is nullable; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsNullable
        {
            get { return dmoColumn.IsNullable; }
        }

        /// <summary>
        /// Gets a value whether [this field is sparse].
        /// </summary>
        /// <value><c>true</c> if this field is sparse; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsSparse
        {
            get
            {
                // Only Sql2008Column carries sparse information. Every other column type reports
                // false.
                if (dmoColumn is Sql2008Column)
                {
                    return (dmoColumn as Sql2008Column).IsSparse;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value whether [this field is a timestamp].
        /// </summary>
        /// <value><c>true</c> if this field is timestamp; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsTimestamp
        {
            get { return dmoColumn.IsTimestamp; }
        }

        /// <summary>
        /// Gets or sets a value whether [is watch].
        /// </summary>
        /// <value><c>true</c> if this field is watch; otherwise, <c>false</c>.</value>
        [Intellisence]
        public bool IsWatch
        {
            get { return isWatch; }
            set
            {
                if (isWatch != value)
                {
                    isWatch = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            get { return dmoColumn.Key; }
        }

        /// <summary>
        /// Gets an integer indicating the length.
        /// </summary>
        /// <value>The length.</value>
        [Intellisence]
        public int Length
        {
            get { return length; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        [Intellisence]
        public string Name
        {
            // Brackets are stripped so the name can serve as the XML name attribute and as the key
            // in FieldsCollection.
            get { return dmoColumn.Name.Replace("[", string.Empty).Replace("]", string.Empty); }
        }

        /// <summary>
        /// Gets the name image.
        /// </summary>
        /// <value>The name image.</value>
        public int NameImage
        {
            get 
            {
                // 2 - key; 3 - column
                return IsInPrimaryKey ? 2 : 3; 
            }
        }

        /// <summary>
        /// Gets an integer indicating the numeric precision.
        /// </summary>
        /// <value>The numeric precision.</value>
        [Intellisence]
        public int NumericPrecision
        {
            get { return dmoColumn.Precision; }
        }

        /// <summary>
        /// Gets an integer indicating the numeric scale.
        /// </summary>
        /// <value>The numeric scale.</value>
        [Intellisence]
        public int NumericScale
        {
            get { return dmoColumn.Scale; }
        }

        /// <summary>
        /// Gets an integer indicating the ordinal position.
        /// </summary>
        /// <value>The ordinal_ position.</value>
        [Intellisence]
        public int Ordinal_Position
        {
            get { return dmoColumn.ColumnId; }
        }

        /// <summary>
        /// Gets the parent name.
        /// </summary>
        /// <value>The parent name.</value>
        [Intellisence]
        public string ParentName
        {
            get { return dmoColumn.Parent.Name; }
        }

        /// <summary>
        /// Gets the parent owner.
        /// </summary>
        /// <value>The parent owner.</value>
        [Intellisence]
        public string ParentOwner
        {
            get { return dmoColumn.Parent.Owner; }
        }

        /// <summary>
        /// Gets the SQL datatype.
        /// </summary>
        /// <value>The SQL datatype.</value>
        [Intellisence]
        public string SQL_Datatype
        {
            get
            {
                return dmoColumn.NativeTypeName.Replace("[", string.Empty).Replace("]", string.Empty);
            }
        }

        /// <summary>
        /// Gets the SQL datatype and length.
        /// </summary>
        /// <value>The SQL datatype and length.</value>
        [Intellisence]
        public string SQL_Datatype_And_Length
        {
            get
            {
                // Spaces and brackets are removed so the value written by ToXML compares equal on
                // reload. For example, "decimal(18, 2)" becomes "decimal(18,2)".
                return dmoColumn.TypeStatement.Replace(" ", "").Replace("[", string.Empty).Replace("]", string.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Enables the change of isInRowKey
        /// </summary>
        public void EnableChangeIsInRowKey(bool state)
        {
            changeRowKey = state;
        }

        #region Methods

        /// <summary>
        /// Fire Event PropertyChanged
        /// </summary>
        /// <param name="propertyName">Property name</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fromes the XML.
        /// </summary>
        /// <param name="node">The node.</param>
        public void FromXML(XmlNode node)
        {
            // The name is encoded the same way ToXML writes it, so the lookup finds the node saved
            // for this column. If no node matches, nothing is loaded and the current settings stay
            // as they are.
            var fieldnode = node.SelectSingleNode(string.Format("column[@name='{0}']", XmlConvert.EncodeName(this.Name)));
            if (fieldnode != null)
            {
                var isChecked = CommonFunction.GetXmlAttributeValue(fieldnode, "IsChecked", false);
                IsChecked = CommonFunction.GetBooleanValue(isChecked);

                var isInRowKey = CommonFunction.GetXmlAttributeValue(fieldnode, "IsInRowKey", false);
                if (isInRowKey.HasLength())
                {
                    // IsInRowKey is only assigned when the attribute has a value, so a node
                    // without it keeps the current row-key flag. The assignment has no effect
                    // unless EnableChangeIsInRowKey(true) was called before loading.
                    IsInRowKey = CommonFunction.GetBooleanValue(isInRowKey);
                }
            }
        }

        /// <summary>
        /// Gets the delta structure.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="date">The date.</param>
        public void GetDeltaStructure(XmlNode node, DateTime? date)
        {
            // Compares the saved snapshot node with the live column and logs a ColumnAltered
            // record for each difference. Attributes that are missing or empty in the snapshot are
            // skipped, so they never count as changes.
            var fieldnode = node.SelectSingleNode(string.Format("column[@name='{0}']", XmlConvert.EncodeName(this.Name)));
            if (fieldnode != null)
            {
                string datatype = CommonFunction.GetXmlAttributeValue(fieldnode, "Datatype", false);
                // Both sides use the normalized SQL_Datatype_And_Length, so the change is logged
                // only when the type text really differs.
                if (datatype.HasLength() && datatype != SQL_Datatype_And_Length)
                {
                    this.HasChanges = true;
                    string desc = string.Format("Column '{0}' altered type from '{1}' to '{2}'", this.Name, datatype, SQL_Datatype_And_Length);
                    DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.ColumnAltered, desc, date);
                }

                string Nullable = CommonFunction.GetXmlAttributeValue(fieldnode, "Nullable", false);
                if (Nullable.HasLength())
                {
                    // The saved value comes from bool.ToString() in ToXML ("True"/"False"). The
                    // comparison is an exact, case-sensitive string match, so any other spelling
                    // counts as a change.
                    if (Nullable != this.IsNullable.ToString())
                    {
                        this.HasChanges = true;
                        // The message gives the current state. A column that is now nullable logs
                        // "Set NULL", and one that no longer is logs "Set NOT NULL".
                        string desc =
                            string.Format("Column '{0}' altered, Set {1}NULL", this.Name,
                            this.IsNullable ? string.Empty : "NOT ");
                        DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.ColumnAltered, desc, date);
                    }
                }

                string identity = CommonFunction.GetXmlAttributeValue(fieldnode, "Identity", false);
                if (identity.HasLength())
                {
                    if (identity != this.IsIdentity.ToString())
                    {
                        this.HasChanges = true;
                        // This reports the current state. If the column is now an identity, it
                        // logs "added".
                        string desc =
                            string.Format("Column '{0}' altered, Identity {1}", this.Name,
                            this.IsIdentity ? "added" : "removed");
                        DeltaStructureLog.AddRecord(DeltaStructureLog.DeltaLogChange.ColumnAltered, desc, date);
                    }
                }

            }
        }


        /// <summary>
        /// Gets the script.
        /// </summary>
        /// <returns>Str</returns>
        public override string GetScript()
        {
            // A field produces no script of its own.
            return string.Empty;
        }

        /// <summary>
        /// Toes the XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>Bool</returns>
        public bool ToXML(XmlTextWriter xml)
        {
            // Writes every attribute that FromXML and GetDeltaStructure read back. The values
            // written for Datatype, Nullable and Identity become the snapshot used for later
            // comparisons.
            xml.WriteStartElement("column");
            xml.WriteAttributeString("name", XmlConvert.EncodeName(this.Name));
            xml.WriteAttributeString("IsChecked", this.IsChecked.ToString());
            xml.WriteAttributeString("IsInRowKey", this.IsInRowKey.ToString());
            xml.WriteAttributeString("Datatype", this.SQL_Datatype_And_Length);
            xml.WriteAttributeString("Nullable", this.IsNullable.ToString());
            xml.WriteAttributeString("Identity", this.IsIdentity.ToString());
            xml.WriteEndElement();
            return true;
        } 
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
