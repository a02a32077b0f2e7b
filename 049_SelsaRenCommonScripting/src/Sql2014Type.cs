/*
 * A type object for the 2014 model with an added IsMemoryOptimized flag, which is tagged
 * XmlSerializableAttribute and is false by default.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Type : Sql2012Type, ISql2014Type
    {
        private bool isMemoryOptimized;

        [XmlSerializableAttribute]
        public bool IsMemoryOptimized
        {
            get { return isMemoryOptimized; }
            set { isMemoryOptimized = value; }
        }
    }
}
