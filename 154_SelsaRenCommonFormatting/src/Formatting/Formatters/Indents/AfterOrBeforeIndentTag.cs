/*
 * Base for indent tags that act on one side of their token only. The apply type fixed at
 * construction makes exactly one of ProcessBefore or ProcessAfter forward to Process, and the
 * other hook does nothing. Subclasses put their stack change in Process.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal abstract class AfterOrBeforeIndentTag : IndentTagBase
    {
        private readonly IndentApplyType m_applyType;

        internal AfterOrBeforeIndentTag(IndentApplyType applyType)
        {
            m_applyType = applyType;
        }

        public IndentApplyType ApplyType
        {
            get { return m_applyType; }
        }

        internal override void ProcessBefore(IndentData data)
        {
            if (ApplyType == IndentApplyType.Before)
            {
                Process(data);
            }
        }

        internal override void ProcessAfter(IndentData data)
        {
            if (ApplyType == IndentApplyType.After)
            {
                Process(data);
            }
        }

        internal abstract void Process(IndentData data);
    }
}
