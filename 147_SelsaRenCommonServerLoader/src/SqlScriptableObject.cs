/*
 * Adds SQL script generation to named SMO wrappers. In snapshot mode the script is the string
 * collection stored under this object's UniqId. Without a snapshot, a live object is scripted by
 * ScriptGenerator<T>, and an absent object gives an empty collection.
 */
using System.Collections.Specialized;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public abstract class SqlScriptableObject<T>: SqlNamedObject<T> where T: SqlSmoObject
    {
        internal SqlScriptableObject(T OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        public SqlScriptableObject()
        {
        }
        #region Implementation
        #region Methods - protected
        // Generate Sql for this object
        protected StringCollection GenerateScript()
        {
            // Passes null options to the full overload.
            return GenerateScript(null);
        }

        protected StringCollection GenerateScript(ScriptGeneratorOptions Options)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // The stored "AxScript" entry is returned in place of regenerating a script, so
                // the options argument has no effect here.
                return XmlSerializationHelper.FromXmlStringCollection(m_reader, this, UniqId, "AxScript");
            }
            if (OriginalObject == null)
            {
                return new StringCollection();
            }
            var SG = new ScriptGenerator<T>(OriginalObject, this, Options);
            return SG.Generate();
        }
        #endregion

        #endregion
    }
}
