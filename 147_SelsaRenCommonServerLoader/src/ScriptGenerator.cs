/*
 * Wraps an SMO Scripter to turn one wrapped SMO object into lines of DDL text. The constructor
 * records the target and its owning wrapper, builds the Scripter against the Server at the root of
 * the owner's tree, and copies the chosen options onto it. Generate either asks the Scripter to
 * script the target's URN or, when child objects are requested for a database, scripts the
 * database followed by its non-system schemas, tables, views, functions and procedures. Scripting
 * failures on the single-object path go to ExceptionHandler with the owner as sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Generates a scripted call for the target object
    /// </summary>
    internal class ScriptGenerator<T> where T : Microsoft.SqlServer.Management.Smo.SqlSmoObject
    {
        SqlObjectBase m_Container;
        /// <summary>
        /// Fields must be assigned before Initalize runs, since it reads the container and the
        /// target's type; passing null options yields the defaults.
        /// </summary>
        internal ScriptGenerator(T TargetObject, SqlObjectBase Container, ScriptGeneratorOptions Options)
        {
            this.TargetObject = TargetObject;
            m_Container = Container;
            this.Options = Options;
            Initalize();
        }
        internal ScriptGenerator(T TargetObject, SqlObjectBase Container) : this(TargetObject, Container, null)
        { }


        internal ScriptGeneratorOptions Options { get; set; }
        internal T TargetObject { get; set; }

        private void Initalize()
        {
            var server = (m_Container.GetTopLevelParent().OriginalObject as Microsoft.SqlServer.Management.Smo.Server);
            m_Scripter = new Microsoft.SqlServer.Management.Smo.Scripter(server);
            if (this.Options == null)
            {
                this.Options = new ScriptGeneratorOptions();
            }
            m_Scripter.Options.IncludeIfNotExists = this.Options.IfNotExists;
            m_Scripter.Options.IncludeDatabaseContext = this.Options.IncludeDBContext;

            // The dependency flag is turned on only for target types named in
            // m_DependenciesSupportedObjects; for any other type with dependencies requested, the
            // Scripter keeps its own default value.
            if (this.Options.IncludeDependancies)
            {
                var targetType = this.TargetObject.GetType().Name;
                if (m_DependenciesSupportedObjects.Contains(targetType))
                {
                    m_Scripter.Options.WithDependencies = true;
                }
            }
            else
            {
                m_Scripter.Options.WithDependencies = false;
            }
            if (TargetObject is Microsoft.SqlServer.Management.Smo.Database)
            {
                if (Options.IncludeChildObjects)
                {
                    m_Scripter.Options.DriAll = true;
                }

            }
        }

        internal StringCollection Generate()
        {
            if (TargetObject is Microsoft.SqlServer.Management.Smo.Database)
            {
                // This path has no try block, so exceptions raised while scripting child
                // collections reach the caller directly.
                if (Options.IncludeChildObjects)
                {
                    return ScriptDatabaseWithInnerObjects();
                }
            }

            
            StringCollection script = null;
            try
            {
                script = m_Scripter.Script(new[] { TargetObject.Urn });
            }
            catch (System.Exception Ex)
            {
                // When the handler swallows the error, the caller gets an empty collection rather
                // than null; when suppression is off, the handler rethrows and nothing is
                // returned.
                script = new StringCollection();
                ExceptionHandler.Handle(Ex, m_Container);
            }

            
            return script;
        }

        private List<string> GenerateScriptFromCollection(IEnumerable Collection)
        {
            var returnCollection = new List<string>();

            var workingCollection = Collection;
            // For the five collection types below, system objects are filtered out; any other
            // collection is scripted in full. Each item is scripted with the same options as the
            // Scripter, so IfNotExists and DriAll apply to the children too.
            if (Collection is Microsoft.SqlServer.Management.Smo.StoredProcedureCollection)
            {
                workingCollection = Collection.Cast<Microsoft.SqlServer.Management.Smo.StoredProcedure>().Where(x => !x.IsSystemObject);
            }
            else if (Collection is Microsoft.SqlServer.Management.Smo.UserDefinedFunctionCollection)
            {
                workingCollection = Collection.Cast<Microsoft.SqlServer.Management.Smo.UserDefinedFunction>().Where(x => !x.IsSystemObject);
            }
            else if (Collection is Microsoft.SqlServer.Management.Smo.ViewCollection)
            {
                workingCollection = Collection.Cast<Microsoft.SqlServer.Management.Smo.View>().Where(x => !x.IsSystemObject);
            }
            else if (Collection is Microsoft.SqlServer.Management.Smo.TableCollection)
            {
                workingCollection = Collection.Cast<Microsoft.SqlServer.Management.Smo.Table>().Where(x => !x.IsSystemObject);
            }
            else if (Collection is Microsoft.SqlServer.Management.Smo.SchemaCollection)
            {
                workingCollection = Collection.Cast<Microsoft.SqlServer.Management.Smo.Schema>().Where(x => !x.IsSystemObject);
            }

            foreach (var item in workingCollection)
            {
                foreach (string line in (item as Microsoft.SqlServer.Management.Smo.IScriptable).Script(m_Scripter.Options))
                {
                    returnCollection.Add(line);
                }
            }

            return returnCollection;
        }

        /// <summary>
        /// Type names, compared against GetType().Name, that may be scripted with dependencies; it
        /// holds one entry, DdlTrigger.
        /// </summary>
        string[] m_DependenciesSupportedObjects = new string[] { "DdlTrigger" };

        Microsoft.SqlServer.Management.Smo.Scripter m_Scripter;

        private StringCollection ScriptDatabaseWithInnerObjects()
        {
            var database = TargetObject as Microsoft.SqlServer.Management.Smo.Database;
            // Lines are appended in a fixed order: database, schemas, tables, views, user-defined
            // functions, then stored procedures. The database statement therefore comes first, and
            // schemas come before the objects listed after them.
            var returnStrCollection = database.Script(m_Scripter.Options);
            returnStrCollection.AddRange(GenerateScriptFromCollection(database.Schemas).ToArray());
            returnStrCollection.AddRange(GenerateScriptFromCollection(database.Tables).ToArray());
            returnStrCollection.AddRange(GenerateScriptFromCollection(database.Views).ToArray());
            returnStrCollection.AddRange(GenerateScriptFromCollection(database.UserDefinedFunctions).ToArray());
            returnStrCollection.AddRange(GenerateScriptFromCollection(database.StoredProcedures).ToArray());

            return returnStrCollection;
        }
    }
}
