/*
 * Pairs one column from each side of a table comparison and works out whether and how the
 * destination column must change. The constructor sets the Matched flag on each supplied column,
 * and the finalizer clears it again. Several comparison properties each check one aspect: name,
 * type definition, collation, rowguid, persisted, XML settings and masking. SimilarColumns
 * combines these checks into a single yes or no. TypeOfChanging turns the same checks into
 * TypeOfChange flags such as Drop, Create, Alter, Rename and Rowguid. It uses AreTypesCompatible
 * to decide whether a change of type can be scripted as an in-place alter.
 */
using System;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// MatchedColumns.
    /// </summary>
    internal class MatchedColumns : SelsaRen.Diff.Engine.Db.CatalogObjects.MatchedTablesSubobjects
    {
        /// <summary>
        /// The computed type of change.
        /// </summary>
        private TypeOfChange typeOfChanging;

		/// <summary>
		/// MatchedColumns.
		/// </summary>
		/// <param name="aCTable">MasterCatalogTable.</param>
		/// <param name="aCol1">the SqlColumn of Original Master.</param>
		/// <param name="aCol2">the SqlColumn of Original Target.</param>
		/// <param name="currentProject">currentProject.</param>
        internal MatchedColumns(CatalogTable aCTable, SqlColumn aCol1, SqlColumn aCol2, CoreProject currentProject) : base(aCTable, aCol1, aCol2, null, currentProject)
		{		
            // Either column may be null when the column exists on only one side, so only the
            // columns actually supplied get their Matched flag set.
            if( aCol1 != null ) aCol1.Matched = true;
            if( aCol2 != null ) aCol2.Matched = true;
		}
    
        /// <summary>
        /// ~MatchedColumns.
        /// </summary>
        ~MatchedColumns() 
        {
			// This runs only when the pair is garbage collected, so the Matched flags stay set for
			// as long as the pair is reachable.
			if(InMaster) Column1.Matched = false;
			if(InTarget) Column2.Matched = false;
        }

	    #region Properties
        /// <summary>
        /// The Column1.
        /// </summary>
		internal SqlColumn Column1
		{
			get { return (SqlColumn)SubObj1; }
		}
	
        /// <summary>
        /// The Column2.
        /// </summary>
		internal SqlColumn Column2 
		{
			get { return (SqlColumn)SubObj2; }
		}
	
        /// <summary>
        /// The ColumnSource.
        /// </summary>
        internal SqlColumn ColumnSource
        {
            // TypeOfChanging reads computed-ness from the source column and the native type id
            // from the destination column. The source and destination come from the base class
            // rather than from the Column1/Column2 order.
            get { return (SqlColumn)SubObjSource; }
        }

        /// <summary>
        /// The ColumnDestination.
        /// </summary>
        internal SqlColumn ColumnDestination
        {
            get { return (SqlColumn)SubObjDestination; }
        }
        
        /// <summary>
        /// If column names differ, respecting the case sensitivity option.
        /// </summary>
		private bool DifferInNames
		{
			get
			{
			    // Whether names are equal depends on the project's case option, so "Id" and "ID"
			    // may count as the same name or as different names.
			    return !this.CurrentProject.CaseOptedEqualNames(Column1.Name, Column2.Name);
			}
		}    
        
		/// <summary>
		/// The DifferJustInCase.
		/// </summary>
		private bool DifferJustInCase
		{
			get
			{
				// Example: "Id" and "ID" both upper-case to "ID" but differ as written, so this is
				// true. "Id" and "Id" give false, and "Id" and "Key" give false.
				return (Column1.Name.ToUpper() == Column2.Name.ToUpper()) && Column1.Name != Column2.Name;
			}
		}

	
		/// <summary>
		/// If typedefs differ.
		/// </summary>
		private bool DifferInTypedefs
		{
			get
			{
                return !SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(Column1, Column2);
			}
		}
	
		/// <summary>
		/// If collations differ.
		/// </summary>
		private bool DifferInCollations
		{
			get
			{
                // When the project ignores collations, this is false whatever the two collations
                // are.
                return !CurrentProject.Options.IgnoreCollations && Column1.Collation != Column2.Collation;
			}
		}
	
		/// <summary>
		/// If rowguid differs.
		/// </summary>
		private bool DifferInRowGuid
		{
			get
			{
                return Column1.IsRowGuidCol != Column2.IsRowGuidCol;
			}
		}

		/// <summary>
		/// If columns are similar.
		/// </summary>
		internal bool SimilarColumns
		{
			get
			{
                // The pair must exist on both sides. The type-definition check is the same test as
                // DifferInTypedefs, inverted.
                return InBoth && !DifferInNames	&& SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsTypeDefsEqual(Column1, Column2)
					&& !DifferInCollations			
					&& !DifferInRowGuid				
					&& !DifferInPersisted	
					&& !DifferInXml
					&& !DifferInMasking;
			}
		}
	
		/// <summary>
		/// If persisted differs.
		/// </summary>
		internal bool DifferInPersisted
		{
			get
			{    
                // Only computed columns can differ in persistence, so a pair with no computed
                // column returns false straight away.
                if( !Column1.IsComputed && !Column2.IsComputed)
                    return false;
				SelsaRen.Common.Scripting.Sql2005Column SC1 = Column1 as SelsaRen.Common.Scripting.Sql2005Column;
                SelsaRen.Common.Scripting.Sql2005Column SC2 = Column2 as SelsaRen.Common.Scripting.Sql2005Column;
				if( SC1 == null && SC2 == null)
					return false;
				// When only one side is a Sql2005Column, that side's IsPersisted value is the
				// answer. For example, a persisted master column against a plain target column
				// gives true.
				if( SC1 != null)
				{
					if( SC2 != null)
						return SC1.IsPersisted != SC2.IsPersisted;
					else
						return SC1.IsPersisted;
				}
				else
					return SC2.IsPersisted;
			}
		}
	
	
		/// <summary>
		/// If XML stuff differs.
		/// </summary>
		internal bool DifferInXml
		{
			get
			{
                SelsaRen.Common.Scripting.Sql2008Column SC1_008 = Column1 as SelsaRen.Common.Scripting.Sql2008Column;
                SelsaRen.Common.Scripting.Sql2008Column SC2_008 = Column2 as SelsaRen.Common.Scripting.Sql2008Column;
				// The column-set flag is compared only when both columns are Sql2008Column.
				if( SC1_008 != null && SC2_008 != null && SC1_008.IsColumnSet != SC2_008.IsColumnSet)
					return true;

				SelsaRen.Common.Scripting.Sql2005Column SC1 = Column1 as SelsaRen.Common.Scripting.Sql2005Column;
				SelsaRen.Common.Scripting.Sql2005Column SC2 = Column2 as SelsaRen.Common.Scripting.Sql2005Column;
				if( SC1 == null && SC2 == null)
					return false;
				// If exactly one side is a Sql2005Column, the pair counts as differing in XML
				// settings without any further check.
				if( SC1 == null || SC2 == null)
					return true;
				
				// A difference in either the document flag or the schema collection name counts.
				if( SC1.IsXmlDocument != SC2.IsXmlDocument || SC1.XmlCollectionName != SC2.XmlCollectionName)
					return true;
				return false;
			}
		}
	
		/// <summary>
		/// If masking differs.
		/// </summary>
		internal bool DifferInMasking
		{
			get
			{
				SelsaRen.Common.Scripting.Sql2016Column Column16Master = Column1 as SelsaRen.Common.Scripting.Sql2016Column;
				SelsaRen.Common.Scripting.Sql2016Column Column16Target = Column2 as SelsaRen.Common.Scripting.Sql2016Column;

                // Masking is compared only when both columns are Sql2016Column. The masking
                // function text is compared ignoring case, so differences in letter case alone do
                // not count.
                if( Column16Master != null && Column16Target != null)
				{
                    if( Column16Master.IsMasked != Column16Target.IsMasked)
						return true;
					if( 0 != string.Compare(Column16Master.MaskingFunction, Column16Target.MaskingFunction, StringComparison.InvariantCultureIgnoreCase))
						return true;
				}
                    
                
                return false;
			}
		}

		/// <summary>
		/// Overloads the MatchedObject.Different().
		/// </summary>
		protected override bool DifferInternal
		{
			get 
			{
                IColumn col1 = this.SubObj1 as IColumn;
                IColumn col2 = this.SubObj2 as IColumn;
                // When either sub-object is not an IColumn, the base class comparison decides
                // instead.
                if( col1 == null || col2 == null)
                    return base.DifferInternal;

                return !SelsaRen.Diff.Engine.Helper.ComparisonHelper.IsColumnsEqual(col1, col2, this.CatalogObject);
			}
		}

        /// <summary>
        /// The TypeOfChanging.
        /// </summary>
        internal TypeOfChange TypeOfChanging
        {
            get
            {
                // When the column exists only in the destination there is no source column to
                // read, so the column is treated as not computed.
                bool computed = this.InBoth || InSourceOnly ? this.ColumnSource.IsComputed : false;
                if(InDestinationOnly)
                    typeOfChanging = TypeOfChange.Drop;
                else if(InSourceOnly)
                {
                    typeOfChanging = TypeOfChange.Create;
                    if( computed)
                        typeOfChanging |= TypeOfChange.Computed;
                }
                else
                {
                    // A pair that is equal, or different but still similar, results in None.
                    if(Different && !SimilarColumns)
                    {
                        // Alter is chosen only for non-blob, non-computed columns with the same
                        // identity setting. It also needs either compatible types that differ, or
                        // equal types whose collations differ. Example: varchar(10) to varchar(20)
                        // has the same native name, so TypedefsSimilar is true and the result is
                        // Alter.
                        if(!Column1.IsBlob && !Column2.IsBlob && (Column1.IsIdentity == Column2.IsIdentity) && !Column1.IsComputed && !Column2.IsComputed
                            && (DifferInTypedefs && TypedefsSimilar ||
                                (!DifferInTypedefs && DifferInCollations)))
                            typeOfChanging |= TypeOfChange.Alter;
                        else
                        {
                            // For blob columns, an alter is possible only if the types differ and
                            // the destination type can be cast to the source type. Otherwise no
                            // flag is set here, and the None fallback below turns the result into
                            // Drop and Create.
                            if(Column1.IsBlob || Column2.IsBlob)
                            {
                                if( DifferInTypedefs && CastableDataTypes.AreCastableDataTypes((SqlDataTypes)ColumnDestination.NativeTypeId, (SqlDataTypes)ColumnSource.NativeTypeId) )
                                    typeOfChanging |= TypeOfChange.Alter;
                            }
                            else
                            {
                                // A type change, both columns being rowguid columns, or a
                                // difference in persisted or XML settings all lead to Drop and
                                // Create.
                                if(DifferInTypedefs || (Column1.IsRowGuidCol && Column2.IsRowGuidCol || DifferInPersisted || DifferInXml))
                                {
                                    typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                                    if( computed)
                                        typeOfChanging |= TypeOfChange.Computed;
                                }
                            }
                        }

                        // Drop and Create are forced when the destination database version is 80
                        // or lower and the destination column's native type id is 99.
                        if(CurrentProject.DestinationDatabase.DbVersion <= 80 && this.ColumnDestination.NativeTypeId == 99)
                            typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                
                        if(!computed)
                        {
                            // A rename that changes only letter case is skipped once Drop is set.
                            // It becomes RenameTwice on a case-insensitive destination with
                            // version 80 or lower, and a plain Rename otherwise.
                            if(DifferJustInCase && !SqlHelper.CheckBit(typeOfChanging, TypeOfChange.Drop))
                            {
                                if(CurrentProject.DestinationDatabase.Catalog.Description.IsCaseInsensitive && CurrentProject.DestinationDatabase.DbVersion <= 80)
                                    typeOfChanging |= TypeOfChange.RenameTwice;
                                else
                                    typeOfChanging |= TypeOfChange.Rename;
                            }
                            // If the names differ in any other way, Rename is added, but not when
                            // RenameTwice or Drop is already set.
                            if(DifferInNames && !SqlHelper.CheckBit(typeOfChanging, TypeOfChange.RenameTwice) && !SqlHelper.CheckBit(typeOfChanging, TypeOfChange.Drop))
    						    typeOfChanging |= TypeOfChange.Rename;
                        }

                        // The Rowguid flag is added only when the column is not being dropped,
                        // because a recreated column takes its definition from the source.
                        if(Column1.IsRowGuidCol != Column2.IsRowGuidCol && !SqlHelper.CheckBit(typeOfChanging, TypeOfChange.Drop))
                            typeOfChanging |= TypeOfChange.Rowguid;

                        // A pair that differs but matched none of the cases above is rebuilt by
                        // Drop and Create.
                        if(typeOfChanging == TypeOfChange.None)
                        {
                            typeOfChanging |= TypeOfChange.Drop | TypeOfChange.Create;
                            if( computed)
                                typeOfChanging |= TypeOfChange.Computed;
                        }
                    }
                    else
                        typeOfChanging = TypeOfChange.None;
                }
                return typeOfChanging;
            }
        }
        
        /// <summary>
        /// If type definitions are similar.
        /// </summary>
        private bool TypedefsSimilar
        {
            get
            {
                // Blob columns are never treated as compatible in this check.
                return AreTypesCompatible(Column1, Column2, false);
            }
        }

        /// <summary>
        /// Checks whether the types of two columns are compatible.
        /// </summary>
        /// <param name="Column1">The first column.</param>
        /// <param name="Column2">The second column.</param>
        /// <param name="BlobsAreCompatible">If blob columns are treated as compatible.</param>
        /// <returns>true or false.</returns>
        internal static bool AreTypesCompatible(SqlColumn Column1, SqlColumn Column2, bool BlobsAreCompatible)
        {
            // The checks run in a fixed order. A computed column on either side rules out
            // compatibility. Identity on both sides makes the columns compatible whatever their
            // types, and identity on only one side makes them incompatible.
            if(Column1.IsComputed || Column2.IsComputed)
                return false;

            if(Column1.IsIdentity && Column2.IsIdentity)
                return true;
            if(Column1.IsIdentity != Column2.IsIdentity)
                return false;
            if(!BlobsAreCompatible)
            {
                if(Column1.IsBlob || Column2.IsBlob)
                    return false;
            }

            string col1name = Column1.NativeTypeName;
			string col2name = Column2.NativeTypeName;
            if( col1name == "timestamp" || col2name == "timestamp")   // timestamp is not settable and no need to be set from 
                return false;         // source to target as it is random number for each db
            
            // Equal native type names are compatible. Otherwise the result depends on whether
            // Column2's type converts implicitly to Column1's type; note the order of the two
            // arguments.
            if( col1name == col2name)
                return true;

            if( CastableDataTypes.AreImplicitDataTypes((SqlDataTypes)Column2.NativeTypeId, (SqlDataTypes)Column1.NativeTypeId) )
                return true;

            return false;
        }
	}
	#endregion
}
