using System;
using SelsaRen.Diff.Engine.SSL;
using SelsaRen.Diff.Engine.DBControl;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.TransactSQLSupport;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Represents paired columns in database. If both columns are present, analyzer
    /// contains info about how to use columns.
    /// </summary>
    internal class MatchedColumns : MatchedTablesSubobjects
    {
        /// <summary>
        /// Type of changing.
        /// </summary>
        private TypeOfChange typeOfChanging;

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="aCTable">Corresponding table which has this column.</param>
        /// <param name="aCol1">Column from master.</param>
        /// <param name="aCol2">Column from target</param>
        internal MatchedColumns(CatalogTable aCTable, SqlColumn aCol1, SqlColumn aCol2,
            CoreProject currentProject)
            : base(aCTable, aCol1, aCol2, null, currentProject)
        {
            // Setting Matched on each column present marks it as paired, so it is not offered
            // again as an unmatched column; either argument may be null for a one-sided pair.
            if (aCol1 != null)
                aCol1.Matched = true;
            if (aCol2 != null)
                aCol2.Matched = true;
        }

        /// <summary>
        /// First column.
        /// </summary>
        internal SqlColumn Column1
        {
            get
            {
                return (SqlColumn)SubObj1;
            }
        }

        /// <summary>
        /// Second column.
        /// </summary>
        internal SqlColumn Column2
        {
            get
            {
                return (SqlColumn)SubObj2;
            }
        }

        /// <summary>
        /// Destination column.
        /// </summary>
        internal SqlColumn ColumnDestination
        {
            get
            {
                return (SqlColumn)SubObjDestination;
            }
        }

        /// <summary>
        /// Source column.
        /// </summary>
        internal SqlColumn ColumnSource
        {
            get
            {
                return (SqlColumn)SubObjSource;
            }
        }

        /// <summary>
        /// Tells whether collation is different
        /// </summary>
        bool DifferInCollations
        {
            get
            {
                // With IgnoreCollations on, collation never counts as a difference, so a
                // collation-only change yields no Alter below.
                if (CurrentProject.Options.IgnoreCollations)
                    return false;
                else
                    return Column1.Collation != Column2.Collation;
            }
        }

        internal bool DifferInMasking
        {
            get
            {
                var c1 = Column1 as Sql2016Column;
                var c2 = Column2 as Sql2016Column;
                if (c1 != null && c2 != null)
                {
                    if (c1.IsMasked != c2.IsMasked)
                        return true;
                    else
                    { 
                        var result = string.Compare(c1.MaskingFunction, c2.MaskingFunction, StringComparison.InvariantCultureIgnoreCase);
                        return result != 0;
                    }
                }
                else
                    return (c1 != null && c1.IsMasked) || (c2 != null && c2.IsMasked);
            }
        }

        /// <summary>
        /// Tells whether names are different
        /// </summary>
        bool DifferInNames
        {
            get
            {
                return !CurrentProject.CaseOptedEqualNames(Column1.Name, Column2.Name);
            }
        }

        /// <summary>
        /// Check if computed column are different due persisted resolution
        /// </summary>
        internal bool DifferInPersisted
        {
            get
            {
                if (!Column1.IsComputed && !Column2.IsComputed)
                    return false;

                // Persistence is only known on Sql2005Column; a side of another type counts as not
                // persisted, so the other side's IsPersisted alone decides.
                var c1 = Column1 as Sql2005Column;
                var c2 = Column2 as Sql2005Column;
                if ((c1 == null) && (c2 == null))
                    return false;
                else if (c1 != null)
                    if (c2 != null)
                        return (c1.IsPersisted != c2.IsPersisted);
                    else
                        return c1.IsPersisted;
                else
                    return c2.IsPersisted;
            }
        }

        /// <summary>
        /// Tells whether rowids are different.
        /// </summary>
        bool DifferInRowGuid
        {
            get
            {
                return Column1.IsRowGuidCol != Column2.IsRowGuidCol;
            }
        }

        /// <summary>
        /// Tells whether columns are different.
        /// </summary>
        protected override bool DifferInternal
        {
            get
            {
                // When either side is not an IColumn the base comparison decides; otherwise only
                // the column-specific comparison is used.
                var t1 = SubObj1 as IColumn;
                var t2 = SubObj2 as IColumn;
                if (t1 == null || t2 == null)
                    return base.DifferInternal;

                return !ComparisonHelper.IsColumnsEqual(t1, t2, CatalogObject);
            }
        }

        /// <summary>
        /// Tells whether columns datatype are different.
        /// </summary>
        bool DifferInTypedefs
        {
            get
            {
                return !ComparisonHelper.IsTypeDefsEqual(Column1, Column2);
            }
        }

        /// <summary>
        /// Check is XML object is different as one of them is XML
        /// </summary>
        internal bool DifferInXml
        {
            get
            {
                // Column-set flags are compared only when both sides are Sql2008Column.
                var c1 = Column1 as Sql2008Column;
                var c2 = Column2 as Sql2008Column;
                //Check if one of the column is column set
                if (c1 != null && c2 != null && c1.IsColumnSet != c2.IsColumnSet) return true;

                //Check if one of the column is XML
                var xml1 = Column1 as Sql2005Column;
                var xml2 = Column2 as Sql2005Column;
                if ((xml1 == null) && (xml2 == null))
                    return false;

                // A side that is not Sql2005Column counts as a difference whenever the other side
                // is one; two such columns differ when either the document flag or the
                // collection name differs.
                return (xml1 == null) || (xml2 == null) || (((xml1.IsXmlDocument != xml2.IsXmlDocument) ||
                    (xml1.XmlCollectionName != xml2.XmlCollectionName)));
            }
        }

        /// <summary>
        /// Tells whether is just case difference.
        /// </summary>
        private bool DifferJustInCase
        {
            get
            {
                // True for names such as "Id" and "ID": equal after upper-casing but not equal as
                // written.
                return ((Column1.Name.ToUpper() == Column2.Name.ToUpper()) && (Column1.Name != Column2.Name));
            }
        }

        /// <summary>
        /// Tells whether columns are similar.
        /// </summary>
        internal bool SimilarColumns
        {
            get
            {
                // Similar pairs get no change at all in TypeOfChanging even when Different is
                // true, so every test here must also hold for a pair to be left untouched.
                return (InBoth && !DifferInNames &&
                    ComparisonHelper.IsTypeDefsEqual(Column1, Column2) && !DifferInCollations && !DifferInRowGuid && !DifferInPersisted && 
                    !DifferInXml && !DifferInMasking);
            }
        }

        /// <summary>
        /// Checks if data types are different
        /// </summary>
        private bool TypedefsSimilar
        {
            get
            {
                return AreTypesCompatible(Column1, Column2, false);
            }
        }

        /// <summary>
        /// Type of changing.
        /// </summary>
        internal TypeOfChange TypeOfChanging
        {
            get
            {
                // A computed source column on a create or recreate adds the Computed flag; for a
                // destination-only pair the source does not exist, so the flag stays false.
                bool fIsTarget = InBoth || InSourceOnly ? ColumnSource.IsComputed : false;
                // The result is recomputed on each read; only the branches that return Drop,
                // Create or None assign the field, the others OR into the stored value.
                if (InDestinationOnly)
                    typeOfChanging = TypeOfChange.Drop;
                else if (InSourceOnly)
                {
                    typeOfChanging = TypeOfChange.Create;
                    if (fIsTarget)
                        typeOfChanging |= TypeOfChange.Computed;
                }
                else if (Different && !SimilarColumns)
                {
                    // A plain Alter needs neither side to be a blob, computed or differ in
                    // identity, and either a convertible type change or a collation-only change.
                    if ((!Column1.IsBlob) && (!Column2.IsBlob) && (Column1.IsIdentity == Column2.IsIdentity) &&
                        !Column1.IsComputed && !Column2.IsComputed && (DifferInTypedefs && TypedefsSimilar ||
                         (!DifferInTypedefs && DifferInCollations)))
                    {
                        typeOfChanging |= TypeOfChange.Alter;
                    }
                    else if (Column1.IsBlob || Column2.IsBlob)
                    {
                        // With a blob on either side, an Alter is chosen only when the destination
                        // type can be cast to the source type; otherwise no flag is set here and
                        // the zero check below forces a recreate.
                        if (DifferInTypedefs &&
                            CastableDataTypes.AreCastableDataTypes(
                            (SqlDataTypes)ColumnDestination.NativeTypeId,
                            (SqlDataTypes)ColumnSource.NativeTypeId))
                            typeOfChanging |= TypeOfChange.Alter;
                    }
                    else if (DifferInTypedefs || (Column1.IsRowGuidCol && Column2.IsRowGuidCol) ||
                        DifferInPersisted || DifferInXml)
                    {
                        // Type, persistence or XML differences that cannot be altered in place
                        // need the column dropped and created again.
                        typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                        if (fIsTarget)
                            typeOfChanging |= TypeOfChange.Computed;
                    }
                    //Workaround for SQL 7.0          
                    if (CurrentProject.DestinationDatabase.DbVersion <= 80 &&
                        ColumnDestination.NativeTypeId == 99)
                    {
                        typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                    }
                    // End of Workaround

                    if (!fIsTarget)
                    {
                        // Renames are skipped once Drop is set, since the recreated column already
                        // gets the source name.
                        if (DifferJustInCase && (!SqlHelper.CheckBit(typeOfChanging, TypeOfChange.Drop)))
                        {
                            // On a case-insensitive destination at version 80 or lower, a
                            // case-only rename is flagged as RenameTwice rather than Rename.
                            if ((CurrentProject.DestinationDatabase.Catalog.Description.IsCaseInsensitive) &&
                                (CurrentProject.DestinationDatabase.DbVersion <= 80))
                                typeOfChanging |= TypeOfChange.RenameTwice;
                            else
                                typeOfChanging |= TypeOfChange.Rename;
                        }
                        if (DifferInNames && (!SqlHelper.CheckBit(typeOfChanging, TypeOfChange.RenameTwice)) &&
                            (!SqlHelper.CheckBit(typeOfChanging, TypeOfChange.Drop)))
                            typeOfChanging |= TypeOfChange.Rename;
                    }
                    // A rowguid flag change is applied separately, unless the column is being
                    // recreated anyway.
                    if ((Column1.IsRowGuidCol != Column2.IsRowGuidCol) && !SqlHelper.CheckBit(
                        typeOfChanging, TypeOfChange.Drop))
                        typeOfChanging |= TypeOfChange.Rowguid;
                    // Any pair that reached here with no flag set falls back to drop and create,
                    // so a differing pair never returns None.
                    if (typeOfChanging == 0)
                    {
                        typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                        if (fIsTarget)
                            typeOfChanging |= TypeOfChange.Computed;
                    }
                }
                else
                    typeOfChanging = TypeOfChange.None;

                return typeOfChanging;
            }
        }

        /// <summary>
        /// Checke if types are compatible
        /// </summary>
        /// <param name="Column1"> Source column which type to check</param>
        /// <param name="Column2"> Destination column to wchich type we try to convert it</param>
        /// <param name="BlobsAreCompatible"> If true set to check if blobs are compatible </param>
        /// <returns></returns>
        internal static bool AreTypesCompatible(SqlColumn Column1, SqlColumn Column2, bool BlobsAreCompatible)
        {
            // Computed columns are never treated as compatible, so callers must recreate them.
            if (Column1.IsComputed || Column2.IsComputed)
                return false;//We can't alter computed columns.

            // Handle identities first, can't alter or add identities
            // which have been created with using IDENTITY keyword
            if (Column1.IsIdentity && Column2.IsIdentity)
                return true;

            if (Column1.IsIdentity != Column2.IsIdentity)
                return false;

            if (!BlobsAreCompatible)
            {
                if (Column1.IsBlob || Column2.IsBlob)
                    return false;
            }

            string type1 = Column1.NativeTypeName;
            string type2 = Column2.NativeTypeName;

            // A timestamp on either side is never compatible, even when both types are timestamp.
            if (type1 == "timestamp" || type2 == "timestamp")
                return false;

            if (type1 == type2)
                return true;

            // Argument order is destination then source, matching the cast check in
            // TypeOfChanging.
            if (CastableDataTypes.AreImplicitDataTypes(
                (SqlDataTypes)Column2.NativeTypeId, (SqlDataTypes)Column1.NativeTypeId))
                return true;

            return false;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MatchedColumns()
        {
            // Clears the Matched marks set in the constructor, but only for the sides present.
            if (InMaster)
                Column1.Matched = false;
            if (InTarget)
                Column2.Matched = false;
        }
    }
}
