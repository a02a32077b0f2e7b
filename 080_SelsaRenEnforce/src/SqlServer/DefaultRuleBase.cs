/*
 * Shared base for defaults and rules. It keeps the scripted object for extended properties and
 * routes text header, body and mode to the SMO object that each subclass supplies through
 * SmoRuleBase. It scripts CREATE through the base class's scripter object, and subclasses
 * implement the bound column and bound type scans.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using Microsoft.SqlServer.Management.Smo;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// A common base class for Default and Rule
    /// </summary>
    public abstract class DefaultRuleBase : SchemaSqlObject, IScriptable
    {
        private readonly SqlObject scripterObject;
        private ExtendedPropertyCollection extendedProperties;

        internal abstract Microsoft.SqlServer.Management.Smo.DefaultRuleBase SmoRuleBase { get; }
        public abstract Column[] EnumBoundColumns();

        public abstract UserDefinedDataType[] EnumBoundDataTypes();

        /// <summary>
        /// There is one constructor per scripted kind, rule or default; each stores its object for
        /// ExtendedProperties.
        /// </summary>
        internal DefaultRuleBase(Database db, Sql2005Rule rule) : base(db, rule)
        {
            scripterObject = rule;
        }

        internal DefaultRuleBase(Database db, Sql2005Default d) : base(db, d)
        {
            scripterObject = d;
        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                {
                    // The collection is created on first access and cached in extendedProperties.
                    extendedProperties = new ExtendedPropertyCollection(scripterObject, this);
                }
                return extendedProperties;
            }
        }

        public string TextBody
        {
            // Each of the three text properties reads through SmoRuleBase on every call, which may
            // trigger the subclass's SMO lookup.
            get { return SmoRuleBase.TextBody; }
        }

        public string TextHeader
        {
            get { return SmoRuleBase.TextHeader; }
        }

        public bool TextMode
        {
            get { return SmoRuleBase.TextMode; }
        }

        public string Script()
        {
            string s;
            scripterSqlObject.ScriptCreate(out s);
            return s;
        }
    }
}
