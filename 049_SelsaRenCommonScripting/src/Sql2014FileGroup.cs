using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents FileGroup for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// All properties which are XmlSerializable represents configuration for FileGroup.
    /// Methods can be used to get an script of an FileGroup.
    /// </summary>
    public class Sql2014FileGroup : Sql2012FileGroup, ISql2014Object
    {
        /// <summary>
        /// Plain flag with no checks. As an XmlSerializable property, it is part of the filegroup's
        /// serialized configuration.
        /// </summary>
        private bool isMemoryOptimizedData;

        /// <summary>
        /// FileGroup is memory optimized
        /// </summary>
        [XmlSerializable]
        public bool IsMemoryOptimizedData
        {
            get { return isMemoryOptimizedData; }
            set { isMemoryOptimizedData = value; }
        }
    }
}
