/*
 * Captures a pair of columns, the first and second side, either of which may be null. At
 * construction it copies each present column's name and type text. Name is a combined label only
 * when both columns exist. MasterColumn and TargetColumn are aliases for Column1 and Column2, and
 * Name1 and Name2 return the captured names.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Model;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
    /// <summary>
    /// Represents a Data Catalog database subobject (e.g. field).
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
    public abstract class CatalogDataSubobject
    {
        public virtual bool Checked { get; set; } = true;

        internal string ColumnName1 { get; set; } = string.Empty;
        internal string ColumnName2 { get; set; } = string.Empty;
        public string FullType1 { get; set; } = string.Empty;
        public string FullType2 { get; set; } = string.Empty;
        public string Name { get; } = string.Empty;

        internal CatalogDataSubobject(
            ISqlTabledObjectColumn aColumn1, ISqlTabledObjectColumn aColumn2)
        {
            this.Column1 = aColumn1;
            this.Column2 = aColumn2;

            if (this.Column1 != null)
            {
                this.ColumnName1 = this.Column1.Name;

                // CLR-typed columns use the user type name as their type text. Every other type
                // uses the column's type statement.
                if (aColumn1.NativeTypeId == NativeTypeId.Clr)
                {
                    this.FullType1 = aColumn1.UserTypeName;
                }
                else
                {
                    this.FullType1 = aColumn1.TypeStatement;
                }
            }

            if (this.Column2 != null)
            {
                this.ColumnName2 = this.Column2.Name;

                if (aColumn2.NativeTypeId == NativeTypeId.Clr)
                {
                    this.FullType2 = aColumn2.UserTypeName;
                }
                else
                {
                    this.FullType2 = aColumn2.TypeStatement;
                }
            }

            // Name stays empty when either column is missing. For example, columns "Id" and "ID"
            // give "Id/ID", because the names differ.
            this.Name = this.Column1 != null && this.Column2 != null ?
                BuildComplexName(this.ColumnName1, this.ColumnName2) :
                string.Empty;
        }

        /// <summary>
        /// String inequality here is ordinal and case-sensitive, so "Id" versus "ID" gives "Id/ID",
        /// while "Id" versus "Id" gives just "Id".
        /// </summary>
        internal static string BuildComplexName(string masterName, string targetName)
        {
            return masterName != targetName ?
                masterName + "/" + targetName :
                masterName;
        }

        internal ISqlTabledObjectColumn Column1 { get; set; }
        internal ISqlTabledObjectColumn Column2 { get; set; }
        internal ISqlTabledObjectColumn MasterColumn
        {
            get { return this.Column1; }
        }
        public string Name1
        {
            get { return this.ColumnName1; }
        }
        public string Name2
        {
            get { return this.ColumnName2; }
        }
        internal ISqlTabledObjectColumn TargetColumn
        {
            get { return this.Column2; }
        }
    }
}
