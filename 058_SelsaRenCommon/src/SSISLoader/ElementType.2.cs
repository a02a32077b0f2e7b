namespace SelsaRen.Common.SsisLoader
{
    //<summary>
    //Keeps a type of element
    //</summary>
    public class ElementType
    {
        #region Constructor

        //<summary>
        //Initialize a new instance of the ElementType class.
        //</summary>
        public ElementType()
        { }
        #endregion

        #region Package elements
        //<summary>
        //Executables element.
        //</summary>
        internal const string Executable = "Executables";

        //<summary>
        //Precedence constraint element.
        //</summary>
        internal const string PrecedenceConstraint = "PrecedenceConstraint";

        //<summary>
        //Event handler element.
        //</summary>
        internal const string EventHandler = "EventHandler";

        //<summary>
        //Connections element.
        //</summary>
        internal const string ConnectionManager = "Connections";

        //<summary>
        //Log providers element.
        //</summary>
        internal const string LogProvider = "LogProviders";

        //<summary>
        //Variable element.
        //</summary>
        internal const string Variable = "Variables";
        #endregion

    }
}
