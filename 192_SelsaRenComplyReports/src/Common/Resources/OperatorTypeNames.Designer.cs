namespace SelsaRen.Comply.Reports.Common.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class OperatorTypeNames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal OperatorTypeNames() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Comply.Reports.Common.Resources.OperatorTypeNames", typeof(OperatorTypeNames).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
