using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Parameter information.
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// Original parameter
        /// </summary>
        private readonly SqlParameter originalParameter;

        /// <summary>
        /// Parameter name
        /// </summary>
        private string name;

        /// <summary>
        /// Parameter type
        /// </summary>
        private string parameterType;

        /// <summary>
        /// Default value
        /// </summary>
        private string defaultValue;

        /// <summary>
        /// Is output
        /// </summary>
        private bool isOutput;

        /// <summary>
        /// Is output original value
        /// </summary>
        private readonly bool isOutputOriginal;

        /// <summary>
        /// Changed parts
        /// </summary>
        private ChangedParts changes;

        /// <summary>
        /// Specifies type of parameter. Based on type the parameters could be combined or created wrapping feature should be used
        /// </summary>
        private ParameterDataType dataType = ParameterDataType.Other;

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class
        /// </summary>
        /// <param name="name">Parameter name</param>
        internal Parameter(string name)
        {
            // Without an original parameter, OriginalName is empty, OriginalIndex is -1 and the
            // original output value is false.
            this.originalParameter = null;
            this.name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class
        /// </summary>
        /// <param name="parameter">Parameter</param>
        [System.CLSCompliant(false)]
        public Parameter(SqlParameter parameter)
        {
            if (parameter == null)
            {
                throw new System.ArgumentNullException("parameter");
            }

            this.originalParameter = parameter;
            this.name = ((SqlSubObject)parameter).Name;
            this.parameterType = parameter.TypeDefinition;
            // Current and original output start equal, so IsOutputChanged is false until the
            // IsOutput setter sees a different value.
            this.isOutput = this.isOutputOriginal = parameter.IsOutput;
        }

        /// <summary>
        /// Flags for changed parts
        /// </summary>
        [System.Flags]
        private enum ChangedParts
        {
            /// <summary>
            /// Nothing has been changed
            /// </summary>
            None = 0,

            /// <summary>
            /// Parameter has been renamed
            /// </summary>
            Name = 1,

            /// <summary>
            /// Parameter type has been changed
            /// </summary>
            Type = 2,

            /// <summary>
            /// Default value has been changed
            /// </summary>
            DefaultValue = 4,

            /// <summary>
            /// Output has been changed
            /// </summary>
            Output = 8
        }

        /// <summary>
        /// Specifies different type of parameters. Can be combined with wrapping
        /// </summary>
        internal enum ParameterDataType
        {
            /// <summary>
            /// Text data type
            /// </summary>
            Text,

            /// <summary>
            /// Unicode text data type
            /// </summary>
            NText,

            /// <summary>
            /// Image binary data type
            /// </summary>
            Image,

            /// <summary>
            /// Table value parameter variable (TVP)
            /// </summary>
            TableType,

            /// <summary>
            /// Other data type
            /// </summary>
            Other
        }

        /// <summary>
        /// Returns original parameter
        /// </summary>
        [System.CLSCompliant(false)]
        public SqlParameter OriginalParameter
        {
            get
            {
                return this.originalParameter;
            }
        }

        /// <summary>
        /// Returns original parameter name
        /// </summary>
        public string OriginalName
        {
            get
            {
                if (this.originalParameter != null)
                {
                    return ((SqlSubObject)this.originalParameter).Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns origianl 0-based index
        /// </summary>
        internal int OriginalIndex
        {
            get
            {
                if (this.originalParameter != null)
                {
                    // ColumnId is counted from 1, so ColumnId 3 gives index 2.
                    return this.originalParameter.ColumnId - 1;
                }

                return -1;
            }
        }

        /// <summary>
        /// Returns parameter name
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Returns true is parameter is renamed.
        /// </summary>
        public bool IsRenamed
        {
            get
            {
                // The flags are separate bits (1, 2, 4, 8), so each change is tracked on its own;
                // a rename plus a type change gives 3.
                return (this.changes & ChangedParts.Name) > 0;
            }
        }

        /// <summary>
        /// Returns true is parameter type is changed.
        /// </summary>
        public bool IsTypeChanged
        {
            get
            {
                return (this.changes & ChangedParts.Type) > 0;
            }
        }

        /// <summary>
        /// Returns true is parameter default value is changed.
        /// </summary>
        public bool IsDefaultValueChanged
        {
            get
            {
                return (this.changes & ChangedParts.DefaultValue) > 0;
            }
        }

        /// <summary>
        /// Returns true is output modifier is changed.
        /// </summary>
        public bool IsOutputChanged
        {
            get
            {
                return (this.changes & ChangedParts.Output) > 0;
            }
        }

        /// <summary>
        /// Returns true is anything has been changed.
        /// </summary>
        internal bool IsChanged
        {
            get
            {
                // True when any flag is set.
                return this.changes > 0;
            }
        }

        /// <summary>
        /// Returns parameter type
        /// </summary>
        public string ParameterType
        {
            get
            {
                return this.parameterType;
            }

            // Setting this directly records no change; only ChangeType sets the Type flag.
            set
            {
                this.parameterType = value;
            }
        }

        /// <summary>
        /// Returns parameter default value
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return this.defaultValue;
            }

            // Likewise, only ChangeDefaultValue sets the DefaultValue flag.
            set
            {
                this.defaultValue = value;
            }
        }

        /// <summary>
        /// Specifies type of parameter. Based on type the parameters could be combined or created wrapping feature should be used
        /// </summary>
        internal ParameterDataType DataType
        {
            get
            {
                return dataType;
            }

            set
            {
                dataType = value;
            }
        }

        /// <summary>
        /// Readonly parameters cannot be added. They are not editable in dialogs. They are editable only programatically. 
        /// Used to help sync and refactor system to work around parameters combining.
        /// </summary>
        internal bool IsReadOnly
        {
            get
            {
                // Only table-valued parameters count as read-only.
                return dataType == ParameterDataType.TableType;
            }
        }

        /// <summary>
        /// Returns or sets IsOutput modifier
        /// </summary>
        public bool IsOutput 
        {
            get
            {
                return this.isOutput;
            }

            set
            {
                this.isOutput = value;

                // Unlike the other flags, the Output flag is cleared again when the value returns
                // to the original. For example, false, then true, then false leaves no change
                // recorded.
                if (this.isOutputOriginal != this.isOutput)
                {
                    this.changes |= ChangedParts.Output;
                }
                else
                {
                    this.changes &= ~(ChangedParts.Output);
                }
            }
        }

        /// <summary>
        /// Rename parameter
        /// </summary>
        /// <param name="newName">New parameter name</param>
        public virtual void Rename(string newName)
        {
            // The flag is set even when newName equals the current name, and nothing here clears
            // it.
            this.name = newName;
            this.changes |= ChangedParts.Name;
        }

        /// <summary>
        /// Changes parameter type
        /// </summary>
        /// <param name="newType">New parameter type</param>
        public virtual void ChangeType(string newType)
        {
            this.parameterType = newType;
            this.changes |= ChangedParts.Type;
        }

        /// <summary>
        /// Changes parameter deufault value
        /// </summary>
        /// <param name="newDefaultValue">New parameter deufault value</param>
        public virtual void ChangeDefaultValue(string newDefaultValue)
        {
            this.defaultValue = newDefaultValue;
            this.changes |= ChangedParts.DefaultValue;
        }

        /// <summary>
        /// Changes parameter name
        /// </summary>
        /// <param name="newName">New name</param>
        internal void InternalChangeName(string newName)
        {
            // Changes the name without setting the Name flag.
            this.name = newName;
        }
    }
}
