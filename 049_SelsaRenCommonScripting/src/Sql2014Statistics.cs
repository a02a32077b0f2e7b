/*
 * Statistics for the 2014 model with one added IsIncremental flag, which is tagged
 * XmlSerializableAttribute and is false by default.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Statistics : Sql2012Statistics
    {
        private bool isIncremental;

        [XmlSerializableAttribute]
        public bool IsIncremental
        {
            get { return isIncremental; }
            set { isIncremental = value; }
        }
    }
}
