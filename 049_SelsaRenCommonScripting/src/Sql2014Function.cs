using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents Function for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// All properties which are XmlSerializable represents configuration for Function.
    /// Methods can be used to get an script of an Function.
    /// </summary>
    public class Sql2014Function : Sql2012Function, ISql2014ModuleObject, ISecuredObject
    {
        private bool usesNativeCompilation;

        /// <summary>
        /// The return parameter is created as a Sql2014Parameter, the same type CreateParameter
        /// builds for the other parameters.
        /// </summary>
        internal Sql2014Function() : base()
        {
            ReturnParameter = new Sql2014Parameter();
        }

        /// <summary>
        /// Function is (or will be) natively compiled.
        /// </summary>
        [XmlSerializable]
        public bool UsesNativeCompilation
        {
            get { return usesNativeCompilation; }
            set { usesNativeCompilation = value; }
        }

        /// <summary>
        /// These overrides make base-class loading build 2014 order columns, columns and parameters
        /// for this function.
        /// </summary>
        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2014OrderColumn();
        }

        internal override SqlColumn CreateColumn()
        {
            return new Sql2014Column();
        }

        internal override SqlParameter CreateParameter()
        {
            return new Sql2014Parameter();
        }
        /// <summary>
        /// Exposes the inherited Columns through ISecuredObject.
        /// </summary>
        ColumnsCollection ISecuredObject.Columns => Columns;
    }
}
