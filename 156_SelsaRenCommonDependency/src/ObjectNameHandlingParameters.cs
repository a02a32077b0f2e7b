/*
 * ObjectNameHandlingParameters is a plain value bundle describing how an object name is handled:
 * which parts to include, the delimiter and delimiting rule, and replacement owner/schema and
 * object names. Being a struct it is copied on assignment, and a default instance has IsEmpty
 * false.
 */
namespace SelsaRen.Common.Dependency
{
    public struct ObjectNameHandlingParameters
    {
        private bool isEmpty;
        /// <summary>
        /// The shared instance flagged empty; its other settings keep default values. As a public
        /// static field, a write through it changes it for every reader.
        /// </summary>
        public static ObjectNameHandlingParameters DoNnothing;
        private IncludingType including;
        private QuoteType delimiter;
        private DelimitingRule rule;
        private string objectOwnerSchema;
        private string objectName;
        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
            internal set
            {
                this.isEmpty = value;
            }
        }
        static ObjectNameHandlingParameters()
        {
            // Runs before first use of the type, so the shared instance is already flagged when
            // read.
            DoNnothing.IsEmpty = true;
        }
        public IncludingType Including
        {
            get
            {
                return this.including;
            }
            set
            {
                this.including = value;
            }
        }
        public QuoteType Delimiter
        {
            get
            {
                return this.delimiter;
            }
            set
            {
                this.delimiter = value;
            }
        }
        public DelimitingRule Rule
        {
            get
            {
                return this.rule;
            }
            set
            {
                this.rule = value;
            }
        }
        public string ObjectOwnerSchema
        {
            get
            {
                return this.objectOwnerSchema;
            }
            set
            {
                this.objectOwnerSchema = value;
            }
        }
        public string ObjectName
        {
            get
            {
                return this.objectName;
            }
            set
            {
                this.objectName = value;
            }
        }
    }
}
