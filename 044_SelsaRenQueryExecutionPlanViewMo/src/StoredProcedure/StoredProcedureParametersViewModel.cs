namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Provides normal classes to host data about stored procedure parameters
    /// </summary>
    public class StoredProcedureParametersViewModel : ViewModelBase
    {

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StoredProcedureParametersViewModel"/> is output.
        /// </summary>
        /// <value>
        /// <c>true</c> if output; otherwise, <c>false</c>.
        /// </value>
        public bool IsOutput
        {
            get { return m_isOutput; }
            set
            {
                m_isOutput = value;
                // Raises ParameterType, not IsOutput, because the displayed text depends on this
                // flag.
                RaisePropertyChanged("ParameterType");
            }
        }

        /// <summary>
        /// The IsOutput
        /// </summary>
        private bool m_isOutput;

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        public string ParameterName
        {
            get { return m_parameterName; }
            set
            {
                m_parameterName = value;
                RaisePropertyChanged("ParameterName");
            }
        }

        /// <summary>
        /// The ParameterName
        /// </summary>
        private string m_parameterName;

        /// <summary>
        /// Gets the default value for parameter
        /// </summary>
        public object Defaultalue { get; set; }

        /// <summary>
        /// Indicates if default value exist for parameter
        /// </summary>
        public bool HasDefault { get; set; }

        /// <summary>
        /// Gets the proper type name
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Gets the proper size for the parameter type
        /// </summary>
        public int TypeLength
        {
            get { return m_typeLength; }
            set
            {
                m_typeLength = value;
                // DataType is derived from this length, so that is the notification raised here.
                RaisePropertyChanged("DataType");
                ;
            }
        }

        /// <summary>
        /// The TypeLength
        /// </summary>
        private int m_typeLength;

        /// <summary>
        /// Gets the data type of the parameter
        /// </summary>
        public string DataType
        {
            // A negative length shows as max. For example, nvarchar with -1 shows as
            // "nvarchar(max)" and with 50 as "nvarchar(50)".
            get { return TypeName + "(" + (TypeLength < 0 ? "max" : TypeLength.ToString()) + ")"; }
        }

        /// <summary>
        /// Use DEFAULT keyword within stored procedure to set its default value
        /// </summary>
        public bool UseDefaultValue
        {
            get { return m_useDefaultValue; }
            set
            {
                m_useDefaultValue = value;
                // The three options exclude each other. The flag stops the setters from calling
                // each other again while one of them updates the rest. Choosing DEFAULT clears the
                // NULL choice and the value.
                if (m_shouldRiseEvents)
                {
                    m_shouldRiseEvents = false;
                    RaisePropertyChanged("UseDefaultValue");
                    UseNullValue = false;
                    RaisePropertyChanged("UseNullValue");
                    Value = string.Empty;
                    RaisePropertyChanged("Value");
                    m_shouldRiseEvents = true;
                }
            }
        }

        /// <summary>
        /// The UseNullValue
        /// </summary>
        private bool m_useNullValue = true;

        /// <summary>
        /// Use NULL value to execute
        /// </summary>
        public bool UseNullValue
        {
            get { return m_useNullValue; }
            set
            {
                m_useNullValue = value;
                if (m_shouldRiseEvents)
                {
                    m_shouldRiseEvents = false;
                    // Choosing NULL, or setting it false, clears DEFAULT and empties the value.
                    UseDefaultValue = false;
                    RaisePropertyChanged("UseDefaultValue");
                    RaisePropertyChanged("UseNullValue");
                    Value = string.Empty;
                    RaisePropertyChanged("Value");
                    m_shouldRiseEvents = true;
                }
            }
        }

        /// <summary>
        /// The m_shouldRiseEvents
        /// </summary>
        private bool m_shouldRiseEvents = true;

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                if (m_shouldRiseEvents)
                {
                    m_shouldRiseEvents = false;
                    RaisePropertyChanged("Value");
                    // Typing a value turns NULL on only when the text is empty. For example, ""
                    // selects NULL and "5" deselects it. DEFAULT is always cleared.
                    UseNullValue = string.IsNullOrEmpty(value);
                    RaisePropertyChanged("UseNullValue");
                    UseDefaultValue = false;
                    RaisePropertyChanged("UseDefaultValue");
                    m_shouldRiseEvents = true;
                }
            }
        }

        /// <summary>
        /// The m_value
        /// </summary>
        private string m_value;

        /// <summary>
        /// Gets a string representation of datatype for parameter
        /// </summary>
        public string ParameterType
        {
            get
            {
                if (IsOutput)
                {
                    return "Input/Output";
                }

                return "Input";
            }
        }

        /// <summary>
        /// The m_useDefaultValue
        /// </summary>
        private bool m_useDefaultValue;
    }
}
