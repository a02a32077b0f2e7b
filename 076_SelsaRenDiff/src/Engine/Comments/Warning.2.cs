using SelsaRen.Common.Scripting;
using System;


namespace SelsaRen.Diff.Engine.Comments
{
    /// <summary>
    /// A warning message
    /// </summary>
    public class Warning
    {
        private bool isSourceControlFileLocked = false;

        /// <summary>
        /// Order counter to keep the same order of messages throught High/Medium/Low nested priority groups
        /// </summary>
        private static int orderCounter;

        public WarningPriority Priority { get; set; } = WarningPriority.High;
        public string Description { get; set; } = "";
        public string Caption { get; set; } = "";
        public string ObjectName { get; set; } = "";
        public bool IsSourceControlFile { get; set; } = false;
        public bool IsSourceControlFileLocked
        {
            get
            {
                return isSourceControlFileLocked;
            }

            set
            {
                isSourceControlFileLocked = value;
            }
        }

        public int Order { get; set; }

        /// <summary>
        /// Create new warning message
        /// </summary>
        public Warning(string caption)
        {
            Caption = caption;
            Description = caption;
            // Only this constructor and SetNextCounter assign the counter to Order; the others
            // take an explicit order but still advance it.
            Order = orderCounter;
            orderCounter++;
        }

        /// <summary>
        /// Create new warning message
        /// </summary>
        public Warning(int order, WarningPriority priority, string caption, string description)
        {
            Order = order;
            Caption = caption;
            Description = description;
            Priority = priority;
            orderCounter++;
        }

        /// <summary>
        /// Create new warning message
        /// </summary>
        public Warning(int order, WarningPriority priority, string caption, string description, SqlObject srcObject)
        {
            Order = order;
            Caption = caption;
            Description = description;
            SrcObject = srcObject;
            Priority = priority;
            if (srcObject != null)
            {
                ObjectName = srcObject.QualifiedName;
            }

            orderCounter++;
        }

        /// <summary>
        /// Represents warning priority as number. Enables binding (Convert expression issue)
        /// </summary>
        public int IntPriority
        {
            // The cast is unchecked in both directions, so any int is accepted even if it is not a
            // defined priority.
            get => (int)Priority;

            set => Priority = (WarningPriority)value;
        }

        public SqlObject SrcObject { get; set; }

        /// <summary>
        /// Clears order counter before creating a new comaparison set
        /// </summary>
        public static void ClearCounter()
        {
            orderCounter = 0;
        }

        public void SetNextCounter()
        {
            Order = orderCounter;
            orderCounter++;
        }
    }
}
