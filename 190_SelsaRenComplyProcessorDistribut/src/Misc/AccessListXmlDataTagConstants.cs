
namespace SelsaRen.Comply.Processor.Distributed.Misc
{
    /// <summary>
    /// Class that contains constants of tags used in XML data for
    /// SQL server <see cref="DataProcessorAccessList"/> and 
    /// <see cref="SchemasAccessList"/>
    /// </summary>
    public static class AccessListXmlDataTagConstants
    {
        /// <summary>
        /// Constant for "Objects" tag
        /// </summary>
        public const string OBJECTS = "Objects";
        /// <summary>
        /// Constant for "Object" tag
        /// </summary>
        public const string OBJECT = "Object";
        /// <summary>
        /// Constant for "Schema" tag
        /// </summary>
        public const string SCHEMA = "Schema";
        /// <summary>
        /// Constant for "Name" tag
        /// </summary>
        public const string NAME = "Name";
    }
}
