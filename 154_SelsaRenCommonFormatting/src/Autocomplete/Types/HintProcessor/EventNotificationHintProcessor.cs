/*
 * Inserts an event notification name, followed by its ON clause when the notification object is
 * present. ProcessHint returns true only for event notification hints.
 */
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class EventNotificationHintProcessor : BaseHintProcessor
    {
        public EventNotificationHintProcessor(HintCollection hintCollection)
            : base(hintCollection)
        { }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool ProcessHint(IHint hint)
        {
            ObjectHint objectHint = hint as ObjectHint;

            if (objectHint != null && objectHint.HintType == HintType.EventNotification)
            {
                StringBuilder textForInsert = new StringBuilder(GenerateObjectName(objectHint));

                Sql2005EventNotification eventNotification = objectHint.Object as Sql2005EventNotification;
                if (eventNotification != null)
                {
                    textForInsert.Append(ConvertStringToKeywordCase(" ON "));

                    // A ParentClass of 0 is written as ON DATABASE. Any other value is written as
                    // ON QUEUE followed by the parent's qualified name.
                    if (eventNotification.ParentClass == 0)
                    {
                        textForInsert.Append(ConvertStringToKeywordCase("DATABASE"));
                    }
                    else
                    {
                        textForInsert.Append(ConvertStringToKeywordCase("QUEUE ") + eventNotification.Parent.QualifiedName);
                    }
                }

                DeletePartialName();

                HintCollection.InsertTextRange(HintCollection.HintLocation, textForInsert.ToString());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports true for any hint and does not touch the text.
        /// </summary>
        public override bool UnCheckHint(IHint hint)
        {
            return true;
        }
    }
}
