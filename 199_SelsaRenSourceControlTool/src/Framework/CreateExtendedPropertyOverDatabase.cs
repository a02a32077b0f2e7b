/*
 * Manages a database-level extended property whose name is the shared schema name, in one of two
 * modes selected by DropExtProp. The check query and the generated script both come from the same
 * USE/IF template, so they agree on the database and the property name. By default the check
 * returns -1 only when the property is missing, and the script creates it from an embedded
 * resource. After DropExtProp the check returns -1 only when the property exists, and the script
 * drops it with sp_dropextendedproperty.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateExtendedPropertyOverDatabase : FrameworkObjectBase
    {
        /// <summary>
        /// Mode switch read by both CommandText and ExtractObjectScript; false means create, true
        /// means drop.
        /// </summary>
        private bool m_dropExtProp;
        /// <summary>
        /// Placeholders: {0} is the database and {1} the property name, compared against
        /// fn_listextendedproperty with every argument left at default, which lists database-level
        /// properties. {2} is EXISTS or NOT EXISTS, and {3} is the statement run when the test
        /// holds.
        /// </summary>
        private readonly string m_script = "USE {0} \r\n" +
                                      "IF {2} \r\n" +
                                      "(SELECT name FROM fn_listextendedproperty(default, default, default, default, default, default, default) WHERE name = '{1}') \r\n" +
                                      "{3}";

        #region constructor
        internal CreateExtendedPropertyOverDatabase(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
        }
        #endregion constructor

        #region override
        /// <summary>
        /// Represents ExecutedScalar runned comand text
        /// </summary>
        public override string CommandText
        {
            get
                {  
                    // With the flag false the text reads USE D IF NOT EXISTS (SELECT name ...
                    // WHERE name = 'S') select -1. A scalar of -1 therefore means the property
                    // still has to be created; if it exists, nothing is selected.
                    if (!m_dropExtProp)
                    { 
                        return string.Format(m_script, Info.TargetDatabase, Resource.SHARED_SCHEMA_NAME, "NOT EXISTS", "select -1"); 
                    }
                    
                    return string.Format(m_script, Info.TargetDatabase, Resource.SHARED_SCHEMA_NAME, "EXISTS", "select -1");         

                }
        }

        /// <summary>
        /// Informs does objects were created
        /// </summary>
        protected override bool ObjectCreated
        {
            get; set;
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            Dictionary<string, string> commmands = new Dictionary<string, string>();
            if (m_dropExtProp)
            {
                // Drop mode reuses the template with the EXISTS test, so sp_dropextendedproperty
                // only runs when the property is present. This script is built inline and no
                // resource is read.
                commmands.Add(EXTENDEDPROPERTY, string.Format(m_script, Info.TargetDatabase, Resource.SHARED_SCHEMA_NAME, "EXISTS", 
                   string.Format("EXEC sp_dropextendedproperty @name = N'{0}'", Resource.SHARED_SCHEMA_NAME)));
               
                return commmands;
            }
            Assembly a = Assembly.GetExecutingAssembly();
            StreamReader reader = new StreamReader(a.GetManifestResourceStream(@"SelsaRen.SourceControlTool.Scripts.SharedSCDatabaseExtProp.sql"));
                              
            // Create mode fills only {0}, with the target database, so the resource must use no
            // other index and must double any literal brace.
            commmands.Add(EXTENDEDPROPERTY, string.Format(reader.ReadToEnd(), Info.TargetDatabase));

            return commmands;
        }
        #endregion override
        
        #region internal function
        /// <summary>
        /// One-way switch with no reset. Call it before CommandText and ExtractObjectScript are
        /// read, so that both switch to drop mode together.
        /// </summary>
        internal void DropExtProp()
        {
            m_dropExtProp = true;
        }
        #endregion internal function
    }
}
