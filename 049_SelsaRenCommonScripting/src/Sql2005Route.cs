/*
 * Generates the T-SQL that creates or drops a Service Broker route from the values held on the
 * object. ScriptCreate writes a direct CREATE ROUTE in most cases. When an expiry time is set and
 * parser owner comments are off, it instead writes a batch that turns that absolute time into a
 * count of seconds and runs the CREATE through sp_executesql. Each script method writes a summary
 * from the formatter, an optional existence guard, the statement and the formatter's delimiter,
 * then flushes the writer. Owner, key and authorization handling come from the server-scoped base
 * class.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Route : Sql2005ServerScopedObject
	{
		private string remoteServiceName = String.Empty;
        private string brokerInstance = String.Empty;
        /// <summary>
        /// Absolute expiry moment; it reaches the script only while hasLifetime is true.
        /// </summary>
        private System.DateTime lifetime;
        private bool hasLifetime;
        private string address = String.Empty;
        private string mirrorAddress;
		
        internal Sql2005Route()
            : base()
		{
			objectClass = SqlObjClass.Route;
			InitOrder();
		}
		
        [XmlSerializableAttribute]
        public string RemoteServiceName
        {
            get { return remoteServiceName; }
            set { remoteServiceName = value; }
        }

        [XmlSerializableAttribute]
        public string BrokerInstance
        {
            get { return brokerInstance; }
            set { brokerInstance = value; }
        }

        [XmlSerializableAttribute]
        public System.DateTime Lifetime
        {
            get { return lifetime; }
            // Assigning a lifetime also turns hasLifetime on, so an object that must keep
            // HasLifetime false needs that flag set after Lifetime.
            set { lifetime = value; hasLifetime = true; }
        }

        [XmlSerializableAttribute]
        public bool HasLifetime
        {
            get { return hasLifetime; }
            set { hasLifetime = value; }
        }

        [XmlSerializableAttribute]
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        
        [XmlSerializableAttribute]
        public string MirrorAddress
        {
            get { return mirrorAddress; }
            set { mirrorAddress = value; }
        }

        public override string ObjectClassName
        {
            get { return "Route"; }
        }

        public override SqlObjClass ObjectClass
        {
            get { return SqlObjClass.Route; }
        }

        public override bool ScriptCreate(StreamWriter script)
        {
            // Below SQL Server 2005 compatibility nothing is written and true is returned, as it
            // also is when StopScriptSystemObject is set.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
	            return true;

            if(StopScriptSystemObject)
                return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            if (hasLifetime && !Formater.Options.AddOwnerCommentForParser)
            {
                // We use sp_executesql for creation, if lifetime is specified.
                String varShell = String.Format(CultureInfo.InvariantCulture, "@create_route_{0}", Formater.RemoveWrongCharchters(Name));
				// The formatted value is pasted into both DATEDIFF expressions below.
				String valueStr = Formater.GetFormatedValue(Lifetime);

                script.Write("DECLARE @lifetime_seconds int{0}", Formater.Cr);

                // Creation sql snippet executed by sp_executesql. Defned in a variable for better readability.
                script.Write("DECLARE {0} nvarchar(4000){1}", varShell, Formater.Cr);

				// LIFETIME takes a number of seconds, so the stored moment is measured against the
				// current UTC time. A moment 90 seconds ahead gives 90, while one already past is
				// clamped to 1 rather than a negative or zero value.
				script.Write("SET @lifetime_seconds = CASE WHEN (DATEDIFF(s, GETUTCDATE(), CAST({1} AS DATETIME)) < 0){0}", Formater.Cr, valueStr);
				script.Write("{0}THEN 1 ELSE DATEDIFF(s, GETUTCDATE(), CAST({1} AS DATETIME)) END{2}", Formater.Tab, valueStr, Formater.Cr);
                // Opens an N'...' literal holding the whole CREATE statement; it is closed by the
                // lone quote written after the last clause.
                script.Write("SET {0} = N'{1}", varShell, Formater.Cr);
                script.Write("CREATE ROUTE {0}", QualifiedName);
                
                if(!String.IsNullOrEmpty(OwningPrincipalName))
                    script.Write("{0}{1}AUTHORIZATION {2}", Formater.Cr, Formater.Tab, QualifiedOwningName);

                script.Write("{0}{1}WITH", Formater.Cr, Formater.Tab);

                if (RemoteServiceName.Length > 0)
                    script.Write("{0}{1}SERVICE_NAME = {2},", Formater.Cr, Formater.Tab, Formater.SqlQuoted(RemoteServiceName).Replace("'", "''"));

                if (BrokerInstance.Length > 0)
                    script.Write("{0}{1}BROKER_INSTANCE = {2},", Formater.Cr, Formater.Tab, Formater.SqlQuoted(BrokerInstance).Replace("'", "''"));

                // The literal is broken here so the seconds variable is concatenated in at run
                // time, then reopened for the ADDRESS clause.
                script.Write("{0}{1}LIFETIME = '+ cast(@lifetime_seconds as nvarchar(12))+',", Formater.Cr, Formater.Tab);
                script.Write("{0}{1}ADDRESS = {2}", Formater.Cr, Formater.Tab, Formater.SqlQuoted(Address).Replace("'", "''"));

                if(!String.IsNullOrEmpty(MirrorAddress))
                    script.Write(",{0}{1}MIRROR_ADDRESS = {2}", Formater.Cr, Formater.Tab, Formater.SqlQuoted(MirrorAddress).Replace("'", "''"));

                script.Write("{0}'{0}", Formater.Cr);
                // The existence guard is written after the variable setup, so it applies only to
                // the EXEC that runs the snippet.
                ScriptCheckBeforeCreate(script);
                script.Write("EXEC sp_executesql {0}", varShell);
            }
            else
            {
                // Without a lifetime the statement is written plainly and carries no LIFETIME
                // clause.
                ScriptCheckBeforeCreate(script);
                script.Write("CREATE ROUTE {0}", QualifiedName);
                if(!String.IsNullOrEmpty(OwningPrincipalName))
                    script.Write("{0}{1}AUTHORIZATION {2}", Formater.Cr, Formater.Tab, QualifiedOwningName);

                script.Write("{0}{1}WITH", Formater.Cr, Formater.Tab);

                if (RemoteServiceName.Length > 0)
                    script.Write("{0}{1}SERVICE_NAME = {2},", Formater.Cr, Formater.Tab, Formater.SqlQuoted(RemoteServiceName));

                if (BrokerInstance.Length > 0)
                    script.Write("{0}{1}BROKER_INSTANCE = {2},", Formater.Cr, Formater.Tab, Formater.SqlQuoted(BrokerInstance));

                script.Write("{0}{1}ADDRESS = {2}", Formater.Cr, Formater.Tab, Formater.SqlQuoted(Address));

                if (!String.IsNullOrEmpty(MirrorAddress))
                    script.Write(",{0}{1}MIRROR_ADDRESS = {2}", Formater.Cr, Formater.Tab, Formater.SqlQuoted(MirrorAddress));
            }
                // Both branches end with the delimiter; the base call then appends its own output
                // to the same script.
                script.Write(Formater.Delimiter);
			script.Flush();
			
			return base.ScriptCreate(script);
		}

        public override string ExistsStatement
        {
            // Matches on the bare name in sys.routes, since routes are not schema-qualified.
            get { return String.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.routes WHERE [name] = N{0})", Formater.SqlQuoted(Name)); }
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            // When the base refuses the drop, nothing is written and false is returned.
            if(!base.ScriptDrop(script))
				return false;
			
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP ROUTE {0}", QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
			
			return true;
		}

        public override bool IsSystemObject
		{
			get
			{
				// Only the exact name AutoCreatedLocal counts as a system route; the setter stores
				// its value in the base, but this getter ignores that value.
				return this.Name == "AutoCreatedLocal";			
			}		
		
			set
			{
				base.IsSystemObject = value;
			}
		}
	}
}
