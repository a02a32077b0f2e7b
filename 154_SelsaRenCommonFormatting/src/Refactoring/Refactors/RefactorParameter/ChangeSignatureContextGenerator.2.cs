/*
 * Stores the metadata helper, signature, parameter helper and SQL object given to its constructor,
 * and on each GetContext call wraps the metadata helper and signature in a ChangeSignatureAction,
 * then returns a RefactorParameterContext built from that action, the helper and the object.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Provides logic for generating procedure context
    /// </summary>
    internal class ChangeSignatureContextGenerator : Refactors.RefactorTextObject.RefactorTextObjectGlobalContextGenerator
    {
        private readonly Refactoring.Helpers.MetadataHelper m_metadataHelper;
        private readonly Signature m_signature;
        private readonly SqlObject m_sqlObject;
        private readonly RefactorParameterHelper m_helper;

        internal ChangeSignatureContextGenerator(Refactoring.Helpers.MetadataHelper metadataHelper,
            Signature signature,
            RefactorParameterHelper helper,
            SqlObject sqlObject)
        {
            m_metadataHelper = metadataHelper;
            m_signature = signature;
            m_sqlObject = sqlObject;
            m_helper = helper;
        }

        /// <summary>
        /// Gets context for a sql object 
        /// </summary>
        /// <returns>Global context</returns>
        internal override Refactors.RefactorTextObject.RefactorTextObjectGlobalContext GetContext()
        {
            // A new action and context are made on every call, so contexts from separate calls
            // never share one action object.
            return new RefactorParameterContext(new ChangeSignatureAction(m_metadataHelper, m_signature),
                m_helper,
                m_sqlObject);
        }
    }
}
