using System.Collections.Generic;

using SelsaRen.Common.Formatting.Helpers;
using SH = SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Find unused variables task result
    /// </summary>
    internal class FindUnusedVariableTaskResult : StatementResult
    {
        /// <summary>
        /// Variables usage
        /// </summary>
        private readonly List<BaseVariableUsage> variables;

        /// <summary>
        /// Find unused variable statement result
        /// </summary>
        /// <param name="index">Statement index</param>
        /// <param name="variables">Variables usage</param>
        public FindUnusedVariableTaskResult(int index, List<BaseVariableUsage> variables) : base(index, string.Empty)
        {
            // Stored by reference; the caller's list is the one exposed through Variables.
            this.variables = variables;
        }
        
        /// <summary>
        /// Variable usage
        /// </summary>
        public List<BaseVariableUsage> Variables
        {
            get { return this.variables; }
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Index {0}'", this.Index);
        }
    }

    /// <summary>
    /// Base variable usage
    /// </summary>
    internal class BaseVariableUsage
    {
        /// <summary>
        /// Full location (for example usage in procedure call).
        /// </summary>
        protected SH.Location location;

        /// <summary>
        /// Usage type (declaration, assignemnt, usage)
        /// </summary>
        protected VariableUsageType usageType;

        /// <summary>
        /// Location of the variable name only
        /// </summary>
        protected SH.Location variableLocation;

        /// <summary>
        /// Indicates whether variable is output. Used for parameters that have output value
        /// </summary>
        protected bool isOutput;

        /// <summary>
        /// Indicates whather variable is parameter. Used for procedure call parameters
        /// </summary>
        protected bool isParameter;

        /// <summary>
        /// Variable usage
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="usageType">Usage type</param>
        internal BaseVariableUsage(GrammarParser.Tokens.Token token, VariableUsageType usageType) : this(new SH.Location(token.Location), usageType)
        {
        }

        /// <summary>
        /// Variable usage
        /// </summary>
        /// <param name="location">Location</param>
        /// <param name="usageType">Usage type</param>
        internal BaseVariableUsage(SH.Location location, VariableUsageType usageType)
        {
            // The variable-name location starts as a separate object built from the full location,
            // so replacing Location later leaves it as it was.
            this.location = location;
            this.variableLocation = new SH.Location(location);
            this.usageType = usageType;
        }

        /// <summary>
        /// Variable usage
        /// </summary>
        /// <param name="location">Location</param>
        /// <param name="usageType">Usage type</param>
        internal BaseVariableUsage(GrammarParser.Location location, VariableUsageType usageType) : this (new SH.Location(location), usageType)
        {
        }

        /// <summary>
        /// Location
        /// </summary>
        internal SH.Location Location
        {
            // Replacing the full location does not update VariableLocation.
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// Usage type
        /// </summary>
        internal VariableUsageType UsageType
        {
            get { return this.usageType; } 
        }

        /// <summary>
        /// Variable name location
        /// </summary>
        public SH.Location VariableLocation
        {
            get { return this.variableLocation; }
        }

        /// <summary>
        /// Indicates whather variable is parameter. Used for procedure call parameters
        /// </summary>
        internal bool IsParameter
        {
            // Set only by the VariableUsage constructors; false otherwise, as is IsOutput.
            get { return this.isParameter; }
        }

        /// <summary>
        /// Indicates whether variable is output. Used for parameters that have output value
        /// </summary>
        public bool IsOutput
        {
            get { return this.isOutput; }
        }
    }

    /// <summary>
    /// Variable usage
    /// </summary>
    internal class VariableUsage : BaseVariableUsage
    {
        /// <summary>
        /// Name of the variable
        /// </summary>
        protected string name;

        /// <summary>
        /// Variable usage
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="usageType">Usage type</param>
        internal VariableUsage(GrammarParser.Tokens.Token token, VariableUsageType usageType) : base(token, usageType)   
        {
            // The name is the raw token text.
            this.name = token.Text;
            // Here the name location and the full location are the same object, replacing the
            // separate one made by the base constructor.
            this.variableLocation = this.location;
        }

        /// <summary>
        /// Variable usage
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="usageType">Usage type</param>
        /// /// <param name="isParameter">Indicates whether usage is part of the parameter list</param>
        internal VariableUsage(GrammarParser.Tokens.Token token, VariableUsageType usageType, bool isParameter) : this(token, usageType)
        {
            // Runs after the two-argument constructor, and IsOutput stays false.
            this.isParameter = isParameter;
        }

        /// <summary>
        /// Variable usage
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="usageType">Usage type</param>
        /// <param name="isParameter">Indicates whether usage is part of the parameter list</param>
        /// <param name="isOutput">Indicates whether parameter is output parameter</param>
        internal VariableUsage(GrammarParser.Tokens.Token token, VariableUsageType usageType, bool isParameter, bool isOutput) : this(token, usageType)
        {
            // Both flags are set after the name and locations are filled by the two-argument
            // constructor.
            this.isParameter = isParameter;
            this.isOutput = isOutput;
        }

        /// <summary>
        /// Variable name
        /// </summary>
        internal string Name
        {
            get { return this.name; }
        }
    }
}
