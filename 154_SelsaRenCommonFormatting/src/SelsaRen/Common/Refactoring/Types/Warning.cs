using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Refactoring.Types
{ 
    /// <summary>
    /// Warning class - represent information about the warning message that the result of the refactoring operation contains
    /// </summary>
    public class Warning
    {
        /// <summary>
        /// The type of the message
        /// </summary>
        private readonly RefactoringMessageType type;

        /// <summary>
        /// The severity of the message
        /// </summary>
        private readonly MessageSeverity severity;

        /// <summary>
        /// Warning caption
        /// </summary>
        private readonly string caption;

        /// <summary>
        /// Warning description
        /// </summary>
        private string description;

        /// <summary>
        /// The unique name of the source <see cref="SelsaRen.Common.Scripting.SqlObject"/>
        /// </summary>
        private readonly string objectName;

        /// <summary>
        /// The order of the message
        /// </summary>
        private readonly int order;

        /// <summary>
        /// The instance of the source <see cref="SelsaRen.Common.Scripting.SqlObject"/>
        /// </summary>
        private readonly SqlObject sourceObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="Warning"/> class from a sync engine warning
        /// </summary>
        /// <param name="warning">Warning object</param>
        internal Warning(SelsaRen.Diff.Engine.Comments.Warning warning)
        {
            // A sync engine warning brings its own caption, description, object name, order and
            // source object, and the type is always SyncWarning.
            this.caption = warning.Caption;
            this.description = warning.Description;
            this.objectName = warning.ObjectName;
            this.order = warning.Order;
            this.sourceObject = warning.SrcObject;
            this.type = RefactoringMessageType.SyncWarning;
            WarningPriority warningPriority = warning.Priority;
            // Any priority other than the three named ones maps to None.
            switch (warningPriority)
            {
                case WarningPriority.Medium:
                    this.severity = MessageSeverity.Medium;
                    break;

                case WarningPriority.Low:
                    this.severity = MessageSeverity.Low;
                    break;

                case WarningPriority.High:
                    this.severity = MessageSeverity.High;
                    break;

                default:
                    this.severity = MessageSeverity.None;
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Warning"/> class
        /// </summary>
        /// <param name="text">Warning text</param>
        /// <param name="severity">Warning severity</param>
        internal Warning(string text, MessageSeverity severity)
        {
            // Caption and description get the same text. Object name and source object stay null,
            // and order stays 0.
            this.caption = text;
            this.description = text;
            this.type = RefactoringMessageType.RefactorWarning;
            this.severity = severity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Warning"/> class
        /// </summary>
        /// <param name="text">Warning text</param>
        /// <param name="sourceObject">Source object</param>
        /// <param name="order">Message order</param>
        internal Warning(string text, SqlObject sourceObject, int order)
        {
            this.caption = text;
            this.description = text;
            this.order = order;
            this.sourceObject = sourceObject;
            // A null source object gives an empty object name rather than null.
            this.objectName = sourceObject != null ? sourceObject.QualifiedName : string.Empty;
            this.type = RefactoringMessageType.RefactorWarning;
            // Warnings built this way always get Medium severity.
            this.severity = MessageSeverity.Medium;
        }

        /// <summary>
        /// Severity of the message
        /// </summary>
        public enum MessageSeverity
        {
            /// <summary>
            /// High severity
            /// </summary>
            High = 1,

            /// <summary>
            /// Medium severity
            /// </summary>
            Medium = 2,

            /// <summary>
            /// Low severity
            /// </summary>
            Low = 3,

            /// <summary>
            /// No severity
            /// </summary>
            None = 0
        }

        /// <summary>
        /// Type of the refactoring message
        /// </summary>
        public enum RefactoringMessageType
        {
            /// <summary>
            /// Refactoring message
            /// </summary>
            RefactorWarning,

            /// <summary>
            /// Generated by sync engine
            /// </summary>
            SyncWarning
        }

        /// <summary>
        /// Returns message type
        /// </summary>
        public Warning.RefactoringMessageType Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Returns warning severity
        /// </summary>
        public MessageSeverity Severity
        {
            get
            {
                return this.severity;
            }
        }

        /// <summary>
        /// Returns warning caption
        /// </summary>
        public string Caption
        {
            get
            {
                return this.caption;
            }
        }

        /// <summary>
        /// Returns warning description
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            internal set
            {
                // Internal so ParserWarning can add the error position to the text while Caption
                // stays unchanged.
                this.description = value;
            }
        }

        /// <summary>
        /// Returns severity in interger format
        /// </summary>
        public int IntPriority
        {
            get
            {
                // The values are High 1, Medium 2, Low 3 and None 0, so an ascending sort on this
                // puts None first, then High through Low.
                return (int)this.severity;
            }
        }

        /// <summary>
        /// Returns warning order
        /// </summary>
        public int Order
        {
            get
            {
                return this.order;
            }
        }

        /// <summary>
        /// Unique name of the source object (SqlObject.QualifiedName)
        /// </summary>
        public string ObjectName
        {
            get
            {
                return this.objectName;
            }
        }

        /// <summary>
        /// The instance of the source object which has caused a warning. Can be null
        /// </summary>
        [System.CLSCompliant(false)]
        public SqlObject SourceObject
        {
            get
            {
                return this.sourceObject;
            }
        }
    }
}
