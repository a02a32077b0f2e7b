/*
 * Models a SQL Server application role and scripts it with sp_addapprole and sp_dropapprole. Each
 * statement is preceded by a summary and the base class's existence check.
 */
using System.IO;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public class SqlAppRole : SqlObject
    {
        const string DEFAULT_PASSWORD = "p@ssw0rd";

        internal SqlAppRole() : base()
        {
            objectClass = SqlObjClass.AppRole;

            InitOrder();
        }

        public override string ObjectClassName
        {
            get
            {
                return "Application Role";
            }
        }

        public override string ExistsStatement
        {
            get
            {
                // Matches by name only, among the sysusers rows flagged as application roles.
                return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM dbo.sysusers WHERE [name] = N{0} AND isapprole = 1)", Formater.SqlQuoted(Name));
            }
        }

        /// <summary>
        /// Writes nothing for Azure V11 targets yet still reports success. Otherwise the role's own
        /// statement comes before base.ScriptCreate, the reverse of ScriptDrop, which calls the
        /// base first.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            if (IsScriptForAzureV11)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            ScriptCheckBeforeCreate(script);

            // The placeholders are out of order: {1} is the delimiter that ends the statement.
            script.Write(string.Format(CultureInfo.InvariantCulture, 
                        "EXEC sp_addapprole @rolename=N{0}, @password='{2}'{1}",
                        Formater.SqlQuoted(Name),
                        Formater.Delimiter,
                        DEFAULT_PASSWORD));
            script.Flush();

            base.ScriptCreate(script);

            return true;
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            base.ScriptDrop(script);

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);

            script.Write(string.Format(CultureInfo.InvariantCulture, 
                            "EXEC sp_dropapprole N{0}{1}",
                            Formater.SqlQuoted(Name),
                            Formater.Delimiter));
            script.Flush();

            return true;
        }
    }
}
