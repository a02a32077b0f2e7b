/*
 * Wraps a ScriptingHost.ScriptLanguage as a value that can be displayed, compared by language, and
 * implicitly converted to and from the enum and an int. The conversions into this type return the
 * shared CSharp or VbNet instances, so converted values are those same objects. ToString gives
 * "C#" or "VB.NET".
 */
using System;

namespace SelsaRen.Enforce.Engine.Model
{
    public class ConditionLanguage
    {
        public const string CSHARP_NAME = "C#";
        public const string VBNET_NAME = "VB.NET";
        public static ConditionLanguage CSharp { get; } = new ConditionLanguage(ScriptingHost.ScriptLanguage.CSharp);
        public static ConditionLanguage VbNet { get; } = new ConditionLanguage(ScriptingHost.ScriptLanguage.VB);

        /// <summary>
        /// Stays -1 for any language other than C# and VB, because the constructor sets it only for
        /// those two.
        /// </summary>
        public int ImageIndex { get; } = -1;

        public ConditionLanguage(ScriptingHost.ScriptLanguage aLanguage)
        {
            Language = aLanguage;
            if (Language == ScriptingHost.ScriptLanguage.CSharp)
            {
                ImageIndex = 122;
            }
            else if (Language == ScriptingHost.ScriptLanguage.VB)
            {
                ImageIndex = 126;
            }
        }

        public ScriptingHost.ScriptLanguage Language { get; private set; }

        /// <summary>
        /// Two instances are equal when they wrap the same language, even if they are distinct
        /// objects.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;
            return Language.Equals(((ConditionLanguage)obj).Language);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static implicit operator ConditionLanguage(ScriptingHost.ScriptLanguage aValue)
        {
            if (aValue == ScriptingHost.ScriptLanguage.CSharp)
                return CSharp;
            else
                return VbNet;
        }

        /// <summary>
        /// Only 0 maps to C#; every other integer, including negatives, maps to VB.NET.
        /// </summary>
        public static implicit operator ConditionLanguage(int aValue)
        {
            if (aValue == 0)
                return CSharp;
            else
                return VbNet;
        }

        public static implicit operator int(ConditionLanguage anObj)
        {
            return (int) anObj.Language;
        }

        public static implicit operator ScriptingHost.ScriptLanguage(ConditionLanguage anObj)
        {
            return anObj.Language;
        }

        /// <summary>
        /// Any language other than C# is shown as VB.NET.
        /// </summary>
        public override string ToString()
        {
            if (Language == ScriptingHost.ScriptLanguage.CSharp)
                return CSHARP_NAME;
            else
                return VBNET_NAME;
        }
    }
}
