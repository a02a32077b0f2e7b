using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Helper class that implements comparison logic
    /// </summary>
    static class ComparisonHelper
    {
        #region String constants

        private const string BIT = "bit";
        private const string INT = "int";
        private const string TINY_INT = "tinyint";
        private const string SMALL_INT = "smallint";
        private const string BIG_INT = "bigint";

        #endregion

        #region Internals

        /// <summary>
        /// Compares two subobject collections
        /// </summary>
        /// <param name="col1">The first collection</param>
        /// <param name="col2">The second collection</param>
        /// <param name="co">Comparison object that contains both subobject collections</param>
        /// <param name="comparer">Method for comparison of each two subobjects from different collections</param>
        /// <returns></returns>
        internal static bool IsSubObjectsCollectionsEqual(SubObjectsCollection col1, SubObjectsCollection col2, CatalogObject co,
            DelegateOnCompareSubObjects comparer)
        {
            // Each element of the first collection needs some match in the second, with equal
            // counts. Matches are not used up, so duplicates can pair with the same element. The
            // cost is quadratic.
            if (col1.Count != col2.Count)
                return false;

            foreach (SqlSubObject o1 in col1)
            {
                bool found = false;
                foreach (SqlSubObject o2 in col2)
                {
                    if (comparer(o1, o2, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two columns collections
        /// </summary>
        /// <param name="col1">The first collection</param>
        /// <param name="col2">The second collection</param>
        /// <param name="co">Comparison object that contains both columns collections</param>
        /// <param name="comparer">Method for comparison of each two columns from different collections</param>
        /// <returns></returns>
        internal static bool IsColumnsCollectionsEqual(ICollection col1, ICollection col2, CatalogObject co, DelegateOnCompareColumns comparer)
        {
            if (col1.Count != col2.Count)
                return false;

            foreach (IColumn col in col1)
            {
                bool found = false;
                foreach (IColumn col0 in col2)
                {
                    if (comparer(col, col0, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two columns collections
        /// </summary>
        /// <param name="col1">The first collection</param>
        /// <param name="col2">The second collection</param>
        /// <param name="co">Comparison object that contains both columns collections</param>
        /// <param name="comparer">Method for comparison of each two columns from different collections</param>
        /// <returns></returns>
        internal static bool IsColumnsCollectionsEqualEx(ColumnsCollection col1, ColumnsCollection col2, CatalogObject co, DelegateOnCompareColumnsEx comparer)
        {
            if (col1.Count != col2.Count)
                return false;

            foreach (IColumn col in col1)
            {
                bool found = false;
                foreach (IColumn col0 in col2)
                {
                    if (comparer(col, col0, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two columns collections only by column names
        /// </summary>
        /// <param name="col1">The first collection</param>
        /// <param name="col2">The second collection</param>
        /// <returns></returns>
        internal static bool IsColumnsNamesCollectionsEqual(ColumnsCollection col1, ColumnsCollection col2)
        {
            if (col1.Count != col2.Count)
                return false;

            foreach (IColumn col in col1)
            {
                bool found = false;
                foreach (IColumn col0 in col2)
                {
                    // The names are compared using the first column's case option.
                    if (string.Compare(col.Name, col0.Name, ((SqlSubObject)col).Formater.Options.IgnoreCaseInNames) == 0)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the two collections of table's event types
        /// </summary>
        /// <param name="col1">The first collection</param>
        /// <param name="col2">The second collection</param>
        /// <param name="co">Comparison object that contains both columns collections</param>
        /// <param name="comparer">Method for comparison of each two EventTypes from different collections</param>
        /// <returns></returns>
        internal static bool IsEventTypesCollectionsEqual(ICollection col1, ICollection col2, CatalogObject co, ScriptCompatibilityLevel scl, DelegateOnCompareColumns comparer)
        {
            // Event types not supported at the target level are removed from both sides before
            // counting. The counts are then compared on the filtered lists only.
            var compatibleCol1 = new List<IColumn>();
            var compatibleCol2 = new List<IColumn>();

            foreach (Sql2005EventType eventType in col1)
            {
                if (CompatibilityHelper.IsEventTypeCompatible(eventType, scl))
                {
                    compatibleCol1.Add(eventType);
                }
            }

            foreach (Sql2005EventType eventType in col2)
            {
                if (CompatibilityHelper.IsEventTypeCompatible(eventType, scl))
                {
                    compatibleCol2.Add(eventType);
                }
            }

            // An equal count is needed only after filtering. Two triggers that differ only in
            // unsupported events are equal.
            if (compatibleCol1.Count != compatibleCol2.Count)
                return false;

            foreach (IColumn col in compatibleCol1)
            {
                bool found = false;
                foreach (IColumn col0 in compatibleCol2)
                {
                    if (comparer(col, col0, co))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two columns
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsColumnsEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            IScriptFormatProvider fp = ((SqlSubObject)obj1).Formater;

            if (!fp.CaseOptedEqualNames(obj1.Name, obj2.Name))
                return false;

            // When neither column is a SqlColumn, the columns are equal once their names match.
            // When only one is, they differ.
            var col = obj1 as SqlColumn;
            var dif = obj2 as SqlColumn;

            // In some cases SqlColumn can not be casted properly.
            if (col == null && dif == null)
            {
                return true;
            }

            if (col == null || dif == null)
            {
                return false;
            }

            if (col.IsComputed != dif.IsComputed)
                return false;

            // Compare for calculated columns is different
            if (col.IsComputed)
            {
                if (!fp.CaseOptedEqualNormalizedBodies(col.ComputedText, dif.ComputedText))
                    return false;

                // The second clause is needed when Sql2020Plus does not rank at or above
                // Sql2005Plus in the enum. The 2005 checks must still run for it.
                if ((fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005) ||
                    (fp.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure))
                {
                    var col05 = col as Sql2005Column;
                    var dif05 = dif as Sql2005Column;
                    // A computed column compared at the 2005+ level must be the 2005 type on both
                    // sides, otherwise the columns differ.
                    if (col05 == null || dif05 == null)
                    {
                        return false;
                    }
                    if (col05.IsPersisted != dif05.IsPersisted)
                        return false;

                    // Compare IsNullable for persisted computed column only, because for non-persisted in script it isn't generated
                    if (col05.IsPersisted && col.IsNullable != dif.IsNullable)
                        return false;
                }
            }
            else
            {
                if (col.IsNullable != dif.IsNullable)
                    return false;
                if (fp.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure && col.IsRowGuidCol != dif.IsRowGuidCol)
                    return false;

                if (fp.Options.IgnoreUserDefinedDataTypes || (!col.HasUserType && !dif.HasUserType))
                {
                    // A collation difference is ignored for xml columns unless their type
                    // statements also differ. Non-xml columns differ on collation alone.
                    if (!fp.Options.IgnoreCollations && fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000 && col.Collation != dif.Collation)
                        if (col.NativeTypeName != "xml" && dif.NativeTypeName != "xml" ||
                            (col.NativeTypeName == "xml" || dif.NativeTypeName == "xml") && col.TypeStatement != dif.TypeStatement)
                            return false;

                    if (col.IsBlob != dif.IsBlob && col.TypeStatement != dif.TypeStatement)
                        return false;

                    // A difference in native type, precision or scale is forgiven when the full
                    // type statements are still the same text.
                    if (col.NativeTypeName != dif.NativeTypeName || (col.Precision != dif.Precision || col.Scale != dif.Scale))
                        if (col.TypeStatement != dif.TypeStatement)
                            return false;

                    if (!fp.Options.IgnoreIdentity)
                    {
                        if (col.IsIdentity == dif.IsIdentity)
                        {
                            if (!fp.Options.IgnoreIdentitySeedAndIncrement &&
                                (col.IdentIncr != dif.IdentIncr || col.IdentSeed != dif.IdentSeed))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                else
                {
                    // In the case of user defined types, compare them
                    if (fp.CompareStrings(col.UserTypeName, dif.UserTypeName, fp.Options.IgnoreCaseInNames) != 0)
                    {
                        ISqlObject t1 = co.CurrentProject.Database1.Catalog.GetObject(SqlObjClass.DataType, col.UserTypeId);
                        ISqlObject t2 = co.CurrentProject.Database2.Catalog.GetObject(SqlObjClass.DataType, dif.UserTypeId);

                        if (t1 != null && t2 != null)
                        {
                            if (fp.CompareStrings(t1.QualifiedName, t2.QualifiedName, fp.Options.IgnoreCaseInNames) != 0)
                                return false;
                        }
                        else if (col.UserTypeId == dif.UserTypeId && col.UserTypeId == 256)
                        {
                            // This returns true at once and skips the 2005, 2008 and 2016 property
                            // checks below.
                            return true;
                        }
                        else
                            return false;
                    }
                }

                // Compare 2005 column properties if possible
                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 ||
                    (fp.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure))
                {
                    var col05 = col as Sql2005Column;
                    var dif05 = dif as Sql2005Column;
                    // Any non-computed column compared at the 2005+ level must be the 2005 type on
                    // both sides.
                    if (col05 == null || dif05 == null)
                    {
                        return false;
                    }

                    if (fp.Options.IgnoreUserDefinedDataTypes || (!col.HasUserType && !dif.HasUserType))
                    {
                        if (col05.IsXmlDocument != dif05.IsXmlDocument)
                            return false;

                        if (!fp.CaseOptedEqualNames(col05.XmlCollectionName, dif05.XmlCollectionName))
                            return false;

                        // compare precisions only when type's is not lobs
                        if (col05.MaxLength != dif05.MaxLength && col05.TypeStatement != dif05.TypeStatement)
                            return false;
                    }

                    if (col05.IsPersisted != dif05.IsPersisted)
                        return false;
                }

                // Compare 2008 column properties if possible
                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
                {
                    var col08 = col as Sql2008Column;
                    var dif08 = dif as Sql2008Column;
                    if (col08 != null && dif08 != null)
                    {
                        if (col08.IsSparse != dif08.IsSparse)
                            return false;

                        if (col08.IsFilestream != dif08.IsFilestream)
                            return false;

                        if (col08.IsColumnSet != dif08.IsColumnSet)
                            return false;
                    }
                }

                // Compare Masked Columns if possible.
                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2016)
                {
                    var col16 = col as Sql2016Column;
                    var dif16 = dif as Sql2016Column;
                    if (col16 != null && dif16 != null)
                    {
                        if (col16.IsMasked != dif16.IsMasked)
                            return false;

                        // Masking functions are compared without regard to case. Null and empty
                        // are treated as the same.
                        if (string.Compare(col16.MaskingFunction, dif16.MaskingFunction, StringComparison.InvariantCultureIgnoreCase) !=
                            0)
                        {
                            if (!string.IsNullOrEmpty(col16.MaskingFunction) ||
                                !string.IsNullOrEmpty(dif16.MaskingFunction))
                                return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Conpares type declarations
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsTypeDefsEqual(IColumn obj1, IColumn obj2)
        {
            IScriptFormatProvider fp = ((SqlSubObject)obj1).Formater;

            var col = obj1 as SqlColumn;
            var dif = obj2 as SqlColumn;

            if (col == null && dif == null)
            {
                return true;
            }

            if (col == null || dif == null)
            {
                return false;
            }

            if (fp.Options.IgnoreUserDefinedDataTypes || (!col.HasUserType && !dif.HasUserType))
            {
                if (col.NativeTypeName != dif.NativeTypeName)
                    return false;

                // Decimal and numeric compare Precision in place of Length. Their Scale is checked
                // separately below.
                bool dataTypeIsDecimal = col.NativeTypeName == "decimal" || col.NativeTypeName == "numeric";
                if (SqlHelper.TypeHasLength(col.NativeTypeName))
                {
                    if (dataTypeIsDecimal)
                    {
                        if (col.Precision != dif.Precision)
                            return false;
                    }
                    else
                    {
                        if (col.Length != dif.Length)
                            return false;
                    }
                }
                    
                if (SqlHelper.TypeHasScale(col.NativeTypeName) && col.Scale != dif.Scale)
                    return false;
                
                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                {
                    var col05 = col as Sql2005Column;
                    var dif05 = dif as Sql2005Column;
                    if (col05 != null && dif05 != null)
                    {
                        if (col05.IsXmlDocument != dif05.IsXmlDocument)
                            return false;

                        if (!fp.CaseOptedEqualNames(col05.XmlCollectionName, dif05.XmlCollectionName))
                            return false;

                        if (col05.IsPersisted != dif05.IsPersisted)
                            return false;

                        // compare precisions only when type's is not lobs
                        if (SqlHelper.TypeHasLength(col.NativeTypeName) && !dataTypeIsDecimal && col05.MaxLength != dif05.MaxLength)
                            return false;
                    }

                    // Compare 2008 column properties if possible
                    if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
                    {
                        var col08 = obj1 as Sql2008Column;
                        var dif08 = obj2 as Sql2008Column;
                        if (col08 != null && dif08 != null)
                        {
                            if (col08.IsSparse != dif08.IsSparse)
                                return false;

                            if (col08.IsFilestream != dif08.IsFilestream)
                                return false;

                            if (col08.IsColumnSet != dif08.IsColumnSet)
                                return false;
                        }
                    }
                }
            }
            else
            {
                if (fp.CompareStrings(col.UserTypeName, dif.UserTypeName, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
                {
                    // Compare 2008 column properties if possible
                    var col08 = obj1 as Sql2008Column;
                    var dif08 = obj2 as Sql2008Column;
                    if (col08 != null && dif08 != null && col08.IsSparse != dif08.IsSparse)
                        return false;
                }
            }

            if (fp.Options.IgnoreIdentity == false && col.IsIdentity != dif.IsIdentity)
                return false;

            if (col.IsComputed != dif.IsComputed || col.IsNullable != dif.IsNullable)
                return false;

            // The computed text is compared exactly, including case and white space. This differs
            // from IsColumnsEqual, which compares normalized bodies.
            if (col.ComputedText != dif.ComputedText)
                return false;

            return true;
        }

        /// <summary>
        /// Compares column collections of two tabled objects
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsEqualColumns(ITabledObject t1, ITabledObject t2, CatalogObject co)
        {
            //Compare lengths of the both collections 
            if (!IsColumnsCollectionsEqual(t1.Columns, t2.Columns, co, IsColumnsEqual))
                return false;

            //Compare orders of columns if the user does not ignore this
            var fp = ((ISqlObject)t1).Formater;
            // Column order is compared as the joined name lists, so a permutation is caught here
            // even after the set comparison passed.
            if (!fp.Options.IgnoreColumnOrders && fp.CompareStrings(t1.Columns.NamesList, t2.Columns.NamesList, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Compares the assembly types
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsTypeDefsEqual(SqlDataType obj1, SqlDataType obj2)
        {
            if (obj1 == null && obj2 == null)
            {
                return true;
            }
            if (obj2 == null && obj1 != null || obj1 == null && obj2 != null)
            {
                return false;
            }

            if (obj1.NativeType != obj2.NativeType)
                return false;

            if (obj1.AllowNulls != obj2.AllowNulls)
                return false;

            if (obj1.Scale != obj2.Scale)
                return false;
            
            if (obj1.Precision != obj2.Precision)
                return false;
            
            var col05 = obj1 as Sql2005Type;
            var dif05 = obj2 as Sql2005Type;
            if (col05 != null && dif05 != null)
            {
                if (col05.AssemblyName != dif05.AssemblyName)
                    return false;

                if (col05.AssemblyClass != dif05.AssemblyClass)
                    return false;

                // MaxLength is skipped for fixed numeric types.
                if (SqlDataType.ClassNativeType(col05.NativeType, true) != ClassOfNativeType.NUMERIC_FIXED &&
                    col05.MaxLength != dif05.MaxLength)
                    return false;
            }

            
            return true;
        }

        /// <summary>
        /// Compares two columns collections for table comparison based on column mappings;
        /// first column matches to the first, second to the second ...
        /// </summary>
        /// <param name="cl1">The first collection</param>
        /// <param name="cl2">The second collection</param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsColumnNamesEqualAccordingMapping(ColumnsCollection cl1, ColumnsCollection cl2, CatalogTable co)
        {
            //Check if the collections have equal count
            if (cl1.Count != cl2.Count)
                return false;

            //Loop thru each column in collections and check on matching
            for (int i = 0; i < cl1.Count; i++)
            {
                IColumn col1 = cl1[i];
                IColumn col2 = cl2[i];
                //Check on null
                if (col1 != null && col2 != null)
                {
                    // Columns are paired by position. Each pair is accepted only when the first
                    // column's mapping points to the second column's name.
                    foreach (MatchedColumns mt in co.MatchedColumns.Values)
                    {
                        if (mt.InBoth)
                        {
                            //Check if we got the matched columns
                            if (string.Compare(mt.Column1.Name, col1.Name, co.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) != 0)
                                continue;

                            //Check if the second columns is matched with the current one
                            if (string.Compare(mt.Column2.Name, col2.Name, co.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) != 0)
                                return false;

                            //If index sort order in not ignored and two indexed objects are passed,
                            //check if the second indexes sort order is not same as the first one
                            if (!co.CurrentProject.Options.IgnoreIndexSortOrder)
                            {
                                ISqlIndexColumn col3 = col1 as ISqlIndexColumn;
                                ISqlIndexColumn dif3 = col2 as ISqlIndexColumn;
                                if (col3 != null && dif3 != null && col3.IsDescending != dif3.IsDescending)
                                    return false;
                            }

                            break;
                        }
                        //Check if the second object is not in the target object and its name is not marched
                        //with the desired or from the target
                        if (mt.InMaster)
                        {
                            //Ignore place where we check for first table columns that have same name as current second table column
                            //If this columns not marched
                            if (string.Compare(mt.Column1.Name, col1.Name, co.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) == 0)
                                return false;
                        }
                        //Check if the second object is from the target and this name is not matched
                        //with the desired or from the master
                        if (mt.InTarget)
                        {
                            //Ignore place where we check for second table columns that have same name as current first table column
                            //If this columns not marched
                            if (string.Compare(mt.Column2.Name, col2.Name, co.CurrentProject.Options.IgnoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) == 0)
                                return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Compares two column names based on column mapping
        /// </summary>
        /// <param name="c1">The first name</param>
        /// <param name="c2">The second name</param>
        /// <param name="values">Column mapping collection</param>
        /// <param name="ignoreCaseInNames"></param>
        /// <param name="columnsMatchedByDefault"></param>
        /// <returns></returns>
        internal static bool IsColumnNamesEqualAccordingMapping(string c1, string c2, ICollection/*MatchedColumns*/ values, bool ignoreCaseInNames, bool columnsMatchedByDefault)
        {
            if (c1 != null && c2 != null && values != null)
            {
                // When columns are matched by default, the mapping is skipped and the names are
                // compared directly.
                if (columnsMatchedByDefault)
                {
                    return string.Compare(c1, c2, ignoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) == 0;
                }

                // Seek for desired first column
                foreach (MatchedColumns mc in values)
                {
                    if (mc.InBoth)
                    {
                        if (string.Compare(mc.Column1.Name, c1, ignoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) == 0)
                        {
                            if (string.Compare(mc.Column2.Name, c2, ignoreCaseInNames ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) == 0)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            // A first name without an InBoth mapping entry never matches.
            return false;
        }

        /// <summary>
        /// Check equality of xml column used as column set
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        internal static bool IsXmlColumnSetEqual(Sql2008Table t1, Sql2008Table t2)
        {
            Sql2008Column f1 = null;
            Sql2008Column f2 = null;

            foreach (Sql2008Column col in t1.Columns)
            {
                if(col.IsColumnSet)
                {
                    f1 = col;
                    break;
                }
            }

            foreach (Sql2008Column col in t2.Columns)
            {
                if(col.IsColumnSet)
                {
                    f2 = col;
                    break;
                }
            }

            if(f1 == null && f2 == null)
            {
                return true;
            }
            if(f1 == null || f2 == null)
            {
                return false;
            }

            var fp = t1.Formater;
            
            return fp.CompareStrings(f1.Name, f2.Name, fp.Options.IgnoreCaseInNames) == 0;
            
        }

        /// <summary>
        /// Compares two extended properties based on their order and/or names.
        /// </summary>
        /// <param name="obj1">The first object.</param>
        /// <param name="obj2">The second object.</param>
        /// <param name="co">The comparison object in which comparison is done.</param>
        internal static bool IsExPropertiesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var prop1 = obj1 as SqlExProperty;
            var prop2 = obj2 as SqlExProperty;

            if (prop1 == null && prop2 == null)
                return true;

            // A property flagged as ignored for scripting is equal to a missing property or
            // another ignored one. Only the first object's flag is examined.
            if(prop1.IgnorePropertyForScript)
            {
                if (prop2 == null || prop2 != null && prop2.IgnorePropertyForScript)
                {
                    return true;
                }
            }

            if ((prop2 == null && prop1 != null) || (prop1 == null && prop2 != null))
                return false;

            IScriptFormatProvider fp = obj1.Formater;

            // Those cases which should ignore extended properties
            if (fp.Options.IgnoreExtendedProperties)
                return true;

            // Check schema
            if (fp.CompareStrings(prop1.Name, prop2.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            if (!IsSchemasEqual(prop1, prop2))
                return false;

            // Values are compared through their string form. This means an empty value and a null
            // value do not match.
            string s1 = prop1.Value.ToString();
            string s2 = prop2.Value.ToString();

            if(fp.Options.IgnoreSpace)
            {
                BodiesHelper.ReduceBlanks(fp, ref s1);
                BodiesHelper.TrimLastCr(s1);
                BodiesHelper.ReduceBlanks(fp, ref s2);
                BodiesHelper.TrimLastCr(s2);
            }

            //Check two values
            return
                IsObjectsEqual(prop1.FormatedLevel1Type, prop2.FormatedLevel1Type) &&
                IsObjectsEqual(prop1.FormatedLevel1Name, prop2.FormatedLevel1Name, prop1.Formater.Options.IgnoreCaseInNames) &&
                IsObjectsEqual(prop1.Level2Type, prop2.Level2Type) &&
                IsObjectsEqual(prop1.Level2Name, prop2.Level2Name, prop1.Formater.Options.IgnoreCaseInNames) &&
                IsObjectsEqual(s1, s2);
        }

        /// <summary>
        /// Compares two objects
        /// </summary>
        /// <param name="obj1">The first object</param>
        /// <param name="obj2">The second object</param>
        /// <returns></returns>
        private static bool IsObjectsEqual(object obj1, object obj2)
        {
            return IsObjectsEqual(obj1, obj2, false);
        }

        /// <summary>
        /// Compares two objects
        /// </summary>
        /// <param name="obj1">The first object</param>
        /// <param name="obj2">The second object</param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        private static bool IsObjectsEqual(object obj1, object obj2, bool ignoreCase)
        {
            if (obj1 == obj2)
                return true;
            if (obj1 != null && obj2 != null)
            {
                if (ignoreCase)
                    return obj1.ToString().ToLower(CultureInfo.InvariantCulture) == obj2.ToString().ToLower(CultureInfo.InvariantCulture);
                else
                    return obj1.ToString() == obj2.ToString();
            }

            return false;
        }

        /// <summary>
        /// Compares schemas used in extended properties
        /// </summary>
        /// <param name="prop1">The first object</param>
        /// <param name="prop2">The second object</param>
        /// <returns></returns>
        private static bool IsSchemasEqual(SqlExProperty prop1, SqlExProperty prop2)
        {
            //Compare the type
            if (!IsObjectsEqual(prop1.FormatedLevel0Type, prop2.FormatedLevel0Type))
                return false;

            //Check names
            if (!IsObjectsEqual(prop1.FormatedLevel0Name, prop2.FormatedLevel0Name))
            {
                // When the level-0 names differ, USER and SCHEMA properties are still equal when
                // each side's name is the owner of its own parent object. That is the case under
                // owner mapping.
                switch (prop1.Level0Type as string)
                {
                    //For objects in database check their owners
                    case "USER":
                    case "SCHEMA":
                        {
                            string owner1 = prop1.Level0Name as string;
                            string owner2 = prop2.Level0Name as string;
                            
                            if (owner1 != null && owner2 != null)
                            {
                                if (owner1 != prop1.Parent.Owner || owner2 != prop2.Parent.Owner)
                                    return false;
                            }
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares two collections of the subobjects
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsPermissionsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var perm1 = (obj1 as SqlPermission);
            var perm2 = (obj2 as SqlPermission);

            if (perm1 == null && perm2 == null)
                return true;
            if ((perm1 == null && perm2 != null) || (perm1 != null && perm2 == null))
                return false;

            //Those cases which should ignore permissions
            if (obj1.Formater.Options.IgnorePermissions)
                return true;

            //Check permision types
            if (perm1.PermissionStateText != perm2.PermissionStateText)
                return false;

            if (perm1.PermissionTypeText != perm2.PermissionTypeText)
                return false;

            //Check user names
            if (perm1.Formater.Options.IgnoreCaseInNames)
            {
                if (perm1.UserName.ToUpper(CultureInfo.InvariantCulture) != perm2.UserName.ToUpper(CultureInfo.InvariantCulture))
                    return false;
            }
            else
            {
                if (perm1.UserName != perm2.UserName)
                    return false;
            }

            //Check columns list
            if (perm1.ColumnsList != perm2.ColumnsList)
                return false;

            return true;
        }

        /// <summary>
        /// Compares two collections of indexes
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsIndexesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var ind1 = (obj1 as SqlIndex);
            var ind2 = (obj2 as SqlIndex);

            // Those cases when two null indexes are passed
            if (ind1 == null && ind2 == null)
                return true;

            // Either argument supplies the formatter. Both are of the same run, so the options are
            // shared. The two-null case has already returned, so at least one of them is non-null.
            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore indexes
            if (fp.Options.IgnoreIndexes)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if (ind1 == null || ind2 == null)
                return false;

            if (ind1.IsDisabled != ind2.IsDisabled)
                return false;

            if (!fp.Options.IgnoreIndexesName)
                if (fp.CompareStrings(ind1.Name, ind2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

            var ind12 = ind1 as Sql2012Index;
            var ind22 = ind2 as Sql2012Index;

            var ind12_IsColumnstoreIndex = false;
            var ind22_IsColumnstoreIndex = false;

            if (ind12 != null) { ind12_IsColumnstoreIndex = ind12.IsColumnstoreIndex; }
            if (ind22 != null) { ind22_IsColumnstoreIndex = ind22.IsColumnstoreIndex; }

            // When both indexes are clustered columnstore, the column list is not compared.
            // Columnstore and non-columnstore indexes of other kinds still compare their key
            // columns.
            if ((ind1.IsClustered && ind12_IsColumnstoreIndex && ind2.IsClustered && ind22_IsColumnstoreIndex) == false)
            {
                if (fp.CompareStrings(ind1.ColList, ind2.ColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }
            

            // Those ones when can investigate SQL 2008
            var ind08_1 = ind1 as Sql2008Index;
            var ind08_2 = ind2 as Sql2008Index;
            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2 && (ind08_1 != null) && (ind08_2 != null))
            {
                // Compare for spatial indexes
                if (ind08_1.IsSpatialIndex != ind08_2.IsSpatialIndex)
                    return false;

                // For spatial indexes, every relevant option is compared in this block, which then
                // returns. The general checks after it are never reached for them.
                if (ind08_1.IsSpatialIndex )
                {
                    // Compare parent's properties if necessary
                    if (!fp.Options.IgnoreFillfactor && ind08_1.FillFactor != ind08_2.FillFactor)
                        return false;
                    if (!fp.Options.IgnoreIndexLock)
                    {
                        if (ind08_1.AllowRowLocks != ind08_2.AllowRowLocks)
                            return false;
                        if (ind08_1.AllowPageLocks != ind08_2.AllowPageLocks)
                            return false;
                    }
                    if (!fp.Options.IgnoreSecondaryAttributes)
                    {
                        if (ind08_1.IsPadIndex != ind08_2.IsPadIndex)
                            return false;
                        if (ind08_1.IgnoreDupKeys != ind08_2.IgnoreDupKeys)
                            return false;
                        if (ind08_1.NoRecompute != ind08_2.NoRecompute)
                            return false;
                    }
                    if (!fp.Options.IgnoreFileGroups)
                    {
                        if (!fp.CaseOptedEqualNames(ind08_1.FileGroupStatement, ind08_2.FileGroupStatement))
                            return false;
                    }

                    // Compare spatial index's properties
                    if (!ind08_1.SpatialIndexType.Equals(ind08_2.SpatialIndexType))
                        return false;
                    if (ind08_1.BoundingBoxXMin != ind08_2.BoundingBoxXMin ||
                        ind08_1.BoundingBoxYMin != ind08_2.BoundingBoxYMin ||
                        ind08_1.BoundingBoxXMax != ind08_2.BoundingBoxXMax ||
                        ind08_1.BoundingBoxYMax != ind08_2.BoundingBoxYMax)
                    {
                        return false;
                    }
                    if (ind08_1.CellsPerObject != ind08_2.CellsPerObject)
                        return false;
                    // Grid densities are compared as strings using the current culture.
                    if (String.Compare(ind08_1.Level1Grid, ind08_2.Level1Grid, StringComparison.CurrentCulture) != 0 ||
                        String.Compare(ind08_1.Level2Grid, ind08_2.Level2Grid, StringComparison.CurrentCulture) != 0 ||
                        String.Compare(ind08_1.Level3Grid, ind08_2.Level3Grid, StringComparison.CurrentCulture) != 0 ||
                        String.Compare(ind08_1.Level4Grid, ind08_2.Level4Grid, StringComparison.CurrentCulture) != 0)
                    {
                        return false;
                    }

                    // Compare 2012 properties
                    if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012 &&
                        ind12 != null && ind22 != null)
                    {
                        if (ind12.UsedAutoGrid != ind22.UsedAutoGrid)
                            return false;
                        if (ind12.IsColumnstoreIndex != ind22.IsColumnstoreIndex)
                            return false;
                    }

                    return true;
                }

                // Non-spatial 2008 indexes compare compression and filter here. They then go on to
                // the general checks.
                if (!IsDataCompressionOptionEqual(ind08_1.PhysicalPartitions, ind08_2.PhysicalPartitions, ind08_2.Formater))
                    return false;

                if (ind08_1.HasFilter != ind08_2.HasFilter)
                    return false;

                if (ind08_1.HasFilter && ind08_2.HasFilter &&
                    !ind08_1.Formater.CaseOptedEqualNormalizedBodies(ind08_1.FilterDefinition, ind08_2.FilterDefinition))
                    return false;
            }

            // Compare parent's properties if necessary
            if (ind1.IsClustered != ind2.IsClustered)
                return false;
            if (ind1.IsUnique != ind2.IsUnique)
                return false;

            if (!fp.Options.IgnoreFileGroups)
            {
                // For the Sql2020Plus level, file group, fill factor and pad index are skipped.
                // The same level exemption appears for columns, keys and uniques.
                if (fp.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure &&
                    !fp.CaseOptedEqualNames(ind1.FileGroupStatement, ind2.FileGroupStatement))
                    return false;
            }
            if (!fp.Options.IgnoreFillfactor)
            {
                if (fp.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure &&
                    ind1.FillFactor != ind2.FillFactor)
                    return false;
            }
            if (!fp.Options.IgnoreSecondaryAttributes)
            {
                if (fp.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure &&
                    ind1.IsPadIndex != ind2.IsPadIndex)
                    return false;
                if (ind1.IgnoreDupKeys != ind2.IgnoreDupKeys)
                    return false;
                if (ind1.NoRecompute != ind2.NoRecompute)
                    return false;
            }

            var ind1_05 = ind1 as Sql2005Index;
            var ind2_05 = ind2 as Sql2005Index;

            // Those ones when can investigate SQL 2005
            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 && (ind1_05 != null) && (ind2_05 != null))
            {
                // Compare 2005 properties
                if (!IsColumnsNamesCollectionsEqual(ind1_05.IncludedColumns, ind2_05.IncludedColumns))
                    return false;

                // The included columns are first compared as a set, which always happens. Their
                // order is then also compared unless column order is ignored.
                if(!fp.Options.IgnoreColumnOrders && fp.CompareStrings(ind1_05.IncludedColList, ind2_05.IncludedColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

                if (!fp.Options.IgnoreFillfactor)
                    if (ind1_05.FillFactor != ind2_05.FillFactor)
                        return false;

                if(!fp.Options.IgnoreSecondaryAttributes)
                {
                    if(ind1_05.IsPadIndex != ind2_05.IsPadIndex)
                        return false;
                    if (ind1_05.IgnoreDupKeys != ind2_05.IgnoreDupKeys)
                        return false;
                    if (ind1_05.NoRecompute != ind2_05.NoRecompute)
                        return false;
                }

                var ind0_05 = ind1 as Sql2012Index;
                var ind02_05 = ind2 as Sql2012Index;

                // Lock settings are compared only when neither index is columnstore.
                if ((ind0_05 == null || ind0_05.IsColumnstoreIndex == false) &&
                    (ind02_05 == null || ind02_05.IsColumnstoreIndex == false))
                {
                    if (!fp.Options.IgnoreIndexLock)
                    {
                        if (ind1_05.AllowRowLocks != ind2_05.AllowRowLocks)
                            return false;
                        if (ind1_05.AllowPageLocks != ind2_05.AllowPageLocks)
                            return false;
                    }
                }

                var ind1_2014 = ind1 as Sql2014Index;
                var ind2_2014 = ind2 as Sql2014Index;

                // Those ones when can investigate SQL 2014
                if (ind1_2014 != null && ind2_2014 != null)
                {
                    // Compare 2014 properties
                    if (ind1_2014.IsHashIndex != ind2_2014.IsHashIndex)
                        return false;

                    if (ind1_2014.BucketCount != ind2_2014.BucketCount)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the data compression types of two tables
        /// </summary>
        /// <param name="physicalPartitions1"></param>
        /// <param name="physicalPartitions2"></param>
        /// <param name="formater"></param>
        /// <returns></returns>
        internal static bool IsDataCompressionOptionEqual(SubObjectsCollection physicalPartitions1, SubObjectsCollection physicalPartitions2, IScriptFormatProvider formater)
        {
            // File-group ignoring also switches off the data compression comparison.
            if (formater.Options.IgnoreFileGroups)
                return true;

            // Partitions are grouped by compression name, upper-cased, into sets of partition
            // numbers. The order of the partitions does not matter. Example: {PAGE:[1,2]} matches
            // {PAGE:[2,1]}.
            var compressionDict1 = new Dictionary<string, List<int>>();
            var compressionDict2 = new Dictionary<string, List<int>>();

            foreach (Sql2008Partition partition in physicalPartitions1)
            {
                string key = partition.DataCompression.ToUpper(CultureInfo.InvariantCulture);

                if (compressionDict1.ContainsKey(key))
                {
                    compressionDict1[key].Add(partition.PartitionNumber);
                }
                else
                {
                    List<int> list = new List<int>();

                    list.Add(partition.PartitionNumber);
                    compressionDict1.Add(key, list);
                }
            }

            foreach (Sql2008Partition partition in physicalPartitions2)
            {
                string key = partition.DataCompression.ToUpper();

                if (compressionDict2.ContainsKey(key))
                {
                    compressionDict2[key].Add(partition.PartitionNumber);
                }
                else
                {
                    List<int> list = new List<int>();

                    list.Add(partition.PartitionNumber);
                    compressionDict2.Add(key, list);
                }
            }

            // A collection where every partition is "NONE" is cleared. This makes it equal to an
            // empty one. Example: partitions 1 and 2 both NONE on one side and no partitions on
            // the other give two empty maps, so the result is true.
            if (compressionDict1.Count == 1 && compressionDict1.ContainsKey("NONE"))
                compressionDict1.Clear();

            if (compressionDict2.Count == 1 && compressionDict2.ContainsKey("NONE"))
                compressionDict2.Clear();

            if (compressionDict1.Count != compressionDict2.Count)
                return false;

            foreach (string key in compressionDict1.Keys)
            {
                if (!compressionDict2.ContainsKey(key))
                    return false;

                List<int> list1 = compressionDict1[key];
                List<int> list2 = compressionDict2[key];

                if (list1.Count != list2.Count)
                    return false;

                // Membership is checked with the counts already equal. Duplicate numbers in one
                // list could still match a list with different contents, for example [1,1] against
                // [1,2].
                foreach (int p1 in list1)
                {
                    bool found = false;
                    foreach (int p2 in list2)
                    {
                        if (p1 == p2)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares two extended properties based on the whole object
        /// </summary>
        /// 
        /// <param name="obj1">The first object.</param>
        /// <param name="obj2">The second object.</param>
        /// <param name="co">The comparison object, in which comparison is done.</param>
        /// <returns>Returns <c>true</c> if objects are equal; otherwise returns <c>false</c>.</returns>
        internal static bool IsStatisticsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var stat1 = (obj1 as SqlStatistics);
            var stat2 = (obj2 as SqlStatistics);

            // Those cases when two null statistics are passed
            if (stat1 == null && stat2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore statistics
            if (fp.Options.IgnoreStatistics)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((stat1 == null && stat2 != null) || (stat1 != null && stat2 == null))
                return false;

            // Statistics must match by name and ordered column list.
            if (fp.CompareStrings(stat1.Name, stat2.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            if (stat1.Columns.Count != stat2.Columns.Count)
                return false;

            if (fp.CompareStrings(stat1.Columns.ColList, stat2.Columns.ColList, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            // Those ones when can investigate SQL 2014
            var stat1_2014 = stat1 as Sql2014Statistics;
            var stat2_2014 = stat2 as Sql2014Statistics;

            if (stat1_2014 != null && stat2_2014 != null)
            {
                // Compare 2014 properties
                if (stat1_2014.NoRecompute != stat2_2014.NoRecompute)
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Compares two primary keys of each table
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsPrimaryKeysEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var pk1 = (obj1 as SqlPrimaryKey);
            var pk2 = (obj2 as SqlPrimaryKey);

            //Those cases when two null primary keys are passed
            if (pk1 == null && pk2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore primary keys
            if (fp.Options.IgnorePrimaryKeys)
                return true;

            //If one of passed objects is null, two objects aren't equal
            if ((pk1 == null && pk2 != null) || (pk1 != null && pk2 == null))
                return false;

            //Check name
            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CompareStrings(pk1.Name, pk2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

            //Check column names
            CatalogTable ct = co as CatalogTable;

            //If the passed object is not catalog table check column names without marking
            if (ct == null)
            {
                if (fp.CompareStrings(pk1.ColList, pk2.ColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }
            else
            {
                // For tables, primary key columns are checked through the column mapping, which
                // allows renamed columns.
                if (!IsColumnNamesEqualAccordingMapping(pk1.Columns, pk2.Columns, ct))
                    return false;
            }

            //Check other proeprties
            if (pk1.IsClustered != pk2.IsClustered)
                return false;

            // This repeats the name check above using the formatter's case rule.
            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CaseOptedEqualNames(pk1.Name, pk2.Name) == false)
                    return false;

            if (!fp.Options.IgnoreFileGroups)
            {
                if (fp.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure &&
                    fp.CaseOptedEqualNames(pk1.FileGroupStatement, pk2.FileGroupStatement) == false)
                    return false;
            }
            if (!fp.Options.IgnoreFillfactor)
                if (pk1.FillFactor != pk2.FillFactor)
                    return false;

            //Check 2005 properties if any
            var pk1_05 = pk1 as Sql2005PrimaryKey;
            var pk2_05 = pk2 as Sql2005PrimaryKey;
            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 && (pk1_05 != null) && (pk2_05 != null) && !fp.Options.IgnoreIndexLock)
            {
                if (pk1_05.AllowRowLocks != pk2_05.AllowRowLocks)
                    return false;
                if (pk1_05.AllowPageLocks != pk2_05.AllowPageLocks)
                    return false;
            }

            //Check 2008 properties if any
            var pk1_08 = pk1 as Sql2008PrimaryKey;
            var pk2_08 = pk2 as Sql2008PrimaryKey;
            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2 && (pk1_08 != null) && (pk2_08 != null))
            {
                if (!IsDataCompressionOptionEqual(pk1_08.PhysicalPartitions, pk2_08.PhysicalPartitions, pk2_08.Formater))
                    return false;
            }

            // Those ones when can investigate SQL 2014
            var pk1_2014 = pk1 as Sql2014PrimaryKey;
            var pk2_2014 = pk2 as Sql2014PrimaryKey;

            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 && pk1_2014 != null && pk2_2014 != null)
            {
                // Compare 2014 properties
                if (pk1_2014.IsHashIndex != pk2_2014.IsHashIndex)
                    return false;

                // The bucket count matters only for hash primary keys.
                if (pk1_2014.IsHashIndex && 
                    pk1_2014.BucketCount != pk2_2014.BucketCount)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two primary keys of each table -- exclusively for comparing the inherited data types
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsPrimaryKeysDataTypeEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var pk1 = (obj1 as SqlPrimaryKey);
            var pk2 = (obj2 as SqlPrimaryKey);

            //Those cases when two null primary keys are passed
            if (pk1 == null && pk2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore primary keys
            if (fp.Options.IgnorePrimaryKeys)
                return true;

            //If one of passed objects is null, two objects aren't equal
            if ((pk1 == null && pk2 != null) || (pk1 != null && pk2 == null))
                return false;

            //Check name
            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CompareStrings(pk1.Name, pk2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

            //Check column names
            CatalogTable ct = co as CatalogTable;

            //If the passed object is not catalog table check column names without marking
            if (ct == null)
            {
                if (fp.CompareStrings(pk1.ColList, pk2.ColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }
            else
            {
                if (!IsColumnNamesEqualAccordingMapping(pk1.Columns, pk2.Columns, ct))
                    return false;
            }

            //Check other proeprties
            if (pk1.IsClustered != pk2.IsClustered)
                return false;

            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CaseOptedEqualNames(pk1.Name, pk2.Name) == false)
                    return false;

            //Check 2014 properties if any
            var pk1_2014 = pk1 as Sql2014PrimaryKey;
            var pk2_2014 = pk2 as Sql2014PrimaryKey;

            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2014 && pk1_2014 != null && pk2_2014 != null)
            {
                // Compare 2014 properties
                if (pk1_2014.IsHashIndex != pk2_2014.IsHashIndex)
                    return false;

                if (pk1_2014.IsHashIndex &&
                    pk1_2014.BucketCount != pk2_2014.BucketCount)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two unique constraints
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsUniquesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var un1 = (obj1 as SqlUnique);
            var un2 = (obj2 as SqlUnique);
            // Those cases when two null uniques are passed
            if (un1 == null && un2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore uniques
            if (fp.Options.IgnoreUniques)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((un1 == null && un2 != null) || (un1 != null && un2 == null))
                return false;

            // Check name
            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CompareStrings(un1.Name, un2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

            // Compare column names
            CatalogTable ct = co as CatalogTable;

            //If the passed object of type catalog table
            if (ct != null)
            {
                if (!IsColumnNamesEqualAccordingMapping(un1.Columns, un2.Columns, ct))
                    return false;
            }
            else
            {
                // Check column names
                if (fp.CompareStrings(un1.Columns.ColList, un2.Columns.ColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }

            // Compare properties
            if (un1.IsClustered != un2.IsClustered)
                return false;

            if (!fp.Options.IgnoreFileGroups)
            {
                if (fp.Options.ScriptCompatibility != ScriptCompatibilityLevel.SqlAzure &&
                    !fp.CaseOptedEqualNames(un1.FileGroupStatement, un2.FileGroupStatement))
                    return false;
            }
            if (!fp.Options.IgnoreFillfactor)
            {
                if (un1.FillFactor != un2.FillFactor)
                    return false;
            }
            if (!fp.Options.IgnoreWithNoCheck && un1.WithNoCheck != un2.WithNoCheck)
                return false;

            return true;
        }


        /// <summary>
        /// Compares two collections of xml indexes
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool Is2005XmlIndexesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var x1 = (obj1 as Sql2005XmlIndex);
            var x2 = (obj2 as Sql2005XmlIndex);

            if ((x1 == null && x2 == null))
                return true;

            var fp = (obj1 ?? obj2).Formater;

            if (fp.Options.IgnoreIndexes)
                return true;

            if ((x1 == null && x2 != null) || (x1 != null && x2 == null))
                return false;

            // Check the general index properties
            if (!IsIndexesEqual(obj1, obj2, co))
                return false;

            // Check the supporting properties
            if (fp.CompareStrings(x1.ColumnName, x2.ColumnName, fp.Options.IgnoreCaseInNames) != 0)
                return false;
            if (x1.IsPrimary != x2.IsPrimary)
                return false;
            // The secondary type and the parent xml index apply only to secondary xml indexes.
            if (!x1.IsPrimary)
            {
                if (x1.SecondaryType != x2.SecondaryType)
                    return false;
                if (fp.CompareStrings(x1.UsingXmlIndexName, x2.UsingXmlIndexName, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares two foreign keys of each table
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsForeignKeysEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var fk1 = (obj1 as SqlForeignKey);
            var fk2 = (obj2 as SqlForeignKey);

            // Those cases when two null foreign keys are passed
            if (fk1 == null && fk2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore foreign keys
            if (fp.Options.IgnoreForeignKeys)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((fk1 == null && fk2 != null) || (fk1 != null && fk2 == null))
                return false;

            var ct = co as CatalogTable;

            // Check name
            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CompareStrings(fk1.Name, fk2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            if (ct == null)
            {
                // Check column names if the passed object is not catalog table
                if (fp.CompareStrings(fk1.FKColumns.ColList, fk2.FKColumns.ColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
                if (fp.CompareStrings(fk1.RefColumns.ColList, fk2.RefColumns.ColList, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }
            else
            {
                // Otherwise check column names based on mapping
                if (!IsColumnNamesEqualAccordingMapping(fk1.FKColumns, fk2.FKColumns, ct))
                    return false;

                // To compare Ref columns, we have to find matched tables

                bool found = false;
                // Referenced columns can be mapped only through the table pairing found in the
                // project structure. If the two referenced tables are not a matched pair, the keys
                // differ.
                foreach (CatalogTable m in ct.CurrentProject.Structure.CollectionByType(SqlObjClass.Table))
                {
                    if (m.InBoth)
                    {
                        //Check mapping between Ref tables
                        if (m.Table1 == fk1.RefTable && m.Table2 == fk2.RefTable)
                        {
                            if (!IsColumnNamesEqualAccordingMapping(fk1.RefColumns, fk2.RefColumns, m))
                                return false;

                            found = true;
                            break;
                        }
                    }
                }

                //If two Ref tables aren't matched found foreign keys aren't equal
                if (!found)
                    return false;
            }

            // Compare Ref table's names (foreign keys will be realized throw extraction queue)
            string fqn1 = fk1.RefTable.Formater.BuildQualifiedName(fk1.RefTable.Owner, fk1.RefTable.Name);
            string fqn2 = fk2.RefTable.Formater.BuildQualifiedName(fk2.RefTable.Owner, fk2.RefTable.Name);
            
            // Differing qualified names are still accepted when the table names match and one
            // side's owner equals the other side's mapped owner, in either direction. Both mapped
            // owners must be set for this to apply.
            if (!fp.CaseOptedEqualNames(fqn1, fqn2))
            {
                if (!fp.CaseOptedEqualNames(fk1.RefTable.Name, fk2.RefTable.Name))
                {
                    return false;
                }
                
                if (fk2.RefTable.MappedOwner == null || fk1.RefTable.MappedOwner == null)
                {
                    return false;
                }

                var match = fp.CaseOptedEqualNames(fk1.RefTable.Owner, fk2.RefTable.MappedOwner) ||
                            fp.CaseOptedEqualNames(fk1.RefTable.MappedOwner, fk2.RefTable.Owner);

                if (!match)
                {
                    return false;
                }

            }

            if (!fp.Options.IgnoreForeignKeysActions)
            {
                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                {
                    if (fk1.DeleteCascade != fk2.DeleteCascade)
                        return false;
                    if (fk1.UpdateCascade != fk2.UpdateCascade)
                        return false;
                    if (fk1.DeleteActionType != fk2.DeleteActionType)
                        return false;
                    if (fk1.UpdateActionType != fk2.UpdateActionType)
                        return false;
                }
                else if (fk1.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
                {
                    // Below the 2005 level, a cascade counts only when its action type is neither
                    // 2 nor 3. This gives one flag per side that is compared in place of the full
                    // action type.
                    var del1 = (fk1.DeleteCascade &&
                        fk1.DeleteActionType != 2 &&
                        fk1.DeleteActionType != 3);

                    var del2 = (fk2.DeleteCascade &&
                        fk2.DeleteActionType != 2 &&
                        fk2.DeleteActionType != 3);

                    if (del1 != del2)
                        return false;

                    var upd1 = (fk1.UpdateCascade &&
                       fk1.UpdateActionType != 2 &&
                       fk1.UpdateActionType != 3);

                    var upd2 = (fk2.UpdateCascade &&
                       fk2.UpdateActionType != 2 &&
                       fk2.UpdateActionType != 3);

                    if (upd1 != upd2)
                        return false;
                }
            }
            if (!fp.Options.IgnoreWithNoCheck && fk1.WithNoCheck != fk2.WithNoCheck)
                return false;
            if (!fp.Options.IgnoreNotForReplication && fk1.NotForReplication != fk2.NotForReplication)
                return false;
            if (!fp.Options.IgnoreEnabledState && fk1.IsDisabled != fk2.IsDisabled)
                return false;

            return true;
        }

        /// <summary>
        /// Compares two foreign keys of each database
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsReferencesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var fk1 = (obj1 as SqlReference);
            var fk2 = (obj2 as SqlReference);
            // Those cases when two null foreign keys are passed
            if (fk1 == null && fk2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore foreign keys
            if (fp.Options.IgnoreForeignKeys)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((fk1 == null && fk2 != null) || (fk1 != null && fk2 == null))
                return false;
            // Check name
            if (!fp.Options.IgnoreConstraintNames)
                if (fp.CompareStrings(fk1.Name, fk2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            // Check column names if the passed object is not catalog table
            if (fp.CompareStrings(fk1.FKColumns.ColList, fk2.FKColumns.ColList, fp.Options.IgnoreCaseInNames) != 0)
                return false;
            if (fp.CompareStrings(fk1.RefColumns.ColList, fk2.RefColumns.ColList, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            // Compare Ref table's names (foreign keys will be realized throw extraction queue)
            if (!fp.CaseOptedEqualNames(fk1.FKTable.QualifiedName, fk2.FKTable.QualifiedName))
                return false;

            if (!fp.Options.IgnoreForeignKeysActions)
            {
                // For references, the cascade flags are compared from the 2000 level up. The
                // action types are added only at 2005 and above.
                if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2000)
                {
                    if (fk1.DeleteCascade != fk2.DeleteCascade)
                        return false;
                    if (fk1.UpdateCascade != fk2.UpdateCascade)
                        return false;
                    if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
                    {
                        if (fk1.DeleteActionType != fk2.DeleteActionType)
                            return false;
                        if (fk1.UpdateActionType != fk2.UpdateActionType)
                            return false;
                    }
                }
            }
            if (!fp.Options.IgnoreWithNoCheck && fk1.WithNoCheck != fk2.WithNoCheck)
                return false;
            if (!fp.Options.IgnoreNotForReplication && fk1.NotForReplication != fk2.NotForReplication)
                return false;

            return true;
        }

        /// <summary>
        /// Compares two fulltext indexes of each table
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsFulltextIndexesEqual(SqlSubObject obj1, SqlSubObject obj2)
        {
            var fi1 = (obj1 as SqlFulltextIndex);
            var fi2 = (obj2 as SqlFulltextIndex);

            // Those cases when two null fulltext indexes are passed
            if (fi1 == null && fi2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore full-text index
            if (fp.Options.IgnoreFullTextIndexes)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((fi1 == null && fi2 != null) || (fi1 != null && fi2 == null))
                return false;

            //Check name
            if (!fp.Options.IgnoreIndexesName)
                if (fp.CompareStrings(fi1.Name, fi2.Name, fp.Options.IgnoreCaseInNames) != 0)
                    return false;

            //Check column names
            if (fp.CompareStrings(fi1.ColList, fi2.ColList, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            //Check names of unique index
            if ((fi1.UniqueIndex == null && fi2.UniqueIndex != null) || (fi1.UniqueIndex != null && fi2.UniqueIndex == null))
                return false;
            // Catalog names are compared only when both sides have a catalog. A one-sided catalog
            // is not a difference.
            if (fi1.UniqueIndex != null && fi2.UniqueIndex != null && fp.CompareStrings(fi1.UniqueIndex.Name, fi2.UniqueIndex.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            //Check catalog name
            if (fi1.FulltextCatalog != null && fi2.FulltextCatalog != null &&
                fp.CompareStrings(fi1.FulltextCatalog.Name, fi2.FulltextCatalog.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            //Check for 2005 only
            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                var fiChange1 = fi1 as Sql2005FulltextIndex;
                var fiChange2 = fi2 as Sql2005FulltextIndex;
                if (fiChange1 != null && fiChange2 != null && fiChange1.ChangeTrackingStateText != fiChange2.ChangeTrackingStateText)
                    return false;
            }

            //Check for 2012 only
            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
            {
                var fiChange1 = fi1 as Sql2012FulltextIndex;
                var fiChange2 = fi2 as Sql2012FulltextIndex;
                if (fiChange1 != null && fiChange2 != null && !fi1.Formater.CaseOptedEqualNames(fiChange1.SearchPropertyListName, fiChange2.SearchPropertyListName))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Compares parameters in the parent's parameter collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsParametersEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            var parm1 = (obj1 as SqlParameter);
            var parm2 = (obj2 as SqlParameter);

            // Those cases when two null parameters are passed
            if (parm1 == null && parm2 == null)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((parm1 == null && parm2 != null) || (parm1 != null && parm2 == null))
                return false;

            //Compare ordinal positions
            if (parm1.ColumnId != parm2.ColumnId)
                return false;

            var fp = ((SqlSubObject)obj1).Formater;

            //Compare names
            if (fp.CompareStrings(parm1.Name, parm2.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            //Compare types or if they are in user's base check for their types
            if (parm1.NativeTypeId != parm1.UserTypeId)
            {
                if (parm1.NativeTypeId == 240)
                {
                    if(parm1.NativeTypeId != parm2.NativeTypeId ||
                       parm1.UserTypeId != parm2.UserTypeId)
                    {
                        return false;
                    }
                }
                else
                {
                    if (fp.CompareStrings(parm1.UserTypeName, parm2.UserTypeName, fp.Options.IgnoreCaseInNames) != 0)
                    {
                        ISqlObject t1 = co.CurrentProject.Database1.Catalog.GetObject(SqlObjClass.DataType, parm1.UserTypeId);
                        ISqlObject t2 = co.CurrentProject.Database2.Catalog.GetObject(SqlObjClass.DataType, parm2.UserTypeId);

                        if (t1 != null && t2 != null)
                        {
                            if (fp.CompareStrings(t1.QualifiedName, t2.QualifiedName, fp.Options.IgnoreCaseInNames) != 0)
                                return false;
                        }
                        else if (parm1.UserTypeId == parm2.UserTypeId && parm1.UserTypeId == 256)
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                }

                //Compare others
                if (parm1.IsOutput != parm2.IsOutput)
                    return false;
            }
            else
            {
                // For sql_variant, only the type id and direction are compared, and the method
                // then returns, which skips the 2005 checks.
                if (parm1.NativeTypeName == "sql_variant")
                {
                    if (parm1.NativeTypeId != parm2.NativeTypeId || parm1.IsOutput != parm2.IsOutput)
                        return false;
                    else
                        return true;
                }
                //Compare lengths and precisions if any
                switch (SqlDataType.ClassNativeType(parm1.NativeTypeName, true))
                {
                    case ClassOfNativeType.LOB:
                    case ClassOfNativeType.NON_NUMERIC_NON_LOB_FIXED:
                    case ClassOfNativeType.NON_NUMERIC_NON_LOB_VAR:
                    case ClassOfNativeType.SPECIAL:
                        if (parm1.NativeTypeId != parm2.NativeTypeId || parm1.IsOutput != parm2.IsOutput)
                            return false;
                        break;
                    case ClassOfNativeType.NUMERIC_FIXED:
                    case ClassOfNativeType.NUMERIC_VAR:
                        switch (parm1.NativeTypeName)
                        {
                            // Integer and bit types have a fixed size, so precision and scale are
                            // not compared for them.
                            case BIT:
                            case INT:
                            case TINY_INT:
                            case SMALL_INT:
                            case BIG_INT:
                                if (parm1.NativeTypeId != parm2.NativeTypeId || parm1.IsOutput != parm2.IsOutput)
                                    return false;
                                break;
                            default:
                                if (parm1.NativeTypeId != parm2.NativeTypeId || parm1.Precision != parm2.Precision || parm1.Scale != parm2.Scale || parm1.IsOutput != parm2.IsOutput)
                                    return false;
                                break;
                        }
                        break;
                    default:
                        if (parm1.NativeTypeId != parm2.NativeTypeId || parm1.IsOutput != parm2.IsOutput)
                            return false;
                        break;
                }
            }

            var p2005_1 = parm1 as Sql2005Parameter;
            var p2005_2 = parm2 as Sql2005Parameter;

            if (fp.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 && (p2005_1 != null) && (p2005_2 != null))
            {
                if (p2005_1.IsXmlDocument != p2005_2.IsXmlDocument)
                    return false;
                // XML schema collections are matched by the names of the collections found by id
                // on each side, not by the ids themselves, because ids differ between databases.
                if (p2005_1.XmlCollectionId > 0 || p2005_2.XmlCollectionId > 0)
                {
                    ICatalog cat = co.CurrentProject.Catalog;
                    if (cat != null)
                    {
                        Sql2005XmlSchemaCollection xmlSchemaCol1 = null;
                        Sql2005XmlSchemaCollection xmlSchemaCol2 = null;

                        foreach (CatalogObject tmp in cat.CollectionByType(SqlObjClass.XmlSchemaCollection))
                        {
                            if (tmp.InMaster)
                            {
                                Sql2005XmlSchemaCollection tmp05_1 = tmp.SqlObject1 as Sql2005XmlSchemaCollection;
                                if (tmp05_1 != null && tmp05_1.Id == p2005_1.XmlCollectionId)
                                    xmlSchemaCol1 = tmp05_1;
                            }

                            if (tmp.InTarget)
                            {
                                Sql2005XmlSchemaCollection tmp05_2 = tmp.SqlObject2 as Sql2005XmlSchemaCollection;
                                if (tmp05_2 != null && tmp05_2.Id == p2005_2.XmlCollectionId)
                                    xmlSchemaCol2 = tmp05_2;
                            }
                        }

                        if (xmlSchemaCol1 == null ||
                            xmlSchemaCol2 == null ||
                            string.Compare(xmlSchemaCol1.Name, xmlSchemaCol2.Name, StringComparison.Ordinal) != 0)
                        {
                            return false;
                        }
                    }
                }

                // MaxLength is not compared for these four native type ids.
                if (parm1.NativeTypeId != 106 &&
                    parm1.NativeTypeId != 108 &&
                    parm1.NativeTypeId != 43 &&
                    parm1.NativeTypeId != 59 &&
                    p2005_1.MaxLength != p2005_2.MaxLength)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares two object's bodies 
        /// </summary>
        /// <param name="co">Comparison object that contains both objects</param>
        /// <param name="obj1">The first object</param>
        /// <param name="obj2">The second object</param>
        /// <param name="opts">Comparison options</param>
        /// <returns></returns>
        internal static bool IsBodiesEqual(CatalogObject co, SqlCommentedObject obj1, SqlCommentedObject obj2, Engine.Options.Options opts)
        {
            // When decryption is not in use and the user treats encrypted objects as different,
            // the bodies always count as different without being read.
            if (!CoreProject.UseDecry && opts.TreatEncryptedObjectsAsDifferent)
                return false;

            // DifferentBodies is rebuilt on every call. Callers read it afterwards to learn which
            // body keys differed.
            co.DifferentBodies.Clear();

            bool areEqual = true;

            // With exactly one body per side, the result is recorded under key 0, whatever key the
            // body is stored under.
            if (obj1.Bodies.Count == 1 && obj2.Bodies.Count == 1)
            {
                if (!IsBodiesEqual(obj1.Body, obj1, obj2.Body, obj2, opts))
                {
                    areEqual = false;
                    co.DifferentBodies[0] = true;
                }
            }
            else
            {
                foreach (object key in obj1.Bodies.AsIDictionary.Keys)
                {
                    // default to body not being found
                    if (!co.DifferentBodies.ContainsKey(key))
                        co.DifferentBodies.Add(key, false);

                    SqlBody b1 = obj1.Bodies[key] as SqlBody;
                    SqlBody b2 = null;

                    if (obj2.Bodies.Contains(key))
                    {
                        b2 = obj2.Bodies[key] as SqlBody;
                    }
                    else
                    {
                        // A key missing from the second object is marked as different here. The
                        // nested comparison against null below also returns false for it.
                        co.DifferentBodies[key] = true;
                    }

                    if (!IsBodiesEqual(b1, obj1, b2, obj2, opts))
                    {
                        areEqual = false;
                        co.DifferentBodies[key] = true;
                    }
                }

                // also if count does not match, alert
                if (obj1.Bodies.Count != obj2.Bodies.Count)
                {
                    areEqual = false;
                }

            }

            return areEqual;
        }

        /// <summary>
        /// Compares two object's bodies 
        /// </summary>
        /// <param name="obj1">The first body</param>
        /// <param name="parentObj1">The object that owns the first body</param>
        /// <param name="obj2">The second body</param>
        /// <param name="parentObj2">The object that owns the second body</param>
        /// <param name="opts">Comparison options</param>
        /// <returns></returns>
        internal static bool IsBodiesEqual(SqlSubObject obj1, SqlCommentedObject parentObj1, SqlSubObject obj2, SqlCommentedObject parentObj2, Engine.Options.Options opts)
        {
            SqlBody b1 = obj1 as SqlBody;
            SqlBody b2 = obj2 as SqlBody;

            // if both null, they are equal (e.g., two indexes do not have a body)
            if (b1 == null && b2 == null)
                return true;
            // if one null, not equal
            if (b1 == null && b2 != null ||
                b1 != null && b2 == null)
                return false;

            // otherwise, we must consider the options

            var fp = obj1.Formater;

            bool addWithEncryption = false;
            // The encryption flag is passed to the formatter only when the two sides differ in
            // encryption and the user ignores WITH ENCRYPTION. This lets the clause be added so
            // that it drops out of the comparison.
            if (b1.IsEncrypted != b2.IsEncrypted && opts.IgnoreWithEncryption)
            {
                addWithEncryption = true;
            }

            string formattedBody1 = String.Empty;
            string formattedBody2 = String.Empty;

            // If formatting throws, the empty catch keeps whatever strings were set before the
            // throw. An exception in the first branch leaves both strings empty, so the bodies
            // then compare as equal. An exception in the fallback leaves the raw bodies, which are
            // already known to differ.
            try
            {
                if (opts.IgnoreReformattingObjectNames)
                {
                    formattedBody1 = BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj1.Formater, b1.Body, parentObj1.Db.ServerVersion));
                    formattedBody2 = BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj2.Formater, b2.Body, parentObj2.Db.ServerVersion));
                }
                else
                {
                    // set base values to be compared, this item is formatted below if the initial comparison fails
                    bool compareResult = false;
                    // Start with the raw bodies. The costly reformatting below runs only when this
                    // plain comparison fails.
                    formattedBody1 = b1.Body;
                    formattedBody2 = b2.Body;

                    if (fp.Options.IgnoreCase)
                    {
                        compareResult = formattedBody1.ToUpper(CultureInfo.InvariantCulture) ==
                            formattedBody2.ToUpper(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        compareResult = formattedBody1 == formattedBody2;
                    }

                    if (compareResult)
                    {
                        return true;
                    }

                    // Reformat both bodies before comparing them again. Only the second object
                    // uses its mapped owner, so a body that differs from the first object only by
                    // the owner mapping still counts as equal.
                    formattedBody1 =
                        BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj1.Formater,
                            FormatObjectName(parentObj1, false, addWithEncryption), parentObj1.Db.ServerVersion));
                    formattedBody2 =
                        BodiesHelper.TrimLastCr(BodiesHelper.FormatBodyForComparison(parentObj2.Formater,
                            FormatObjectName(parentObj2, true, addWithEncryption), parentObj2.Db.ServerVersion));
                }
            }
            catch (Exception)
            {
            }

            if (fp.Options.IgnoreCase)
            {
                return formattedBody1.ToUpper(CultureInfo.InvariantCulture) ==
                    formattedBody2.ToUpper(CultureInfo.InvariantCulture);
            }
            else
            {
                return formattedBody1 == formattedBody2;
            }
        }

        /// <summary>
        /// Return object.Formated object with replaced mapped owner for all body objects (including aliased)
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="useMappedOwner">Use or not mapped owner</param>
        /// <param name="addWithEncryption">Add or not "with encryption" statetement in object</param>
        /// <returns></returns>
        private static string FormatObjectName(ISqlObject obj, bool useMappedOwner, bool addWithEncryption)
        {
            // The name is written as owner plus name with no quoting. It is delimited only under
            // the 2005 rule, so both sides render the same way before the body text is compared.
            ObjectNameHandlingParameters p = new ObjectNameHandlingParameters
            {
                Including = IncludingType.Include,
                Delimiter = QuoteType.None,
                Rule = DelimitingRule.DelimitBoth
            };

            // An empty or null mapped owner falls back to the real owner.
            if (useMappedOwner)
                p.ObjectOwnerSchema = String.IsNullOrEmpty(obj.MappedOwner) ? obj.Owner : obj.MappedOwner;
            else
                p.ObjectOwnerSchema = obj.Owner;
            // When case is ignored in names, the name is lowercased so that case-only differences
            // in the object name drop out of the reformatted body.
            p.ObjectName = obj.Formater.Options.IgnoreCaseInNames ? obj.Name.ToLower(CultureInfo.InvariantCulture) : obj.Name;

            return BodiesHelper.ReformatBodyInSqlObject(obj, p, addWithEncryption);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Compares default constraints of two tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsDefaultConstraintsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var def1 = (obj1 as SqlDefaultConstraint);
            var def2 = (obj2 as SqlDefaultConstraint);

            // Those cases when two null default constraints are passed
            if (def1 == null && def2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore default constraints
            if (fp.Options.IgnoreDefaults)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((def1 == null && def2 != null) || (def1 != null && def2 == null))
                return false;

            // Check body
            if (!fp.CaseOptedEqualNormalizedBodies(def1.Body, def2.Body))
                return false;

            // Compare column names if the passed object is catalog table

            var ct = co as CatalogTable;
            if (ct == null)
            {
                if(!fp.CaseOptedEqualNames(def1.ColumnName, def2.ColumnName))
                    return false;
            }
            else
            {
                // Inside a table comparison, the default's column is resolved through the column
                // mapping and not by its plain name.
                if (!IsColumnNamesEqualAccordingMapping(def1.ColumnName, def2.ColumnName, ct.MatchedColumns.Values, co.CurrentProject.Options.IgnoreCaseInNames, ct.ColumnsMatchedByDefault))
                    return false;
            }

            // Check column proerties
            if (!fp.Options.IgnoreConstraintNames && !fp.CaseOptedEqualNames(def1.Name, def2.Name))
                return false;
            if (!fp.Options.IgnoreWithNoCheck && def1.WithNoCheck != def2.WithNoCheck)
                return false;
            if (!fp.Options.IgnoreNotForReplication && def1.NotForReplication != def2.NotForReplication)
                return false;

            return true;
        }

        /// <summary>
        /// Compares two check constraints of each table
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsCheckConstraintsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var chk1 = (obj1 as SqlCheckConstraint);
            var chk2 = (obj2 as SqlCheckConstraint);
            // Those cases when two null check constraints are passed
            if (chk1 == null && chk2 == null)
                return true;

            var fp = (obj1 ?? obj2).Formater;

            // Those cases which should ignore check constraints
            if (fp.Options.IgnoreChecks)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((chk1 == null && chk2 != null) || (chk1 != null && chk2 == null))
                return false;

            // Check body
            if (!fp.CaseOptedEqualNormalizedBodies(chk1.Body, chk2.Body))
                return false;

            // Compare properties
            if (!fp.Options.IgnoreConstraintNames && !fp.CaseOptedEqualNames(chk1.Name, chk2.Name))
                return false;
            if (!fp.Options.IgnoreWithNoCheck && chk1.WithNoCheck != chk2.WithNoCheck)
                return false;
            if (!fp.Options.IgnoreNotForReplication && chk1.NotForReplication != chk2.NotForReplication)
                return false;
            if (!fp.Options.IgnoreEnabledState && chk1.IsDisabled != chk2.IsDisabled)
                return false;

            return true;
        }

        /// <summary>
        /// Compares whether the two tables has the same order of event types
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsEventTypesEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            var col = (obj1 as Sql2005EventType);
            var dif = (obj2 as Sql2005EventType);

            // Those cases when two event types are null
            if (col == null && dif == null)
                return true;

            // Return false if any of the tables has null event types
            if ((col == null && dif != null) || (col != null && dif == null))
                return false;

            // Now compare all remaining tables for those properties that are set at the same object position
            if (col.ColumnId != dif.ColumnId)
                return false;

            // Event position within the trigger order must match along with the first and last
            // flags.
            if (col.EventIsFirst != dif.EventIsFirst || col.EventIsLast != dif.EventIsLast)
                return false;

            // The actual ordering of the event types will be handled by the concatenated list of the string at table level
            var fp = ((SqlSubObject)obj1).Formater;
            if (fp.CompareStrings(col.Name, dif.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Compares bound rules of two tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsBoundRulesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var br1 = (obj1 as SqlBoundRule);
            var br2 = (obj2 as SqlBoundRule);

            // Those cases when two null bound rules are passed
            if (br1 == null && br2 == null)
                return true;

            // Those cases which should ignore bound rules
            if ((obj1 ?? obj2).Formater.Options.IgnoreBoundRules)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((br1 == null && br2 != null) || (br1 != null && br2 == null))
                return false;

            // Check name
            if (br1.Name != br2.Name)
                return false;

            // Check column's names
            if (br1.ColumnName != br2.ColumnName)
                return false;

            return true;
        }

        /// <summary>
        /// Compares bound defaults of two tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsBoundDefaultsEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var bd1 = (obj1 as SqlBoundDefault);
            var bd2 = (obj2 as SqlBoundDefault);

            // Those cases when two null bound defaults are passed
            if (bd1 == null && bd2 == null)
                return true;

            // Those cases which should ignore bound defaults
            if ((obj1 ?? obj2).Formater.Options.IgnoreBoundDefaults)
                return true;

            // If one of passed objects is null, two objects aren't equal
            if ((bd1 == null && bd2 != null) || (bd1 != null && bd2 == null))
                return false;

            // Check name
            if (bd1.Name != bd2.Name)
                return false;

            // Check column's names
            if (bd1.ColumnName != bd2.ColumnName)
                return false;

            return true;
        }

        #endregion 

        #region 2005 Internals

        /// <summary>
        /// Compares services in service broker component
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool Is2005ContractInServicesEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            var cis1 = obj1 as Sql2005ContractInService;
            var cis2 = obj2 as Sql2005ContractInService;
            //Check if two objects are null
            //If they are null, return true because two null's are equal
            if (cis1 == null && cis2 == null)
                return true;
            //Return false if any of the objects are null
            if ((cis1 == null && cis2 != null) || (cis1 != null && cis2 == null))
                return false;

            if ((cis1.Contract != null && cis2.Contract == null) || (cis1.Contract == null && cis2.Contract != null))
                return false;

            if (!IsContractsEqual(cis1.Contract, cis2.Contract))
                return false;

            return true;
        }

        /// <summary>
        /// Compares contracts in service broker component
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsContractsEqual(Sql2005Contract obj1, Sql2005Contract obj2)
        {
            if (obj1 != null && obj2 != null)
            {
                //Compare message types
                if (obj1.MessageTypes.ColList != obj2.MessageTypes.ColList)
                    return false;

                //Check on the properties
                if (!obj1.Formater.CaseOptedEqualNames(obj1.Name, obj2.Name))
                    return false;

                // Check owner
                if ((obj1.OwningPrincipal == null && obj2.OwningPrincipal != null) ||
                    (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null) ||
                    (obj1.OwningPrincipal != null && obj2.OwningPrincipal != null &&
                     !obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name)))
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares two message types in the service
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool Is2005EventTypesEqual(IColumn obj1, IColumn obj2, CatalogObject co)
        {
            var mts1 = obj1 as Sql2005EventType;
            var mts2 = obj2 as Sql2005EventType;
            //Check if two objects are null
            //If they are null, return true because two null's are equal
            if (mts1 == null && mts2 == null)
                return true;
            //Return false if any of the objects are null
            if ((mts1 == null && mts2 != null) || (mts1 != null && mts2 == null))
                return false;

            var fp = ((SqlSubObject)obj1).Formater;

            return fp.CompareStrings(mts1.Name, mts2.Name, fp.Options.IgnoreCaseInNames) == 0;
        }

        /// <summary>
        /// Compares message types in contracts
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool Is2005MessageTypeInContractsEqual(IColumn obj1, IColumn obj2)
        {
            var mtc1 = obj1 as Sql2005MessageTypeInContract;
            var mtc2 = obj2 as Sql2005MessageTypeInContract;
            //Check if two objects are null
            //If they are null, return true because two null's are equal
            if (mtc1 == null && mtc2 == null)
                return true;
            //Return false if any of the objects are null
            if ((mtc1 == null && mtc2 != null) || (mtc1 != null && mtc2 == null))
                return false;

            var fp = ((SqlSubObject)obj1).Formater;

            //Compare properties
            if (fp.CompareStrings(mtc1.Name, mtc2.Name, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            if (mtc1.MessageTypeId != mtc2.MessageTypeId)
                return false;
            if (mtc1.IsSentByInitiator != mtc2.IsSentByInitiator)
                return false;
            if (mtc1.IsSentByTarget != mtc2.IsSentByTarget)
                return false;

            return true;
        }

        internal static bool Is2005AssemblyFilesEqual(Sql2005Assembly obj1, Sql2005Assembly obj2, CatalogObject co)
        {
            return IsSubObjectsCollectionsEqual(obj1.Files, obj2.Files, co, Is2005AssemblyFilesEqual);
        }

        internal static bool Is2005AssemblyFilesEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var sa1 = obj1 as Sql2005AssemblyFile;
            var sa2 = obj2 as Sql2005AssemblyFile;

            //Check if two objects are null
            //If they are null, return true because two null's are equal
            if (sa1 == null && sa2 == null)
                return true;
            //Return false if any of the objects are null
            if ((sa1 == null && sa2 != null) || (sa1 != null && sa2 == null))
                return false;

            //Check content
            if (sa1.Content.Length != sa2.Content.Length || sa1.Content.LongLength != sa2.Content.LongLength)
                return false;
            // The bytes are compared in full after the lengths match.
            if (!sa1.Content.SequenceEqual(sa2.Content))
                return false;

            return true;
        }

        /// <summary>
        /// Compares extended properties of classes that extend SqlObject class
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsExPropertiesEqual(SqlObject obj1, SqlObject obj2, CatalogObject co)
        {
            //Check if the user accepts compaing extended properties or not
            if (obj1.Formater.Options.IgnoreExtendedProperties)
                return true;

            //Compare extended properties collections
            return IsSubObjectsCollectionsEqual(obj1.ExProperties, obj2.ExProperties, co, IsExPropertiesEqual);
        }

        /// <summary>
        /// Compares extended properties of classes that extend SqlObject class
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsExPropertiesEqualIgnoreStatistics(SqlObject obj1, SqlObject obj2, CatalogObject co)
        {
            //Check if the user accepts compaing extended properties or not
            if (obj1.Formater.Options.IgnoreExtendedProperties)
                return true;

            // Compare statistics ex. properties
            int stat1 = 0, stat2 = 0;

            foreach (SqlExProperty p1 in obj1.ExProperties)
            {
                bool stat = false;
                // The first pass requires every non-statistics property of the first object to
                // have a match among the non-statistics properties of the second.
                if (!(p1.Parent is SqlStatistics))
                {
                    foreach (SqlSubObject p2 in obj2.ExProperties)
                    {
                        if (p2.Parent is SqlStatistics)
                            continue;

                        if (IsExPropertiesEqual(p1, p2, co))
                        {
                            stat = true;
                            break;
                        }
                    }

                    if (!stat)
                        return false;
                }
            }
            
            // These counts use ParentSubObject, while the first pass used Parent. The final check
            // compares only the number of properties not attached to statistics.
            foreach (SqlExProperty p1 in obj1.ExProperties)
            {
                if (p1.ParentSubObject != null && p1.ParentSubObject is SqlStatistics)
                    ++stat1;
            }
            foreach (SqlExProperty p2 in obj2.ExProperties)
            {
                if (p2.ParentSubObject != null && p2.ParentSubObject is SqlStatistics)
                    ++stat2;
            }

            if ((obj1.ExProperties.Count - stat1) != (obj2.ExProperties.Count - stat2))
                return false;

            return true;
        }

        /// <summary>
        /// Detects if permissions of the object class are ignored for the compatibility level
        /// </summary>
        /// <param name="objClass"></param>
        /// <param name="compLevel"></param>
        /// <returns></returns>
        internal static bool IgnoreExtendedPermissions(SqlObjClass objClass, ScriptCompatibilityLevel compLevel)
        {
            if (compLevel < ScriptCompatibilityLevel.Sql2005 && objClass == SqlObjClass.DataType)
                return true;
            return false;
        }

        /// <summary>
        /// Compares extended properties of classes that extend SqlObject class
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsPermissionsEqual(SqlObject obj1, SqlObject obj2, CatalogObject co)
        {
            //Check if the user accepts compaing permissions or not
            if (obj1.Formater.Options.IgnorePermissions)
                return true;
            else if(IgnoreExtendedPermissions(co.ObjectClass, co.CurrentProject.ComparisonCompatibilityLevel))
                return true;

            //Compare permission collections
            return IsSubObjectsCollectionsEqual(obj1.Permissions, obj2.Permissions, co, IsPermissionsEqual);
        }

        /// <summary>
        /// Compares indexes of classes that extend IIndexedObject interface
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsIndexesEqual(IIndexedObject obj1, IIndexedObject obj2, CatalogObject co)
        {
            //Investige if ignoring indexes is configured on
            if ((obj1 as ISqlObject).Formater.Options.IgnoreIndexes)
                return true;

            //Compare indexes collections
            return IsSubObjectsCollectionsEqual(obj1.Indexes, obj2.Indexes, co, IsIndexesEqual);
        }

        /// <summary>
        /// Compares ANSI settings for each table
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsAnsiEqual(SqlTable obj1, SqlTable obj2)
        {
            //Check if the user ignores ANSI options
            if (obj1.Formater.Options.IgnoreANSIOptions)
                return true;

            //Compare ANSI setings
            return obj1.IsAnsiNullsOn == obj2.IsAnsiNullsOn && obj1.IsQuotedIdentifierOn == obj2.IsQuotedIdentifierOn;
        }

        /// <summary>
        /// Compares statistics collection
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsStatisticsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores statistics
            if (obj1.Formater.Options.IgnoreStatistics)
                return true;

            //Compare statistics collections
            return IsSubObjectsCollectionsEqual(obj1.Statistics, obj2.Statistics, co, IsStatisticsEqual);
        }

        /// <summary>
        /// Compares bound default collection
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsBoundDefaultsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores bound defaults
            if (obj1.Formater.Options.IgnoreBoundDefaults)
                return true;

            //Compare bound defaults collections
            return IsSubObjectsCollectionsEqual(obj1.BoundDefaults, obj2.BoundDefaults, co, IsBoundDefaultsEqual);
        }

        /// <summary>
        /// Compares bound rule collection
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsBoundRulesEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores bound rules
            if (obj1.Formater.Options.IgnoreBoundRules)
                return true;

            //Compare bound rules collections
            return IsSubObjectsCollectionsEqual(obj1.BoundRules, obj2.BoundRules, co, IsBoundRulesEqual);
        }

        /// <summary>
        /// Compares column collections from the both tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsColumnsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Compare lengths of the both collections 
            if (!IsColumnsCollectionsEqual(obj1.Columns, obj2.Columns, co, IsColumnsEqual))
                return false;

            //Compare orders of columns if the user does not ignore this
            var fp = obj1.Formater;
            if (!fp.Options.IgnoreColumnOrders && fp.CompareStrings(obj1.Columns.NamesList, obj2.Columns.NamesList, fp.Options.IgnoreCaseInNames) != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Compares default constraint collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsDefaultConstraintsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores default constraints
            if (obj1.Formater.Options.IgnoreDefaults)
                return true;

            //Compare default constraints collections
            return IsSubObjectsCollectionsEqual(obj1.Defaults, obj2.Defaults, co, IsDefaultConstraintsEqual);
        }

        /// <summary>
        /// Compares check constraints collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsCheckConstraintsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores check constraints
            if (obj1.Formater.Options.IgnoreChecks)
                return true;

            //Compare check constraints collections
            return IsSubObjectsCollectionsEqual(obj1.Checks, obj2.Checks, co, IsCheckConstraintsEqual);
        }

        /// <summary>
        /// Compares file group property of tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsFileGroupsEqual(SqlTable obj1, SqlTable obj2)
        {
            var fp = obj1.Formater;

            if (fp.Options.IgnoreFileGroups)
                return true;

            var fpo = (int)fp.Options.ScriptCompatibility;
            var t1_08 = obj1 as Sql2008Table;
            var t2_08 = obj2 as Sql2008Table;
            if (fpo >= (int)ScriptCompatibilityLevel.Sql2008R2 && (t1_08 != null) && (t2_08 != null))
            {
                if ((t1_08.FileStreamGroup != null && t2_08.FileStreamGroup == null) ||
                    (t1_08.FileStreamGroup == null && t2_08.FileStreamGroup != null))
                {
                    return false;
                }

                string fsg1 = t1_08.FileStreamGroup != null ? t1_08.FileStreamGroup.Name : t1_08.FileStreamGroupName;
                string fsg2 = t2_08.FileStreamGroup != null ? t2_08.FileStreamGroup.Name : t2_08.FileStreamGroupName;

                // A missing filestream group is treated as an empty name so that it compares the
                // same as another missing group.
                if (fsg1 == null)
                {
                    fsg1 = "";
                }
                if (fsg2 == null)
                {
                    fsg2 = "";
                }

                if (fp.CompareStrings(fsg1, fsg2, fp.Options.IgnoreCaseInNames) != 0)
                    return false;
            }

            var fileGroupStatement1 = obj1.FileGroupImageStatement;
            var fileGroupStatement2 = obj2.FileGroupImageStatement;
            var st1 = obj1 as Sql2012Table;
            var st2 = obj2 as Sql2012Table;
            // For file tables, the image file group statement is left out of the comparison.
            if ((st1 != null && st1.IsFileTable) ||
                (st2 != null && st2.IsFileTable))
            {
                fileGroupStatement1 = String.Empty;
                fileGroupStatement2 = String.Empty;
            }

            return fp.CompareStrings(obj1.FileGroupStatement, obj2.FileGroupStatement, fp.Options.IgnoreCaseInNames) == 0 &&
                fp.CompareStrings(fileGroupStatement1, fileGroupStatement2, fp.Options.IgnoreCaseInNames) == 0;
        }

        /// <summary>
        /// Compares foreign key collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsForeignKeysEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores foreign keys
            if (obj1.Formater.Options.IgnoreForeignKeys)
                return true;

            //Compare foreign keys collections
            return IsSubObjectsCollectionsEqual(obj1.ForeignKeys, obj2.ForeignKeys, co, IsForeignKeysEqual);
        }

        /// <summary>
        /// Compares identity values from columns collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsIdentitiesEqual(SqlTable obj1, SqlTable obj2)
        {
            var fp = obj1.Formater;

            if (fp.Options.IgnoreIdentity)
                return true;
            
            if (obj1.HasIdentity == obj2.HasIdentity)
            {
                if (!obj1.HasIdentity)
                    return true;

                if (!fp.Options.IgnoreIdentitySeedAndIncrement)
                {
                    if (obj1.IdentIncr != obj2.IdentIncr || obj1.IdentSeed != obj2.IdentSeed)
                        return false;
                }

                foreach (SqlColumn col in obj1.Columns)
                {
                    if (col.IsIdentity)
                    {
                        foreach (SqlColumn col0 in obj2.Columns)
                        {
                            // The identity column is found on the second side by name without
                            // regard to case. Only the first identity column of the first table is
                            // checked.
                            if (col0.Name.ToUpper(CultureInfo.InvariantCulture) == col.Name.ToUpper(CultureInfo.InvariantCulture))
                            {
                                if (col0.IsIdentity != col.IsIdentity || (!fp.Options.IgnoreNotForReplication && col0.IsIdentityNotForReplication != col.IsIdentityNotForReplication))
                                    return false;

                                return true;
                            }
                        }
                        break;
                    }
                }
            }

            // This is also reached when the identity flags differ, or when no identity column is
            // found on the second side.
            return false;
        }

        /// <summary>
        /// Compares primary keys collections
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        internal static bool IsPrimaryKeysEqual(CatalogTable ct)
        {
            if (ct == null)
                return false;

            //Check if the user ignores primary keys
            if (ct.CurrentProject.Options.IgnorePrimaryKeys)
                return true;

            //Compare primary keys collections
            return IsSubObjectsCollectionsEqual(ct.Table1.PrimaryKeys, ct.Table2.PrimaryKeys, ct, IsPrimaryKeysEqual);
        }

        /// <summary>
        /// Compares unique constraint collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsUniquesEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            //Check if the user ignores unique constraints
            if (obj1.Formater.Options.IgnoreUniques)
                return true;

            //Compare unique constraint collections
            return IsSubObjectsCollectionsEqual(obj1.Uniques, obj2.Uniques, co, IsUniquesEqual);
        }

        /// <summary>
        /// Compares xml indexes in Sql2005 tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsXmlIndexesEqual(Sql2005Table obj1, Sql2005Table obj2, CatalogObject co)
        {
            //Check if the user ignores indexes
            if (obj1.Formater.Options.IgnoreIndexes)
                return true;

            //Compare xml index collections
            return IsSubObjectsCollectionsEqual(obj1.XmlIndexes, obj2.XmlIndexes, co, Is2005XmlIndexesEqual);
        }

        /// <summary>
        /// Compares fulltext indexes in Sql2005 tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsFulltextIndexesEqual(SqlTable obj1, SqlTable obj2)
        {
            //Check if the user ignores fulltext indexes
            if (obj1.Formater.Options.IgnoreFullTextIndexes)
                return true;

            //Compare fulltext indexes
            return IsFulltextIndexesEqual(obj1.FulltextIndex, obj2.FulltextIndex);
        }

        /// <summary>
        /// Compares fulltext indexes in Sql2005 views
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsFulltextIndexesEqual(Sql2005View obj1, Sql2005View obj2)
        {
            //Check if the user ignores fulltext indexes
            if (obj1.Formater.Options.IgnoreFullTextIndexes)
                return true;

            //Compare fulltext indexes
            return IsFulltextIndexesEqual(obj1.FulltextIndex, obj2.FulltextIndex);
        }

        internal static bool IsPhysicalPartitionEqual(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co)
        {
            var dc1 = obj1 as Sql2008Partition;
            var dc2 = obj2 as Sql2008Partition;
            if (dc1 == null && dc2 == null)
                return true;
            if ((dc1 == null && dc2 != null) || (dc1 != null && dc2 == null))
                return false;
            // The partition number is always compared. Compression is compared only when not
            // ignored.
            if (!co.CurrentProject.Options.IgnoreDataCompression && dc1.DataCompression != dc2.DataCompression)
                return false;
            if (dc1.PartitionNumber != dc2.PartitionNumber)
                return false;

            return true;
        }

        /// <summary>
        /// Compares data compression types in Sql2008 tables
        /// </summary>
        internal static bool Is2008PhysicalPartitionsEqual(SqlTable obj1, SqlTable obj2, CatalogObject co)
        {
            var fp = obj1.Formater;

            if (fp.Options.IgnoreFileGroups)
                return true;

            var fpo = (int)fp.Options.ScriptCompatibility;

            var t1 = obj1 as Sql2008Table;
            var t2 = obj2 as Sql2008Table;

            if (fpo >= (int)ScriptCompatibilityLevel.Sql2008R2 && (t1 != null) && (t2 != null))
            {
                if (t1.PhysicalPartitions == null && t2.PhysicalPartitions == null)
                    return true;

                if ((t1.PhysicalPartitions != null && t2.PhysicalPartitions == null) ||
                    (t1.PhysicalPartitions == null && t2.PhysicalPartitions != null))
                {
                    return false;
                }

                // If one side has no partitions and the other has exactly one partition with
                // compression "NONE", they count as equal. Both describe an uncompressed,
                // unpartitioned table. Example: 0 partitions versus one partition with "none"
                // returns true.
                if ((t1.PhysicalPartitions.Count == 0 && t2.PhysicalPartitions.Count == 1 && (t2.PhysicalPartitions[0] as Sql2008Partition).DataCompression.ToUpper(CultureInfo.InvariantCulture) == "NONE")
                     || (t2.PhysicalPartitions.Count == 0 && t1.PhysicalPartitions.Count == 1 && (t1.PhysicalPartitions[0] as Sql2008Partition).DataCompression.ToUpper(CultureInfo.InvariantCulture) == "NONE")
                     )
                {
                    return true;
                }

                return IsSubObjectsCollectionsEqual(t1.PhysicalPartitions, t2.PhysicalPartitions, co, IsPhysicalPartitionEqual);
            }

            return true;
        }

        /// <summary>
        /// Compares change tracking settings settings in Sql2008 tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsChangeTrackingEqual(Sql2008Table obj1, Sql2008Table obj2, CatalogObject co)
        {
            //Check if ignoring of Change Tracking is activated
            if (co.CurrentProject.Options.IgnoreChangeTracking)
                return true;

            //Compare tables
            if (obj1.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
            {
                if (obj1.ChangeTrackingEnabled != obj2.ChangeTrackingEnabled)
                    return false;
                if (obj1.TrackColumnsUpdatedEnabled != obj2.TrackColumnsUpdatedEnabled)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares lock escalation settings in Sql2008 tables
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsLockEscalationEqual(Sql2008Table obj1, Sql2008Table obj2, CatalogObject co)
        {
            //Check if ignoring of lock escalation is activated
            if (co.CurrentProject.Options.IgnoreLockEscalation)
                return true;

            //Compare tables
            if (obj1.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008R2)
                return true;

            // Lock escalation is compared by ordinal, so case matters.
            return String.Compare(obj1.LockEscalation, obj2.LockEscalation, StringComparison.Ordinal) == 0;
        }

        internal static bool IsFileTableEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            return obj1.IsFileTable == obj2.IsFileTable;
        }

        internal static bool IsFileTableCollationEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            //Check if ignoring of collations is activated
            if (obj1.Formater.Options.IgnoreCollations)
                return true;

            // FileTable collation and directory compare without regard to case.
            return String.Compare(obj1.FiletableCollation, obj2.FiletableCollation, StringComparison.OrdinalIgnoreCase) == 0;
        }

        internal static bool IsFileTableDirectoryEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            return String.Compare(obj1.FiletableDirectory, obj2.FiletableDirectory,  StringComparison.OrdinalIgnoreCase) == 0;
        }

        internal static bool IsFileTableNameSpaceEqual(Sql2012Table obj1, Sql2012Table obj2)
        {
            return obj1.IsFiletableEnabled == obj2.IsFiletableEnabled;
        }

        /// <summary>
        /// Compares file groups of partition schemes
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsPartitionSchemeFileGroupsEqual(Sql2005PartitionScheme obj1, Sql2005PartitionScheme obj2, CatalogObject co)
        {
            //Compare tables
            if (obj1.PartitionFunction == null || obj2.PartitionFunction == null)
                return obj1.Formater.CaseOptedEqualNames(obj1.FileGroupsList, obj2.FileGroupsList);

            int i1, i2;
            // With IgnoreNextFileGroups, only the first Fanout file groups are compared. Any extra
            // next-used file group past the function's fanout is left out. The indexing below
            // assumes each side has at least that many file groups.
            if (co.CurrentProject.Options.IgnoreNextFileGroups)
            {
                i1 = obj1.PartitionFunction.Fanout;
                i2 = obj2.PartitionFunction.Fanout;
            }
            else
            {
                i1 = obj1.FileGroups.Count;
                i2 = obj2.FileGroups.Count;
            }
            if (i1 != i2)
                return false;
            for (int i = 0; i < i1; i++)
            {
                if (!obj1.Formater.CaseOptedEqualNames(((Sql2005FileGroup)obj1.FileGroups[i]).Name, ((Sql2005FileGroup)obj2.FileGroups[i]).Name))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares settings for ANSI NULLS and ANSI PADDING in stored procedures and triggers
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsAnsiEqual(SqlCommentedObject obj1, SqlCommentedObject obj2)
        {
            //Check if the user ignores ANSI options
            if (obj1.Formater.Options.IgnoreANSIOptions)
                return true;

            //Compare values
            return obj1.IsAnsiNullsOn == obj2.IsAnsiNullsOn && obj1.IsQuotedIdentifierOn == obj2.IsQuotedIdentifierOn;
        }

        /// <summary>
        /// Compares parameter collections
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsParametersEqual(SqlCommentedObject obj1, SqlCommentedObject obj2, CatalogObject co)
        {
            return IsColumnsCollectionsEqualEx(obj1.Parameters, obj2.Parameters, co, IsParametersEqual);
        }

        /// <summary>
        /// Compares trigger orders
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsTriggerOrderEqual(SqlTrigger obj1, SqlTrigger obj2)
        {
            //Check if the user ignores trggers
            if (obj1.Formater.Options.IgnoreDmlTriggersOrder)
                return true;

            //Compare trigger orders
            if (obj1.IsFirstInsert != obj2.IsFirstInsert || obj1.IsFirstUpdate != obj2.IsFirstUpdate || obj1.IsFirstDelete != obj2.IsFirstDelete ||
                obj1.IsLastInsert != obj2.IsLastInsert || obj1.IsLastUpdate != obj2.IsLastUpdate || obj1.IsLastDelete != obj2.IsLastDelete)
                return false;

            return true;
        }

        /// <summary>
        /// Compares date definition language (DDL) triggers based on order
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <param name="scl"></param>
        /// <returns></returns>
        internal static bool IsDDLTriggerOrderEqual(Sql2005DDLTrigger obj1, Sql2005DDLTrigger obj2, CatalogObject co, ScriptCompatibilityLevel scl)
        {
            var col2012 = obj1 as Sql2012DdlTrigger;
            var dif2012 = obj2 as Sql2012DdlTrigger;

            // Only event types compatible with the level are compared when one trigger is newer
            if (col2012 != null && dif2012 == null)
            {
                var compatibleEventTypes = new List<IColumn>();

                foreach (IColumn eventType in col2012.EventTypes)
                {
                    if (CompatibilityHelper.IsEventTypeCompatible(eventType as Sql2005EventType, scl))
                    {
                        compatibleEventTypes.Add(eventType);
                    }
                }

                return IsColumnsCollectionsEqual(compatibleEventTypes, obj2.EventTypes, co, IsEventTypesEqual);
            }

            if (col2012 == null && dif2012 != null)
            {
                var compatibleEventTypes = new List<IColumn>();

                foreach (IColumn eventType in dif2012.EventTypes)
                {
                    if (CompatibilityHelper.IsEventTypeCompatible(eventType as Sql2005EventType, scl))
                    {
                        compatibleEventTypes.Add(eventType);
                    }
                }

                return IsColumnsCollectionsEqual(obj1.EventTypes, compatibleEventTypes, co, IsEventTypesEqual);
            }

            return IsColumnsCollectionsEqual(obj1.EventTypes, obj2.EventTypes, co, IsEventTypesEqual);
        }

        /// <summary>
        /// Compares statistics objects for views
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsStatisticsEqual(SqlView obj1, SqlView obj2, CatalogObject co)
        {
            //Check if the user ignores statistics
            if (obj1.Formater.Options.IgnoreStatistics)
                return true;

            //Compare statistics collections
            return IsSubObjectsCollectionsEqual(obj1.Statistics, obj2.Statistics, co, IsStatisticsEqual);
        }

        /// <summary>
        /// Compares column collections of two functions
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="co"></param>
        /// <returns></returns>
        internal static bool IsColumnsEqual(SqlFunction obj1, SqlFunction obj2, CatalogObject co)
        {
            //Compare lengths of the both collections 
            if (!IsColumnsCollectionsEqual(obj1.Columns, obj2.Columns, co, IsColumnsEqual))
                return false;

            //Compare orders of columns if the user does not ignore this
            if (!obj1.Formater.Options.IgnoreColumnOrders && obj1.Formater.CompareStrings(obj1.Columns.NamesList, obj2.Columns.NamesList, obj1.Formater.Options.IgnoreCaseInNames) != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Compares members of the both roles/db roles
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsRoleMembersEqual(SqlRole obj1, SqlRole obj2)
        {
            // Any exception inside the comparison is swallowed and the roles count as equal.
            try
            {
                var u1 = obj1.Members;
                var u2 = obj2.Members;

                // A db_owner role gets dbo added as an implicit member when it is not listed. A
                // copy of the dictionary is made so that the role's own Members is not changed.
                if ((obj1.Formater.CompareStrings(obj1.Name, "db_owner", obj1.Formater.Options.IgnoreCaseInNames) == 0) && !u1.ContainsKey("dbo"))
                {
                    u1 = new Dictionary<string, string>(u1);
                    u1.Add("dbo", "dbo");
                }

                if ((obj2.Formater.CompareStrings(obj2.Name, "db_owner", obj2.Formater.Options.IgnoreCaseInNames) == 0) && !u2.ContainsKey("dbo"))
                {
                    u2 = new Dictionary<string, string>(u2);
                    u2.Add("dbo", "dbo");
                }

                if (u1.Count != u2.Count)
                    return false;

                // The loop looks up member values among the other side's keys. This relies on key
                // and value being the same name, as the added "dbo" entry shows.
                foreach (string s in u1.Values)
                {
                    if (!u2.ContainsKey(s))
                        return false;
                }
            }
            catch
            {
            }
            return true;
        }

		/// <summary>
		/// Compares owners for Sql2005 schemes scoped objects
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <returns></returns>
		internal static bool IsOwningPrincipalsEqual(ISql2005SchemaScopedObject obj1, ISql2005SchemaScopedObject obj2)
		{
            if (obj1.Formater.Options.IgnoreAuthorization)
                return true;

			if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
				return false;

			if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
				return false;

			// After the one-sided cases, a null here means both are null, which counts as equal.
			return 
                obj1.OwningPrincipal == null || 
                obj2.OwningPrincipal == null ||
                obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name);
		}

        /// <summary>
        /// Compares owners for Sql2005 schemes
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsOwningPrincipalsEqual(ISql2005Schema obj1, ISql2005Schema obj2)
        {
            if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
                return false;

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
                return false;

            return
                obj1.OwningPrincipal == null ||
                obj2.OwningPrincipal == null ||
                obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name);
        }

        /// <summary>
        /// Compares owners for Sql2005 server scoped objects
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsOwningPrincipalsEqual(ISql2005ServerScopedObject obj1, ISql2005ServerScopedObject obj2)
        {
            if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
                return false;

            if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
                return false;

            return
                obj1.OwningPrincipal == null ||
                obj2.OwningPrincipal == null ||
                obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name);
        }

		/// <summary>
		/// Compares owners for Sql2012 server scoped objects
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <returns></returns>
		internal static bool IsOwningPrincipalsEqual(Sql2012SearchPropertyList obj1, Sql2012SearchPropertyList obj2)
		{
			if (obj1.OwningPrincipal == null && obj2.OwningPrincipal != null)
				return false;

			if (obj1.OwningPrincipal != null && obj2.OwningPrincipal == null)
				return false;

			return
				obj1.OwningPrincipal == null ||
				obj2.OwningPrincipal == null ||
				obj1.Formater.CaseOptedEqualNames(obj1.OwningPrincipal.Name, obj2.OwningPrincipal.Name);
		}

		/// <summary>
		/// Compares routes based on route lifetime property
		/// </summary>
		/// <param name="lifetime1">The first route lifetime.</param>
		/// <param name="lifetime2">The second route lifetime.</param>
		/// <returns></returns>
		internal static bool IsRouteLifetimeEqual(DateTime lifetime1, DateTime lifetime2)
		{
			//If the both lifetimes are in the past, they are equal
			DateTime now = DateTime.Now.ToUniversalTime();
			// Two routes whose lifetimes have both passed count as equal, whatever their exact
			// values, because both are expired. The arguments are compared against the current UTC
			// time.
			if (lifetime1 < now && lifetime2 < now)
				return true;

			//Return true if the values are equal
			return lifetime1 == lifetime2;
		}

		/// <summary>
		/// Compares the search property lists
		/// </summary>
		/// <param name="searchProperties1">The first list.</param>
		/// <param name="searchProperties2">The second list.</param>
		/// <returns></returns>
		internal static bool IsSearchPropertyListEqual(SubObjectsCollection searchProperties1, SubObjectsCollection searchProperties2)
	    {
		    if(searchProperties1.Count != searchProperties2.Count)
			    return false;

		    foreach(Sql2012SearchProperty property1 in searchProperties1)
		    {
			    bool found = false;
			    foreach(Sql2012SearchProperty property2 in searchProperties2)
			    {
				    // Search properties are matched by name with case taken into account. A
				    // property with the same name but a different id, GUID or description fails
				    // the whole comparison at once instead of trying the other entries.
				    if(string.Equals(property1.Name, property2.Name, StringComparison.CurrentCulture))
				    {
					    if(property1.IntId == property2.IntId && property1.PropertyGuid == property2.PropertyGuid && string.Equals(property1.Description, property2.Description, StringComparison.CurrentCulture))
					    {
							found = true;
							break;
					    }
						return false;
				    }
			    }

				if(!found)
					return false;
		    }
		    return true;
	    }

		/// <summary>
		/// Compares the stop lists
		/// </summary>
		/// <param name="stopWords1">The first stop word.</param>
		/// <param name="stopWords2">The second stop word.</param>
		/// <returns></returns>
		internal static bool IsStopWordsEqual(SubObjectsCollection stopWords1, SubObjectsCollection stopWords2)
        {
            if (stopWords1.Count != stopWords2.Count)
                return false;

            List<Sql2008StopWord> lst1 = stopWords1.Cast<Sql2008StopWord>().ToList();
            List<Sql2008StopWord> lst2 = stopWords2.Cast<Sql2008StopWord>().ToList();
            for (int i1 = 0; i1 < lst1.Count; i1++)
            {
                bool found = false;
                for (int i2 = 0; i2 < lst2.Count; i2++)
                {
                    if (lst1[i1].LanguageId == lst2[i2].LanguageId &&
                        String.Equals(lst1[i1].StopWord, lst2[i2].StopWord, StringComparison.Ordinal))
                    {
                        found = true;
                        // A stop word that has been matched is removed from the second list. This
                        // way duplicates must match one to one. Example: two copies of "the" need
                        // two copies on the other side.
                        lst2.RemoveAt(i2);
                        break;
                    }
                }

                if (!found)
                    return false;
            }

        	return true;
        }

		/// <summary>
		/// Compares base object names of the synonyms.
		/// </summary>
		/// <param name="syn1">The first synonym.</param>
		/// <param name="syn2">The second synonym.</param>
		/// <param name="co">Comparison catalog object.</param>
		/// <returns></returns>
		internal static bool IsSynonymBaseObjectNameEqual(Sql2005Synonym syn1, Sql2005Synonym syn2, CatalogObject co)
        {
            // Without the option, the full base names must match exactly, including case.
            if (!co.CurrentProject.Options.IgnoreServerAndDatabaseInSynonyms)
                return syn1.BaseObjectName == syn2.BaseObjectName;

            // The name is split on '.' and reversed, so index 0 is the object name and index 1 is
            // the owner. Any database or server parts at indexes 2 and 3 are ignored. Example:
            // "srv.db.dbo.T" against "dbo.T" compares "T" and "dbo" and is equal.
            string[] syn1NameSplit = syn1.BaseObjectName.Split('.').Reverse().ToArray(); // first element referes to an SQL object name
            string[] syn2NameSplit = syn2.BaseObjectName.Split('.').Reverse().ToArray(); // second is owner, third db name, fourth the server name

            string syn1ObjectName = syn1NameSplit.Length >= 1 ? syn1NameSplit[0] : "";
            string syn1OwnerName = syn1NameSplit.Length >= 2 ? syn1NameSplit[1] : "";

            string syn2ObjectName = syn2NameSplit.Length >= 1 ? syn2NameSplit[0] : "";
            string syn2OwnerName = syn2NameSplit.Length >= 2 ? syn2NameSplit[1] : "";

            if (syn1ObjectName != syn2ObjectName)
            {
                return false;
            }

            if (syn1OwnerName != syn2OwnerName)
            {
                return false;
            }

            return true;
        }
	
        #endregion
    }
}
