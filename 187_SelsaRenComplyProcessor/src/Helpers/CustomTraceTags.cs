namespace SelsaRen.Comply.Processor.Helpers
{
    /// <summary>
    /// Class that contains Access List trace tag constants.
    /// </summary>
    public static class AccessListXmlDataTagConstants
    {
        /// <summary>
        /// Default XML remark tag for "Objects".
        /// </summary>
        public const string OBJECTS = "Objects";

        /// <summary>
        /// Default XML remark tag for "Object".
        /// </summary>
        public const string OBJECT = "Object";

        /// <summary>
        /// Default XML remark tag for "Schema".
        /// </summary>
        public const string SCHEMA = "Schema"; 

        /// <summary>
        /// Default XML remark tag for "Name".
        /// </summary>
        public const string NAME = "Name";  
    }

    /// <summary>
    /// Class that contains custom trace tag constants.
    /// </summary>
    public static class CustomXmlDataTagConstants
    {
        /// <summary>
        /// Default XML remark tag for "Actor".
        /// </summary>
        public const string ACTOR = "Actor";

        /// <summary>
        /// Default XML remark tag for "Count".
        /// </summary>
        public const string COUNT = "Count";

        /// <summary>
        /// Default XML remark tag for "FileName".
        /// </summary>
        public const string FILE_NAME = "FileName";

        /// <summary>
        /// Default XML remark tag for "Id".
        /// </summary>
        public const string ID_TAG = "Id"; 

        /// <summary>
        /// Default XML remark tag for "Name".
        /// </summary>
        public const string NAME = "Name";

        /// <summary>
        /// Default XML remark tag for "Path".
        /// </summary>
        public const string PATH = "Path";

        /// <summary>
        /// Default XML remark tag for "ReferencedObjectNames".
        /// </summary>
        public const string REFERENCED_OBJECT_NAMES = "ReferencedObjectNames";

        /// <summary>
        /// Default XML remark tag for "OperationCategory".
        /// </summary>
        public const string OPERATION_CATEGORY = "OperationCategory";

        /// <summary>
        /// Default XML remark tag for "Size".
        /// </summary>
        public const string SIZE = "Size";
    }
}
