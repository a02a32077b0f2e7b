/*
 * Describes a server-scoped endpoint as a scriptable object whose state, protocol type, endpoint
 * type and admin flag are plain settable properties. ExistsStatement builds an EXISTS query
 * against sys.endpoints that matches on the quoted object name. ScriptCreate and ScriptDrop write
 * nothing when the formatter's compatibility level is below Sql2005. Otherwise they write a
 * summary header, the check from ScriptCheckBeforeCreate or ScriptCheckBeforeDrop and a delimiter,
 * then flush the writer. Create writes its own text before calling the base class, while drop
 * calls the base first and stops if that returns false.
 */
using SelsaRen.Common.Scripting;
using System.IO;
using System.Globalization;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting.Sql2005Objects
{
    #region Class Sql2005Endpoint
    internal class Sql2005Endpoint : Sql2005ServerScopedObject
    {
        // whether the endpoint is created for admin or not
        private bool isAdminEndpoint = false;

        public Sql2005Endpoint()
        {
            InitOrder();
        }
        #region Properties

        private string endpointState = string.Empty;
        /// <summary>
        /// State of the endpoint
        /// </summary>
        public string EndpointState
        {
            get { return endpointState; }
            set { endpointState = value; }
        }

        private string protocolType = string.Empty;
        /// <summary>
        /// TCP or HTTP
        /// </summary>
        public string ProtocolType
        {
            get { return protocolType; }
            set { protocolType = value; }
        }

        private string endpointType = string.Empty;
        /// <summary>
        ///  Tsql, SOAP...
        /// </summary>
        public string EndpointType
        {
            get { return endpointType; }
            set { endpointType = value; }
        }

        /// <summary>
        /// Is endpoint created for admin, default is false
        /// </summary>
        public bool IsAdminEndpoint
        {
            get { return isAdminEndpoint; }
            set { isAdminEndpoint = value; }
        }
        #endregion
        
        #region ISqlServerScopedObject Members
        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.All; }
        }

        public override string ObjectClassName
        {
            get { return "Endpoint"; }
        }

        public override string ExistsStatement
        {
            get
            {
                // The N prefix makes the literal produced by SqlQuoted an nvarchar one, and
                // InvariantCulture keeps the formatting independent of the thread's culture.
                return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.endpoints WHERE [name] = N{0})",Formater.SqlQuoted(Name));
            }
        }

        public override bool ScriptCreate(StreamWriter script)
        {
            // Pre-2005 targets get no output at all, yet the method still returns true.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
            {
                return true;
            }

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            ScriptCheckBeforeCreate(script);
            script.Write("NOT IMPLEMENTED");
            script.Write(Formater.Delimiter);
            script.Flush();

            return base.ScriptCreate(script);
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
            {
                return true;
            }

            // The base drop runs before any endpoint text is written; if it returns false, nothing
            // for this object is written and false is passed back.
            if (!base.ScriptDrop(script))
                return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);
            script.Write("NOT IMPLEMENTED");
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }
        #endregion
    }
    #endregion
}
