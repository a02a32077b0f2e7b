using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.Comments
{
    /// <summary>
    /// A warning raised during comparison; Order records creation sequence across all warnings.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class Warning
    {
        public string Caption { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string ObjectName { get; set; } = string.Empty;
        /// <summary>
        /// New warnings default to High unless the caller lowers the priority.
        /// </summary>
        public WarningPriority Priority { get; set; } = WarningPriority.High;

        /// <summary>
        /// Priority integer value of the warning
        /// </summary>
        public int IntPriority
        {
            get => (int) Priority;
            // Any integer is accepted, even one that matches no WarningPriority member.
            set => Priority = (WarningPriority) value;
        }

        /// <summary>
        /// Indicates if the version control file is locked if there is one configured
        /// </summary>
        public bool IsSourceControlFileLocked { get; set; }

        /// <summary>
        /// Order of the warning is appearance in the collection
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// Source object related to the warning
        /// </summary>
        public SqlObject SrcObject { get; set; }

        private static int orderCounter;

        public Warning(string caption, SqlObject srcObject)
        {
            this.Caption = caption;
            // Description starts as a copy of the caption.
            this.Description = caption;
            this.Order = orderCounter;
            SrcObject = srcObject;
            // ObjectName stays empty when there is no source object.
            if (srcObject != null)
                ObjectName = srcObject.QualifiedName;
            orderCounter++;
        }

        /// <summary>
        /// Call before a new comparison so Order starts again at 0.
        /// </summary>
        public static void ClearCounter()
        {        
            orderCounter = 0;
        }
    }
}
