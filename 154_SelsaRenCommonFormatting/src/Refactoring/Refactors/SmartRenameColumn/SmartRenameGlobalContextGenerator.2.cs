namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// Generate context for rename object in smart rename of object
    /// </summary>
    internal class SmartRenameGlobalContextGenerator : RefactorTextObjectGlobalContextGenerator
    {
        /// <summary>
        /// The generator stores the values so that every GetContext call builds a fresh context
        /// from the same inputs.
        /// </summary>
        private readonly string m_oldColumnName;

        private readonly string m_newColumnName;

        private readonly SmartRenameColumnHelper m_helper;

        private readonly SqlObject m_obj;

        private readonly bool m_renameViewColumn;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartRenameGlobalContextGenerator"/> class
        /// </summary>
        /// <param name="oldColumnName">Old column name</param>
        /// <param name="newColumnName">New column name</param>
        /// <param name="helper">Smart rename helper of column</param>
        /// <param name="obj">Sql object</param>
        /// <param name="renameViewColumn">Flag that determine if view column renamed</param>
        internal SmartRenameGlobalContextGenerator(string oldColumnName, string newColumnName, SmartRenameColumnHelper helper, SqlObject obj, bool renameViewColumn)
        {
            m_oldColumnName = oldColumnName;
            m_newColumnName = newColumnName;
            m_helper = helper;
            m_obj = obj;
            m_renameViewColumn = renameViewColumn;
        }

        /// <summary>
        /// Gets new context
        /// </summary>
        /// <returns>New context</returns>
        internal override RefactorTextObjectGlobalContext GetContext()
        {
            // A new context is returned on each call, so no state is shared between processed
            // texts.
            return new SmartRenameGlobalContext(m_oldColumnName, m_newColumnName, m_helper, m_obj, m_renameViewColumn);
        }
    }
}
