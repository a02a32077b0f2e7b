/*
 * Exception with a fixed Message, thrown when no usable token can be obtained.
 */
using System;

namespace SelsaRen.Common.QuestID
{
    public class QuestIdNotValidException : ApplicationException
    {
        #region Public properties

        public override string Message => "Quest ID token is not valid";
        #endregion Public properties
    }
}
