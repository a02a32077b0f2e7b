/*
 * Describes one step of an action list, such as a row insert or a trigger disable. The constructor
 * turns a SummaryActionType into display text in ActionType and an image index in ImageIndex. It
 * also stamps each instance with an Order taken from a counter that every Summary shares, and
 * ClearCounter resets that counter to zero so numbering can restart. GetImageIndex maps a caption
 * string to image indices, comparing without regard to case.
 */
using System;

namespace SelsaRen.DataDiff.Engine.Comments
{
    public class Summary
    {
        public string Caption { get; set; } = string.Empty;
        public string ActionType { get; set; }
        public int CategoryId { get; set; }
        public int ObjectId { get; set; }

        /// <summary>
        /// Fixed at construction; -1 marks an action type with no mapped image.
        /// </summary>
        internal int ImageIndex { get; }
        /// <summary>
        /// Static, so numbering carries on across every Summary created until ClearCounter sets it
        /// back to zero.
        /// </summary>
        private static int s_objOrderCounter;
        /// <summary>
        /// Creation sequence number; SummaryCollection.SaveSummariesToFile sorts by this rather
        /// than by the order items were added.
        /// </summary>
        public int Order { get; }
        /// <summary>
        /// Gives an empty string rather than null when no SummaryObject is attached.
        /// </summary>
        public string QualifiedName => SummaryObject == null ? string.Empty : SummaryObject.Name;
        public SummaryObject SummaryObject { get; set; }

        /// <summary>
        /// The caption is stored as given; actionType only decides ActionType and ImageIndex.
        /// </summary>
        public Summary(string caption, SummaryActionType actionType, SummaryObject topObject)
        {
            Caption = caption;
            SummaryObject = topObject;

            switch (actionType)
            {
                case SummaryActionType.CreateIndexes:
                    ActionType = "Create indexes and unique constraints";
                    ImageIndex = 68;
                    break;
                case SummaryActionType.DeleteRow:
                    ActionType = "Delete row";
                    ImageIndex = 2;
                    break;
                case SummaryActionType.DisableChecks:
                    ActionType = "Disable check constraints";
                    ImageIndex = 67; //minus icon
                    break;
                case SummaryActionType.DisableForeignKeys:
                    ActionType = "Disable foreign keys";
                    ImageIndex = 67;
                    break;
                case SummaryActionType.DisableTriggers:
                    ActionType = "Disable triggers";
                    ImageIndex = 67;
                    break;
                case SummaryActionType.DropIndexes:
                    ActionType = "Drop indexes and unique constraints";
                    ImageIndex = 67;
                    break;
                case SummaryActionType.EnableChecks:
                    ActionType = "Enable check constraints";

                    ImageIndex = 68; //plus icon
                    break;
                case SummaryActionType.EnableForeignKeys:
                    ActionType = "Enable foreign keys";
                    ImageIndex = 68;
                    break;
                case SummaryActionType.EnableTriggers:
                    ActionType = "Enable triggers";
                    ImageIndex = 68;
                    break;
                case SummaryActionType.InsertRow:
                    ActionType = "Insert row";
                    ImageIndex = 3;
                    break;
                case SummaryActionType.UpdateRow:
                    ActionType = "Update row";
                    ImageIndex = 4;
                    break;
                case SummaryActionType.ExecutePreProcessingScript:
                    ActionType = "Execute pre-processing script";
                    ImageIndex = 103; //script icon
                    break;
                case SummaryActionType.ExecutePostProcessingScript:
                    ActionType = "Execute post-processing script";
                    ImageIndex = 103; //script icon
                    break;
                // An unlisted action type leaves ActionType null and ImageIndex at -1, but Order
                // is still assigned below.
                default:
                    ImageIndex = -1;
                    break;
            }

            // The counter is read and then incremented, so the first Summary after ClearCounter
            // gets Order 0, the next gets 1, and so on.
            Order = s_objOrderCounter;
            s_objOrderCounter++;
        }

        public static void ClearCounter() { s_objOrderCounter = 0; }

        /// <summary>
        /// Uppercases with the invariant culture, so "delete row" and "Delete Row" both return 2,
        /// and any caption not listed returns -1. A null caption throws, because ToUpperInvariant
        /// is called on it.
        /// </summary>
        internal static int GetImageIndex(string caption)
        {
            switch (caption.ToUpperInvariant())
            {
                case "CREATE INDEXES":
                    return 68;
                case "DELETE ROW":
                    return 2;
                case "DISABLE CHECK CONSTRAINTS":
                    return 67;
                case "DISABLE FOREIGN KEYS":
                    return 67;
                case "DISABLE TRIGGERS":
                    return 67;
                case "DROP INDEXES":
                    return 67;
                case "ENABLE CHECK CONSTRAINTS":
                    return 68;
                case "ENABLE FOREIGN KEYS":
                    return 68;
                case "ENABLE TRIGGERS":
                    return 68;
                case "INSERT ROW":
                    return 3;
                case "UPDATE ROW":
                    return 4;
                // Both script captions fall through to the same index.
                case "EXECUTE PRE-PROCESSING SCRIPT":
                case "EXECUTE POST-PROCESSING SCRIPT":
                    return 103;
                default:
                    return -1;
            }
        }
    }
}
