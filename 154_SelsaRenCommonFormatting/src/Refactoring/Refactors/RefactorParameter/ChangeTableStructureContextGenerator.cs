/*
 * Builds contexts for table-structure changes from a helper, a SQL object and an update-data
 * script storage given once. Each GetContext call creates a new ChangeTableStructureContext, while
 * those three inputs are shared by every context the generator creates.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ChangeTableStructureContextGenerator : RefactorTextObjectGlobalContextGenerator
    {
        private readonly ChangeTableStructureHelper m_helper;
        private readonly SqlObject m_sqlObject;
        private readonly UpdateDataScriptStorage m_storage;

        internal ChangeTableStructureContextGenerator(ChangeTableStructureHelper helper, SqlObject sqlObject, UpdateDataScriptStorage storage)
        {
            m_helper = helper;
            m_sqlObject = sqlObject;
            m_storage = storage;
        }

        internal override RefactorTextObjectGlobalContext GetContext()
        {
            return new ChangeTableStructureContext(m_helper, m_sqlObject, m_storage);
        }
    }
}
