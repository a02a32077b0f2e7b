/*
 * Plain holder with a single settable Email string.
 */
namespace SelsaRen.Common.QuestID
{
    public class QuestIdEmail
    {
        #region Public properties
        public string Email { get; set; }
        #endregion Public properties
    }
}
