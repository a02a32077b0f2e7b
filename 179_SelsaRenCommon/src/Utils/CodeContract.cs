using System;

namespace SelsaRen.Common.Utils
{
    public static class CodeContract
    {
        /// <summary>
        /// Used for parameter checking. Check if argument is diferent from null.
        /// </summary>
        /// <typeparam name="ReferenceType"></typeparam>
        /// <param name="reference"></param>
        /// <param name="argumentName"></param>
        public static void ArgumentNotNull<ReferenceType>(ReferenceType reference, string argumentName)
        {
            if (reference == null) { throw new ArgumentNullException(argumentName); }
        }

        /// <summary>
        /// Used for logic assumptions. Throws exception if reference is null.
        /// </summary>
        /// <typeparam name="ReferenceType"></typeparam>
        /// <param name="reference"></param>
        /// <param name="message"></param>
        public static void ReferenceNotNull<ReferenceType>(ReferenceType reference, string message)
        {
            if (reference == null) { throw new NullReferenceException(message); }
        }

        /// <summary>
        /// Check argument state
        /// </summary>
        /// <param name="condition">Condition of argument validity</param>
        /// <param name="message">Exception message if condition is false</param>
        public static void ArgumentConditionIsTrue(bool condition, string message)
        {
            if (condition == false) { throw new ArgumentException(message); }
        }
        
    }
}
