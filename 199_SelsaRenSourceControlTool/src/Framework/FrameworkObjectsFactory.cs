/*
 * Chooses and instantiates the framework object types for the current model and platform. At
 * construction it indexes every type in this assembly that implements IFrameworkObject, keyed by
 * its lowercase name. GetTypeToCreate filters those names by prefix and substring. CreateInstance
 * builds each chosen type with the storage info and data context and sorts the result by
 * OrderOfExecution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.SC;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControlTool.Framework
{
    public class FrameworkObjectsFactory
    {
        private Dictionary<string, Type> m_frameworkObjects;
        private readonly IFrameworkStorageInfo m_info;
        private readonly ISqlDataContext m_sqlDataContext;

        public FrameworkObjectsFactory(IFrameworkStorageInfo info, ISqlDataContext sqlDataContext)
        {
            LoadTypesICanReturn();

            m_info = info;
            m_sqlDataContext = sqlDataContext;
        }

        public IFrameworkObject[] CreateInstance()
        {
            Type[] objectsToCreate = GetTypeToCreate();

            // A null array or null entry yields a single NullFrameworkObject instead.
            if (objectsToCreate == null || objectsToCreate.Any(t => t == null))
            {
                return new IFrameworkObject[] { new NullFrameworkObject(m_info, m_sqlDataContext) };
            }

            // Including NonPublic lets Activator invoke constructors that are protected internal
            // or otherwise not public.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            IFrameworkObject[] toReturn = (from type in objectsToCreate
                                           select
                                               Activator.CreateInstance(type, flags,
                                                   null, new object[] { m_info, m_sqlDataContext }, null) as IFrameworkObject)
                                          .OrderBy(o => o.OrderOfExecution).ToArray();


            return toReturn;
        }


        /// <summary>
        /// Gets object to create depending on database type, model and how it was linked in the first place
        /// </summary>
        private Type[] GetTypeToCreate()
        {
            List<string> types = new List<string>();
            const string name = "databaselog";
            const string baseClassName = "base";
            const string trigger = "trigger";
            const string azure = "azure";

            if (m_info.DevelopmentModel == DatabaseModel.DedicatedDatabaseModel)
            {
                //load FrameworkObjectsDedicated
                foreach (KeyValuePair<string, Type> pair in m_frameworkObjects)
                {
                    // Dedicated model: names ending in base, such as frameworkobjectbase, and
                    // names starting with azure are skipped. Of the rest, only those containing
                    // databaselog or trigger, or starting with null, are kept.
                    if (!pair.Key.EndsWith(baseClassName) && !pair.Key.StartsWith(azure))
                    {
                        if (pair.Key.Contains(name) || pair.Key.Contains(trigger) || pair.Key.StartsWith("null"))
                        {
                            types.Add(pair.Key);
                        }
                    }
                }

                return m_frameworkObjects.Where(s => types.Contains(s.Key)).Select(t => t.Value).ToArray();
            }


            if (!m_info.IsAzure)
            {
                // Shared model outside Azure: everything except azure-prefixed,
                // databaselog-containing and base-suffixed names. On Azure: only azure-prefixed
                // names, with no other filter.
                types.AddRange(m_frameworkObjects.Where(obj => !obj.Key.StartsWith(azure))
                       .Where(obj => !obj.Key.Contains(name) && !obj.Key.EndsWith(baseClassName)).Select(obj => obj.Key));
            }
            else
            {
                types.AddRange(m_frameworkObjects.Where(obj => obj.Key.StartsWith(azure)).Select(obj => obj.Key));
            }

            return m_frameworkObjects.Where(s => types.Contains(s.Key)).Select(t => t.Value).ToArray();
        }

        private void LoadTypesICanReturn()
        {
            m_frameworkObjects = new Dictionary<string, Type>();

            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (type.GetInterface(typeof(IFrameworkObject).ToString()) != null)
                {
                    // Keys are lowercase simple names, which is why the filters above compare
                    // against lowercase text; two types with the same simple name make Add throw.
                    m_frameworkObjects.Add(type.Name.ToLower(), type);
                }
            }
        }
    }
}
