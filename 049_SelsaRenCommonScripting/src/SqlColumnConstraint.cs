/*
 * Base for constraints that belong to one column, adding on top of SqlConstraint a Body expression
 * and the ColumnName it applies to, both empty by default. Its Matches pairs constraints by column
 * when constraint names are ignored, and otherwise leaves matching to SqlConstraint.
 */
namespace SelsaRen.Common.Scripting
{
	public abstract class SqlColumnConstraint : SqlConstraint 
	{
        private string body = string.Empty;
        private string columnName = string.Empty;

        [XmlSerializable]
        public string Body
        {
            get { return body; }
            set { body = value; }
        }
        [XmlSerializable]
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        protected abstract string XmlObjectName { get;}
        #region Constructors
        protected SqlColumnConstraint()
            :base()
        {}

        internal SqlColumnConstraint( int id, string name, ISqlObject parent, 
                            IScriptFormatProvider formater)
            :base(id, name, parent, formater)
        {
        }
        #endregion
        #region ISqlObject Members
        /// <summary>
		/// Matches logically SqlSubObjects
		/// </summary>
		/// <param name="subObjectToMatch">
		/// [IN]SqlSubObject to match with
		/// </param>
		/// <returns>
		/// true and true if subobjects names
		/// are matching or
		/// if bodies are matching logically.
		/// </returns>
        public override bool Matches(SqlSubObject subObjectToMatch)
        {
            // Any other sub-object type, or null, gives false.
            if (null== (subObjectToMatch as SqlColumnConstraint))
            {
                return false;
            }
            SqlColumnConstraint scc = subObjectToMatch as SqlColumnConstraint;           


            // With names ignored, two constraints on the same column match regardless of name or
            // body, under the formatter's case option. SqlCheckConstraint replaces this branch
            // with a body comparison.
            if (Formater.Options.IgnoreConstraintNames)
            {
                return Formater.CaseOptedEqualNames(ColumnName, scc.ColumnName);

            }
            else
            {
                return base.Matches (subObjectToMatch);
            }
        }
        #endregion
    }
}
