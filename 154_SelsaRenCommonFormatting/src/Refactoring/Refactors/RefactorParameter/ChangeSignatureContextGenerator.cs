/*
 * Keeps the metadata helper, signature, parameter helper and SQL object it is given. Each
 * GetContext call builds a RefactorParameterContext around a new ChangeSignatureAction, so the
 * action's used-parameter dictionaries start empty for every context while the signature and
 * helpers are shared.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ChangeSignatureContextGenerator : RefactorTextObjectGlobalContextGenerator
    {
        private readonly RefactorParameterHelper m_helper;
        private readonly MetadataHelper m_metadataHelper;
        private readonly Signature m_signature;
        private readonly SqlObject m_sqlObject;

        internal ChangeSignatureContextGenerator(MetadataHelper metadataHelper, Signature signature, RefactorParameterHelper helper, SqlObject sqlObject)
        {
            m_metadataHelper = metadataHelper;
            m_signature = signature;
            m_sqlObject = sqlObject;
            m_helper = helper;
        }

        internal override RefactorTextObjectGlobalContext GetContext()
        {
            // A new action per call keeps recorded usages from leaking between contexts.
            return new RefactorParameterContext(new ChangeSignatureAction(m_metadataHelper, m_signature), m_helper, m_sqlObject);
        }
    }
}
