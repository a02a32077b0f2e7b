/*
 * Supplies the script that creates the shared source-control schema. It is an embedded template
 * formatted with only the target database at {0} and the schema name at {1}, returned as one entry
 * keyed SC Schema. The order value SourceControlSchema places it among the other setup objects,
 * whose tables and procedures use SHARED_SCHEMA_NAME as their schema.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;


namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateSourceControlSchema : FrameworkObjectBase
    {
        private const string SC_SCHEMA = "SC Schema";

        #region constructor
        internal CreateSourceControlSchema(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            OrderOfExecution = (int)FrameworkOrderOfExecution.SourceControlSchema;
        }
        #endregion constructor

        #region override
        /// <summary>
        /// Represents NonQuery running command text
        /// </summary>
        public override string CommandText
        {
            get
                {
                    return CmdHelper.CreateSchema;
                }
        }

        /// <summary>
        /// Marks if the object is created
        /// </summary>
        protected override bool ObjectCreated
        {
            get; set;
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Dictionary<string, string> commands = new Dictionary<string, string>();
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCSchema.sql"));
            // With only two arguments, a template that uses {2} or contains any unescaped brace
            // throws FormatException.
            string script = reader.ReadToEnd();
            //Execute commands on database-object level
            commands.Add(SC_SCHEMA, string.Format(script, Info.TargetDatabase, Resource.SHARED_SCHEMA_NAME));

            // Exactly one entry is returned, under the key SC Schema.
            return commands;
        }

        #endregion override
    }
}
