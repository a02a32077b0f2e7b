using Microsoft.SharePoint;
using System.Collections.Generic;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Choice field; Choices comes from the multi-choice base.
    /// </summary>
    public class FieldChoice : FieldMultiChoice
    {
        public FieldChoice(object spObject) : base(spObject)
        {
            // A null ChoicesJumpTo from SharePoint still leaves an empty list, never null.
            SPFieldChoice fieldChoice = spObject as SPFieldChoice;
            ChoicesJumpTo = new List<string>();
            // Both checks are needed: the object may not be a choice field, and the jump-to list
            // may be null.
            if (fieldChoice != null && fieldChoice.ChoicesJumpTo != null)
            {
                foreach (string c in fieldChoice.ChoicesJumpTo)
                {
                    ChoicesJumpTo.Add(c);
                }
            }
        }


        /// <summary>Gets an array containing the option names that are filling choices.</summary>
        /// <returns>An array containing the available choices.</returns>
        [Ignore]
        public List<string> ChoicesJumpTo { get; internal set; }
        /// <summary>Gets a value that indicates whether the choice field renders like a group of radio buttons. </summary>
        /// <returns>A value of type ChoiceFormatType.</returns>
        public ChoiceFormatType EditFormat { get; internal set; }

    }
}
