/*
 * Holds one entry of a synchronization's change summary: a caption, an action or category, and the
 * top-level object and optional sub-object it concerns, with their names, class names and ordering
 * keys. Sub-object order numbers come from a static counter shared by every instance, so they rise
 * in creation order until ClearCounter resets it. Category text is either fixed by the first
 * constructor or built lazily from ActionType on first read. QualifiedName is likewise cached from
 * the top object.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Comments
{
    public class Summary
    {
        /// <summary>
        /// Static and shared by every Summary; only ClearCounter sets them back to zero.
        /// </summary>
        private static int objOrderCounter;
        private static int subOrderCounter;
        private string qualifiedName;
        private string category = "";
        private string subClassName = "";
        /// <summary>
        /// Used when no top object is given, matching TopName's default.
        /// </summary>
        private string topClassName = "Database";

        /// <summary>
        /// Sets the category directly instead of deriving it from an action, and leaves ActionType
        /// at its default. Because the format always inserts a space, category is never empty here,
        /// so the Category getter returns this text and never consults ActionType.
        /// </summary>
        public Summary(string caption, string category, SqlObject topObject, SqlSubObject subObject = null)
        {
            Caption = caption;
            if (topObject != null)
            {
                TopObject = topObject;
                TopOrder = topObject.Order;
                topClassName = topObject.ObjectClassName;
                TopName = topObject.Name;
                objOrderCounter++;
            }
            if (subObject != null)
            {
                SubObject = subObject;
                // Takes the counter's value before incrementing it: the first sub-object summary
                // after ClearCounter gets 0, the next gets 1.
                SubOrder = subOrderCounter;
                subClassName = subObject.ObjectClassName;
                SubName = subObject.Name;
                subOrderCounter++;
            }
            // Prefers the sub-object's class name, then the top object's. The top-object name
            // falls back to the "Database" default when no top object was given. For example,
            // category "Add" with a sub-object yields "Add " followed by SubClassName.
            this.category = string.Format(CultureInfo.InvariantCulture, "{0} {1}", category, !string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : ""));
        }

        /// <summary>
        /// Like the constructors below, this leaves category empty, so Category is derived from
        /// ActionType on first read. TopOrder comes from the object's own Order.
        /// </summary>
        public Summary(string caption, ScriptActionType action, SqlObject topObject, SqlSubObject subObject)
        {
            Caption = caption;
            ActionType = action;
            if (topObject != null)
            {
                TopObject = topObject;
                TopOrder = topObject.Order;
                topClassName = topObject.ObjectClassName;
                TopName = topObject.Name;
                objOrderCounter++;
            }
            if (subObject != null)
            {
                SubObject = subObject;
                SubOrder = subOrderCounter;
                subClassName = subObject.ObjectClassName;
                SubName = subObject.Name;
                subOrderCounter++;
            }
        }

        public Summary(string caption, ScriptActionType action, SqlObject topObject)
        {
            Caption = caption;
            ActionType = action;
            if (topObject != null)
            {
                TopObject = topObject;
                TopOrder = topObject.Order;
                topClassName = topObject.ObjectClassName;
                TopName = topObject.Name;
                objOrderCounter++;
            }
        }

        /// <summary>
        /// This overload and the next take TopOrder from the order argument instead of
        /// topObject.Order. The value is stored only when topObject is not null.
        /// </summary>
        public Summary(long order, string caption, ScriptActionType action,
                       SqlObject topObject, SqlSubObject subObject)
        {
            Caption = caption;
            ActionType = action;
            if (topObject != null)
            {
                TopObject = topObject;
                TopOrder = order;
                topClassName = topObject.ObjectClassName;
                TopName = topObject.Name;
                objOrderCounter++;
            }
            if (subObject != null)
            {
                SubObject = subObject;
                SubOrder = subOrderCounter;
                subClassName = subObject.ObjectClassName;
                SubName = subObject.Name;
                subOrderCounter++;
            }
        }

        public Summary(long order, string caption, ScriptActionType action, SqlObject topObject)
        {
            Caption = caption;
            ActionType = action;
            if (topObject != null)
            {
                TopObject = topObject;
                TopOrder = order;
                topClassName = topObject.ObjectClassName;
                TopName = topObject.Name;
                objOrderCounter++;
            }
        }

        #region Properties

        public ScriptActionType ActionType { get; set; }

        public string Caption { get; set; } = "";

        /// <summary>
        /// Computed once and cached in the field, so changing ActionType after the first read does
        /// not change the result.
        /// </summary>
        public string Category
        {
            get
            {
                if (String.IsNullOrEmpty(category))
                {
                    switch (ActionType)
                    {
                        case ScriptActionType.AddPermissions:
                            category = string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.GuiStrings.SummaryAddPermissionsFor, !string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : ""));
                            break;
                        case ScriptActionType.DropPermissions:
                            category = string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.GuiStrings.SummaryDropPermissionsFor, !string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : ""));
                            break;
                        case ScriptActionType.AddRoleMembers:
                            category = SelsaRen.Diff.Properties.GuiStrings.SummaryAddRoleMembers;
                            break;
                        case ScriptActionType.DropRoleMembers:
                            category = SelsaRen.Diff.Properties.GuiStrings.SummaryDropRoleMembers;
                            break;
                        case ScriptActionType.AlterAuthorization:
                            category = SelsaRen.Diff.Properties.GuiStrings.SummaryAlterAuthorization;
                            break;
                        case ScriptActionType.ChangeDisabledState:
                            category = SelsaRen.Diff.Properties.GuiStrings.SummaryChangeCHECKState;
                            break;
                        default:
                            // Uses the enum member's name, so an action Drop on a summary with no
                            // sub-object gives "Drop " followed by TopClassName.
                            category = string.Format(CultureInfo.InvariantCulture, "{0} {1}", ActionType, !string.IsNullOrEmpty(SubClassName) ? SubClassName : (!string.IsNullOrEmpty(TopClassName) ? TopClassName : ""));
                            break;
                    }
                }
                return category;
            }
        }

        public int CategoryId { get; set; }

        public int ObjectId { get; set; }

        /// <summary>
        /// Returns "" without caching while TopObject is null. Otherwise it reads
        /// TopObject.QualifiedName once and keeps returning that value, even if TopObject is later
        /// replaced.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                if (TopObject == null)
                    return "";
                if (qualifiedName == null)
                    qualifiedName = TopObject.QualifiedName;

                return qualifiedName;
            }
        }

        public string SubClassName
        {
            get { return SqlHelper.GetObjectNameLowercase(subClassName); }
            set { subClassName = value; }
        }

        public SqlSubObject SubObject { get; set; }

        public string SubName { get; set; } = "";

        public int SubOrder { get; set; }

        public string TopClassName
        {
            get { return SqlHelper.GetObjectNameLowercase(topClassName); }
            set { topClassName = value; }
        }

        public SqlObject TopObject { get; set; }

        public string TopName { get; set; } = "Database";

        public long TopOrder { get; set; }

        #endregion

        /// <summary>
        /// Resets both shared counters, so sub-order numbering restarts at 0 for the next batch of
        /// summaries.
        /// </summary>
        public static void ClearCounter()
        {
            objOrderCounter = 0;
            subOrderCounter = 0;
        }

        /// <summary>
        /// For example, Caption "Tables" with TopOrder 5 and SubOrder 2 gives "Tables:5-2".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}-{2}", Caption, TopOrder, SubOrder);
        }

        /// <summary>
        /// Update subOrder with unique value
        /// </summary>
        public void UpdateSubOrder()
        {
            // Draws from the same counter the constructors use, so the new value differs from
            // every SubOrder handed out since the last ClearCounter.
            SubOrder = subOrderCounter;
            subOrderCounter++;
        }
    }
}
