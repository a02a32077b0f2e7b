/*
 * Carries the position of a tag mismatch found by ScriptHelper.IsStructureClosed. IsOpenTag is
 * true for an unclosed or nested opening tag and false for a stray closing tag; Offset is a
 * character index into the checked text.
 */
using System;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Template parsing exception
    /// </summary>
    public class TemplateParseException : ApplicationException
    {
        public readonly string CloseTag;
        public readonly bool IsOpenTag;
        public readonly int Offset;
        public readonly string OpenTag;

        public TemplateParseException(bool isOpenTag, int offset, string openTag, string closeTag)
        {
            IsOpenTag = isOpenTag;
            Offset = offset;
            OpenTag = openTag;
            CloseTag = closeTag;
        }
    }
}
