/*
 * Inserts an event notification hint at the hint location as its generated name plus an ON target.
 * When the hint's object is a Sql2005EventNotification, a parent class equal to Database adds ON
 * DATABASE. Any other parent class adds ON QUEUE followed by the parent's qualified name. Keywords
 * pass through ConvertStringToKeywordCase; other hint types return false.
 */
using System;
using System.Text;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class EventNotificationHintProcessor : BaseHintProcessor
    {
        #region Constructor

        public EventNotificationHintProcessor(HintCollection hintCollection) : base(hintCollection) { }

        #endregion

        #region Implements of BaseHintProcessor class

        public override bool ProcessHint(IHint hint)
        {
            ObjectHint eventHint = hint as ObjectHint;
            if (eventHint != null && eventHint.HintType == HintType.EventNotification)
            {
                StringBuilder text = new StringBuilder(GenerateObjectName(eventHint));
                // When the object is of another type the as cast gives null, and only the
                // generated name is inserted.
                Sql2005EventNotification sql2005EventNotification = eventHint.Object as Sql2005EventNotification;

                if (sql2005EventNotification != null)
                {
                    text.Append(ConvertStringToKeywordCase(" ON "));
                    if (sql2005EventNotification.ParentClass == (int)Sql2005EventNotification.EventNotificationParentClass.Database)
                    {
                        text.Append(ConvertStringToKeywordCase("DATABASE"));
                    }
                    else
                    {
                        // Keyword and trailing space are case-converted together before the
                        // qualified name is appended, giving e.g. QUEUE dbo.MyQueue.
                        text.Append(ConvertStringToKeywordCase("QUEUE ") + sql2005EventNotification.Parent.QualifiedName);
                    }
                }

                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, text.ToString());
                return true;
            }
            return false;
        }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        /// <summary>
        /// Returns true, unlike CheckHint, so an uncheck is reported as handled even though no text
        /// changes.
        /// </summary>
        public override bool UnCheckHint(IHint hint)
        {
            return true;
        }

        #endregion
    }
}
