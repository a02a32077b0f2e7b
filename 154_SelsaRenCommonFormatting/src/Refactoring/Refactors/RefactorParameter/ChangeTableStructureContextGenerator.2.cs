using SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Provides logic for generating table structure change context
    /// </summary>
    internal class ChangeTableStructureContextGenerator : RefactorTextObjectGlobalContextGenerator
    {
        /// <summary>
        /// These references are only held until GetContext, which passes all three into the context
        /// unchanged.
        /// </summary>
        private readonly ChangeTableStructureHelper m_helper;
        private readonly SqlObject m_sqlObject;
        private readonly UpdateDataScriptStorage m_storage;

        /// <summary>
        /// Contrustor
        /// </summary>
        internal ChangeTableStructureContextGenerator(ChangeTableStructureHelper helper,
                                                      SqlObject sqlObject,
                                                      UpdateDataScriptStorage storage)
        {
            m_helper = helper;
            m_sqlObject = sqlObject;
            m_storage = storage;
        }

        /// <summary>
        /// Gets context for a sql object 
        /// </summary>
        /// <returns>Global context were changes to be executed are stored</returns>
        internal override RefactorTextObjectGlobalContext GetContext()
        {
            return new ChangeTableStructureContext(m_helper, m_sqlObject, m_storage);
        }
    }
}
