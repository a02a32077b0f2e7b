namespace SelsaRen.Common.SourceControl.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.Common.SourceControl.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not get the full path..
        /// </summary>
        public static string CANTGETFULLPATH {
            get {
                return ResourceManager.GetString("CANTGETFULLPATH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not get or set the current directory..
        /// </summary>
        public static string CANTGETSETCURRENTDIRECTORY {
            get {
                return ResourceManager.GetString("CANTGETSETCURRENTDIRECTORY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not check in [{0}]: {1} file(s) are not checked out by you: {2}.
        /// </summary>
        public static string CHECKINCOULDNT2 {
            get {
                return ResourceManager.GetString("CHECKINCOULDNT2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Strings to compare must not be null..
        /// </summary>
        public static string COMPARINGNULL {
            get {
                return ResourceManager.GetString("COMPARINGNULL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not delete file [{0}]..
        /// </summary>
        public static string COULDNOTDELETEFILE {
            get {
                return ResourceManager.GetString("COULDNOTDELETEFILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not add file: {0}.
        /// </summary>
        public static string COULDNTADDFILE2 {
            get {
                return ResourceManager.GetString("COULDNTADDFILE2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not add folder [{0}]..
        /// </summary>
        public static string COULDNTADDFOLDER {
            get {
                return ResourceManager.GetString("COULDNTADDFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not add label [{0}]..
        /// </summary>
        public static string COULDNTADDLABEL2 {
            get {
                return ResourceManager.GetString("COULDNTADDLABEL2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not check the files to add: {0}.
        /// </summary>
        public static string COULDNTCHECKADDINGFILES {
            get {
                return ResourceManager.GetString("COULDNTCHECKADDINGFILES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not check in the [{0}] folder..
        /// </summary>
        public static string COULDNTCHECKINFOLDER {
            get {
                return ResourceManager.GetString("COULDNTCHECKINFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not check out [{0}]: file [{1}] already exists..
        /// </summary>
        public static string COULDNTCHECKOUTFILEALREADYEXIST {
            get {
                return ResourceManager.GetString("COULDNTCHECKOUTFILEALREADYEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not check out the [{0}] folder..
        /// </summary>
        public static string COULDNTCHECKOUTFOLDER {
            get {
                return ResourceManager.GetString("COULDNTCHECKOUTFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not delete the [{0}] folder..
        /// </summary>
        public static string COULDNTDELETEFOLDER {
            get {
                return ResourceManager.GetString("COULDNTDELETEFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not delete the root folder..
        /// </summary>
        public static string COULDNTDELETEROOT {
            get {
                return ResourceManager.GetString("COULDNTDELETEROOT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find label [{0}] for [{1}]..
        /// </summary>
        public static string COULDNTFINDLABEL {
            get {
                return ResourceManager.GetString("COULDNTFINDLABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find a label of the [{0}] folder..
        /// </summary>
        public static string COULDNTFINDLABELFOLDER {
            get {
                return ResourceManager.GetString("COULDNTFINDLABELFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not get the [{0}] folder..
        /// </summary>
        public static string COULDNTGETFOLDER {
            get {
                return ResourceManager.GetString("COULDNTGETFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not get the value of parameter [{0}] from connection string [{1}]..
        /// </summary>
        public static string COULDNTGETVALUE {
            get {
                return ResourceManager.GetString("COULDNTGETVALUE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not add a label to a folder..
        /// </summary>
        public static string COULDNTLABEL {
            get {
                return ResourceManager.GetString("COULDNTLABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not rename: the name [{0}] is reserved..
        /// </summary>
        public static string COULDNTRENAME1 {
            get {
                return ResourceManager.GetString("COULDNTRENAME1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not rename [{0}]..
        /// </summary>
        public static string COULDNTRENAME2 {
            get {
                return ResourceManager.GetString("COULDNTRENAME2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not rename: the new name is empty..
        /// </summary>
        public static string COULDNTRENAMEEMPTY {
            get {
                return ResourceManager.GetString("COULDNTRENAMEEMPTY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not rename [{0}]..
        /// </summary>
        public static string COULDNTRENAMEHIM {
            get {
                return ResourceManager.GetString("COULDNTRENAMEHIM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not undo check out of the [{0}] folder..
        /// </summary>
        public static string COULDNTUNDOFOLDER {
            get {
                return ResourceManager.GetString("COULDNTUNDOFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not get a version of the [{0}] folder..
        /// </summary>
        public static string COULDNTVERSIONFOLDER {
            get {
                return ResourceManager.GetString("COULDNTVERSIONFOLDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete of [{0}] failed..
        /// </summary>
        public static string DELETEFAILED1 {
            get {
                return ResourceManager.GetString("DELETEFAILED1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete of [{0}] failed: {1} file(s) are not checked out by you: {2}.
        /// </summary>
        public static string DELETEFAILED2 {
            get {
                return ResourceManager.GetString("DELETEFAILED2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Directory [{0}] does not exist..
        /// </summary>
        public static string DIRECTORYNOTEXIST {
            get {
                return ResourceManager.GetString("DIRECTORYNOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to [{0}] version {1} does not exist..
        /// </summary>
        public static string DOESNTEXIST {
            get {
                return ResourceManager.GetString("DOESNTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error cleaning directory [{0}]..
        /// </summary>
        public static string ERRORCLEANINGDIR {
            get {
                return ResourceManager.GetString("ERRORCLEANINGDIR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error clearing the attributes of [{0}]..
        /// </summary>
        public static string ERRORCLEARATTR {
            get {
                return ResourceManager.GetString("ERRORCLEARATTR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error creating directory [{0}]..
        /// </summary>
        public static string ERRORCREATINGDIR {
            get {
                return ResourceManager.GetString("ERRORCREATINGDIR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error creating file [{0}]..
        /// </summary>
        public static string ERRORCREATINGFILE {
            get {
                return ResourceManager.GetString("ERRORCREATINGFILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error deleting file [{0}]..
        /// </summary>
        public static string ERRORDELETEFILE {
            get {
                return ResourceManager.GetString("ERRORDELETEFILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error deleting directory [{0}]..
        /// </summary>
        public static string ERRORDELETINGDIR {
            get {
                return ResourceManager.GetString("ERRORDELETINGDIR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error reading file [{0}]..
        /// </summary>
        public static string ERROREADINGFILE {
            get {
                return ResourceManager.GetString("ERROREADINGFILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error moving file [{0}] to [{1}]..
        /// </summary>
        public static string ERRORMOVEFILE {
            get {
                return ResourceManager.GetString("ERRORMOVEFILE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error parsing connection string [{0}]..
        /// </summary>
        public static string ERRORPARSING {
            get {
                return ResourceManager.GetString("ERRORPARSING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Relative paths are not permitted..
        /// </summary>
        public static string ERRORRELATIVEPATHSNOTPERMITTED {
            get {
                return ResourceManager.GetString("ERRORRELATIVEPATHSNOTPERMITTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File [{0}] is already checked out by {1}..
        /// </summary>
        public static string FILEALREADYBUSY {
            get {
                return ResourceManager.GetString("FILEALREADYBUSY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File [{0}] is already locked..
        /// </summary>
        public static string FILEALREADYLOCKED {
            get {
                return ResourceManager.GetString("FILEALREADYLOCKED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File [{0}] already exists..
        /// </summary>
        public static string FILEEXISTS {
            get {
                return ResourceManager.GetString("FILEEXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File [{0}] does not exist..
        /// </summary>
        public static string FILENOTEXIST {
            get {
                return ResourceManager.GetString("FILENOTEXIST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File path [{0}] is already processed..
        /// </summary>
        public static string FILEPATHALREAYPROCESSED {
            get {
                return ResourceManager.GetString("FILEPATHALREAYPROCESSED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder [{0}] can't be moved to [{1}]: {2}.
        /// </summary>
        public static string FOLDERCANTMOVE {
            get {
                return ResourceManager.GetString("FOLDERCANTMOVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder [{0}] already exists: {1}.
        /// </summary>
        public static string FOLDEREXISTS {
            get {
                return ResourceManager.GetString("FOLDEREXISTS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid file path [{0}]..
        /// </summary>
        public static string INVALIDFILEPATH {
            get {
                return ResourceManager.GetString("INVALIDFILEPATH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item is null..
        /// </summary>
        public static string ITEMISNULL {
            get {
                return ResourceManager.GetString("ITEMISNULL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item [{0}] is obsolete..
        /// </summary>
        public static string ITEMOBSOLETED {
            get {
                return ResourceManager.GetString("ITEMOBSOLETED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Labels are not supported..
        /// </summary>
        public static string LABELSISNOTSUPPORTED {
            get {
                return ResourceManager.GetString("LABELSISNOTSUPPORTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find in [{0}] of [{1}]..
        /// </summary>
        public static string LOGGERFINDCALL {
            get {
                return ResourceManager.GetString("LOGGERFINDCALL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to [{0}] found in [{1}]..
        /// </summary>
        public static string LOGGERFOUND {
            get {
                return ResourceManager.GetString("LOGGERFOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exception: {0}.
        /// </summary>
        public static string LOGGERGENERATEDEXC {
            get {
                return ResourceManager.GetString("LOGGERGENERATEDEXC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exception: {0} Inner exception: {1}.
        /// </summary>
        public static string LOGGERGENERATEDINNEREXC {
            get {
                return ResourceManager.GetString("LOGGERGENERATEDINNEREXC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Implementor [{0}] not found..
        /// </summary>
        public static string LOGGERIMPLEMENTORNOTFOUND {
            get {
                return ResourceManager.GetString("LOGGERIMPLEMENTORNOTFOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Implementor [{0}] is already registered..
        /// </summary>
        public static string LOGGERIMPLEMENTORREGISTERED {
            get {
                return ResourceManager.GetString("LOGGERIMPLEMENTORREGISTERED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to [{0}] is busy: {1}..
        /// </summary>
        public static string LOGGERISBUSY {
            get {
                return ResourceManager.GetString("LOGGERISBUSY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to [{0}] is locked: {1}..
        /// </summary>
        public static string LOGGERISLOCKED {
            get {
                return ResourceManager.GetString("LOGGERISLOCKED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Local path [{0}] of [{1}] is being created..
        /// </summary>
        public static string LOGGERLPISCREATING {
            get {
                return ResourceManager.GetString("LOGGERLPISCREATING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to [{0}] not found in [{1}]..
        /// </summary>
        public static string LOGGERNOTFOUND {
            get {
                return ResourceManager.GetString("LOGGERNOTFOUND", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Implementor [{0}] registered..
        /// </summary>
        public static string LOGGERREGIMPLEMENTOR {
            get {
                return ResourceManager.GetString("LOGGERREGIMPLEMENTOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to URLs [{0}] and [{1}] are identical..
        /// </summary>
        public static string LOGGERURLSIDENTICAL {
            get {
                return ResourceManager.GetString("LOGGERURLSIDENTICAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to URLs [{0}] and [{1}] are not identical..
        /// </summary>
        public static string LOGGERURLSNOTIDENTICAL {
            get {
                return ResourceManager.GetString("LOGGERURLSNOTIDENTICAL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Method {0} is called..
        /// </summary>
        public static string METHODIN {
            get {
                return ResourceManager.GetString("METHODIN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Method {0} is finished..
        /// </summary>
        public static string METHODOUT {
            get {
                return ResourceManager.GetString("METHODOUT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name [{0}] can't contain invalid characters..
        /// </summary>
        public static string NAMECOULDNTCONT1 {
            get {
                return ResourceManager.GetString("NAMECOULDNTCONT1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name [{0}] can't contain path delimiters..
        /// </summary>
        public static string NAMECOULDNTCONT2 {
            get {
                return ResourceManager.GetString("NAMECOULDNTCONT2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name [{0}] can't contain a path..
        /// </summary>
        public static string NAMECOULDNTCONT3 {
            get {
                return ResourceManager.GetString("NAMECOULDNTCONT3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path [{0}] is not allowed..
        /// </summary>
        public static string NOTALLOWEDPATH {
            get {
                return ResourceManager.GetString("NOTALLOWEDPATH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not check out [{0}]: files {1} ({2}) are checked out by other users..
        /// </summary>
        public static string NOTUSECANTCHECKOUT {
            get {
                return ResourceManager.GetString("NOTUSECANTCHECKOUT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path must not be null..
        /// </summary>
        public static string NULLPATH {
            get {
                return ResourceManager.GetString("NULLPATH", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path to check must not be null..
        /// </summary>
        public static string NULLPATHCHECK {
            get {
                return ResourceManager.GetString("NULLPATHCHECK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paths to compare must not be null..
        /// </summary>
        public static string NULLPATHCOMPARE {
            get {
                return ResourceManager.GetString("NULLPATHCOMPARE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Strings must not be null..
        /// </summary>
        public static string NULLSTRINGS {
            get {
                return ResourceManager.GetString("NULLSTRINGS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not parse the path of branch [{0}]..
        /// </summary>
        public static string PARSE_PATH_ERROR {
            get {
                return ResourceManager.GetString("PARSE_PATH_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preparation of the commit failed..
        /// </summary>
        public static string PREPARATION_OF_COMMIT_FAILED {
            get {
                return ResourceManager.GetString("PREPARATION_OF_COMMIT_FAILED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source control error: {0}.
        /// </summary>
        public static string SCERROR {
            get {
                return ResourceManager.GetString("SCERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source control error {0}: {1}.
        /// </summary>
        public static string SCNUMERICALERROR {
            get {
                return ResourceManager.GetString("SCNUMERICALERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set a correct local path for [{0}]..
        /// </summary>
        public static string SETCORRECTLP {
            get {
                return ResourceManager.GetString("SETCORRECTLP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set the local path of [{0}]..
        /// </summary>
        public static string SETLPPROPERTY {
            get {
                return ResourceManager.GetString("SETLPPROPERTY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set the local path of [{0}] to get it..
        /// </summary>
        public static string SETLPPROPERTYTOGET {
            get {
                return ResourceManager.GetString("SETLPPROPERTYTOGET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set the local path of [{0}] to get it..
        /// </summary>
        public static string SETLPTOGET1 {
            get {
                return ResourceManager.GetString("SETLPTOGET1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set the local path of [{0}] to get label [{1}]..
        /// </summary>
        public static string SETLPTOGET2 {
            get {
                return ResourceManager.GetString("SETLPTOGET2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set the normalization type..
        /// </summary>
        public static string SETNORMTYPE {
            get {
                return ResourceManager.GetString("SETNORMTYPE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Strings must not be null..
        /// </summary>
        public static string STARTINGNULL {
            get {
                return ResourceManager.GetString("STARTINGNULL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The target file [{0}] is a directory..
        /// </summary>
        public static string THETARGETFILEISDIRECTORY {
            get {
                return ResourceManager.GetString("THETARGETFILEISDIRECTORY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to load the versions of [{0}]..
        /// </summary>
        public static string UNABLELOAD {
            get {
                return ResourceManager.GetString("UNABLELOAD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo check out of [{0}] could not release {1} file(s): {2}.
        /// </summary>
        public static string UNDOCOULDNTRELEASE {
            get {
                return ResourceManager.GetString("UNDOCOULDNTRELEASE", resourceCulture);
            }
        }
    }
}
