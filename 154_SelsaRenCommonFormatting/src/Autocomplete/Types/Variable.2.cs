using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{   
    /// <summary>
    /// Represent variable declaration.
    /// </summary>
    internal class Variable : Declaration
    {
        #region Properties (internal)

        private string type;
        /// <summary>
        /// Gets or sets the type of variable.
        /// </summary>
        internal string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        #endregion

        #region Methods (public, override)

        public override bool Equals(object obj)
        {
            Variable variable = obj as Variable;
            
            if (variable == null)
            {
                return false;
            }

            // Two variables with no name are never equal, not even to themselves.
            if (string.IsNullOrEmpty(this.Name) ||
                string.IsNullOrEmpty(variable.Name))
            {
                return false;
            }
            // Names compare case-sensitively and ordinally.
            return this.Name.Equals(variable.Name);
        }

        public override int GetHashCode()
        {
            if (this.Name != null)
            {
                return this.Name.GetHashCode();
            }
            return int.MinValue;
        }

        public override string  ToString()
        {
 	         return this.Name;
        }

        #endregion

        #region Methods (constructors)

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class.
        /// </summary>    
        public Variable()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variable"/> class.
        /// </summary>    
        /// <param name="name">Name of the variable- name which follow after DECLARE statement.</param>
        internal Variable(string name, Location location) : base(name, location)
        { }

        internal Variable(string name, string type, Location location)
            : base(name, location)
        {
            this.type = type;
        }

        #endregion
    }
}
