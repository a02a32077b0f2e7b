namespace SelsaRen.Comply.Reports.Common.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class ParameterNames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal ParameterNames() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Comply.Reports.Common.Resources.ParameterNames", typeof(ParameterNames).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
