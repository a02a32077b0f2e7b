/*
 * A view that adds a UsesNativeCompilation flag, which is false by default, and creates its
 * columns, indexes and statistics as 2014 types.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014View : Sql2012View, ISql2014ModuleObject
    {
        private bool usesNativeCompilation;

        [XmlSerializableAttribute]
        public bool UsesNativeCompilation
        {
            get { return usesNativeCompilation; }
            set { usesNativeCompilation = value; }
        }

        /// <summary>
        /// This overrides the base factory of exactly this name, so renaming it here requires
        /// renaming it in the base.
        /// </summary>
        internal override SqlColumn CreatelColumn()
        {
            return new Sql2014Column();
        }

        internal override SqlIndex CreateIndex()
        {
            return new Sql2014Index();
        }

        internal override SqlStatistics CreateStatistics()
        {
            return new Sql2014Statistics();
        }
    }
}
