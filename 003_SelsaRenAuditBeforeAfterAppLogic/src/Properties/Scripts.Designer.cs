namespace SelsaRen.Audit.BeforeAfter.AppLogic.Properties {
    
    
    /// <summary>
    ///   The before/after database's SQL scripts, read from the Scripts resource (its .resx with the script texts is missing).
    /// </summary>
    internal class Scripts {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Scripts() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.Audit.BeforeAfter.AppLogic.Properties.Scripts", typeof(Scripts).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string CreateBeforeAfterDatabase {
            get {
                return ResourceManager.GetString("CreateBeforeAfterDatabase");
            }
        }
        
        internal static string UpgradeTo2017_01 {
            get {
                return ResourceManager.GetString("UpgradeTo2017_01");
            }
        }
    }
}
