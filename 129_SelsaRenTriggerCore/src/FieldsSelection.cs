using System;
using System.Collections.Generic;
using SelsaRen.Trigger.Core;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// objects that manages selections in fields
    /// </summary>
    public class FieldsSelection
    {
        /// <summary>
        /// String that contains last error 
        /// </summary>
        public static string LastErrorString
        {
            // Holds the message for the last field excluded by any Apply call; it is never
            // cleared, so a run that excludes nothing keeps the earlier message.
            get
            {
                return lastErrorString;
            }
        }
        static private string lastErrorString = string.Empty;

        /// <summary>
        /// Apply options on collection if not override check value
        /// </summary>
        /// <param name="coll">collection to apply</param>
        /// <param name="excluded">colection that contains fields that are changed because options prevent it</param>
        /// <param name="check">value of check to apply. If null then used value in properties</param>
        public static void ApplyOptions(List<Field> coll, out List<Field> excluded, bool? check)
        {
            // When AllFields is set no field is excluded; otherwise the bits of FieldsExcluded
            // select the rules: 0x01 primary key, 0x02 row key, 0x04 image, 0x08 text or ntext.
            // For example 0x05 excludes primary key and image fields.
            if (TriggerOptions.RootOptions.AllFields)
                Apply(coll, out excluded, check, false, false, false, false);
            else
                Apply(coll, out excluded, check,
                        (TriggerOptions.RootOptions.FieldsExcluded & 0x01) == 0x01,
                        (TriggerOptions.RootOptions.FieldsExcluded & 0x02) == 0x02,
                        (TriggerOptions.RootOptions.FieldsExcluded & 0x04) == 0x04,
                        (TriggerOptions.RootOptions.FieldsExcluded & 0x08) == 0x08);
        }

        /// <summary>
        /// Apply check to collection
        /// </summary>
        /// <param name="collection">Collection to apply</param>
        /// <param name="excluded">Collection that contain fields that are changed because options prevent it</param>
        /// <param name="check">New value of check.If null then used value in properties</param>
        /// <param name="primaryKey">Don't check primary key field</param>
        /// <param name="designatedKey">Don't check custom field</param>
        /// <param name="imageField">Don't check image field</param>
        /// <param name="textField">Don't check text field</param>
        private static void Apply(List<Field> collection, out List<Field> excluded, bool? check, bool primaryKey, bool designatedKey, bool imageField, bool textField)
        {
            excluded = new List<Field>();
            try
            {

                foreach (Field c in collection)
                {
                    bool oldValue = c.IsChecked;
                    // Each field is unchecked first, so an excluded field always ends up
                    // unchecked, even if it was checked before.
                    c.IsChecked = false;
                    // Rules are tested in order and the first match wins, so a field matching
                    // several rules is added to excluded only once.
                    if ((primaryKey) && (c.IsInPrimaryKey))
                    {
                        excluded.Add(c);
                        lastErrorString = Properties.strings.PreventCheckPK;
                        continue;
                    }
                    if ((designatedKey) && (c.IsInRowKey))
                    {
                        excluded.Add(c);
                        lastErrorString = Properties.strings.PreventCheckCustom;
                        continue;
                    }
                    if ((imageField) && (c.SQL_Datatype == "image"))
                    {
                        excluded.Add(c);
                        lastErrorString = Properties.strings.PreventCheckImage;
                        continue;
                    }
                    if ((textField) && ((c.SQL_Datatype == "text") || (c.SQL_Datatype == "ntext")))
                    {
                        excluded.Add(c);
                        lastErrorString = Properties.strings.PreventCheckText;
                        continue;
                    }
                    // A null check keeps the field's previous value, so options can be reapplied
                    // without changing allowed selections.
                    c.IsChecked = check ?? oldValue;
                }
            }
            catch
            {
            }
        }
    }
}
