/*
 * Extends the 2016 table with two serializable graph flags, node and edge, and makes the table
 * create 2017 XML index objects.
 */
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    using System.Xml.Serialization;

    public class Sql2017Table : Sql2016Table
    {
        private bool isNode;
        private bool isEdge;

        [XmlSerializable]
        public bool IsEdge
        {
            get { return isEdge; }
            set { isEdge = value; }
        }

        [XmlSerializable]
        public bool IsNode
        {
            get { return isNode; }
            set { isNode = value; }
        }

        /// <summary>
        /// Derived from the two flags, so it has no backing field of its own.
        /// </summary>
        public bool IsGraphTable
        {
            get { return IsEdge || IsNode; }
        }
        /// <summary>
        /// Makes XML indexes built for this table Sql2017XmlIndex instances, which can script
        /// selective XML indexes.
        /// </summary>
        internal override Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2017XmlIndex();
        }
    }
}
