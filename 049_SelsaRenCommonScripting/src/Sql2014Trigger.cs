/*
 * A trigger for the 2014 model that adds a UsesNativeCompilation flag, which is tagged
 * XmlSerializableAttribute and stays false until set.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Trigger : Sql2012Trigger, ISql2014ModuleObject
    {
        private bool usesNativeCompilation;

        [XmlSerializableAttribute]
        public bool UsesNativeCompilation
        {
            get { return usesNativeCompilation; }
            set { usesNativeCompilation = value; }
        }
    }
}
