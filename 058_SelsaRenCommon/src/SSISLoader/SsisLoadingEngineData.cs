/*
 * Supplies, per SSIS version, the tables that configure the loader. These say which collection
 * types map to which item types, which member names go with each collection, which interfaces
 * count as elements, and which loader and creator objects to use. Every method reads its Type
 * objects from the SsisLibraryManager instance for the given version. Each method picks the
 * 100-suffixed types from MsSql2008 on and the 90-suffixed ones below it. Each call builds new
 * arrays and, for creators and loaders, new instances, so what the caller gets back is not shared
 * with other calls.
 */
using SelsaRen.Common.SsisLoader.ElementLoaders;
using System;
using System.Collections;
using System.Collections.Generic;



namespace SelsaRen.Common.SsisLoader
{
    internal class SsisLoadingEngineData
    {
        /// <summary>
        /// Pairs collection types with arrays of member names. The version's path collection, with
        /// StartPoint and EndPoint, comes first, followed by fixed entries for errors, precedence
        /// constraints, for-each variable mappings and for-each items. DtsErrors and ForEachItems
        /// get empty name arrays. The general IEnumerable entry with Name is appended last, after
        /// all the specific types.
        /// </summary>
        public static KeyValuePair<Type, string[]>[] GetCollectionKeys(SsisVersion version)
        {
            var result = new List<KeyValuePair<Type, string[]>>();

            var slm = SsisLibraryManager.GetInstance(version);

            // From 2008 on the pipeline uses the 100-suffixed interfaces and earlier versions use
            // the 90-suffixed ones. Only one path collection type is registered per version.
            if (version >= SsisVersion.MsSql2008)
            {
                result.Add(new KeyValuePair<Type, string[]>(slm.IDtsPathCollection100Type, new string[] { "StartPoint", "EndPoint" }));
            }
            else
            {
                result.Add(new KeyValuePair<Type, string[]>(slm.IDtsPathCollection90Type, new string[] { "StartPoint", "EndPoint" }));
            }

            result.AddRange(new[]
            {
                new KeyValuePair<Type, string[]>(slm.DtsErrorsType, new string[0]),
                new KeyValuePair<Type, string[]>(slm.PrecedenceConstraintType, new string[] { "ConstrainedExecutable", "PrecedenceExecutable" }),
                new KeyValuePair<Type, string[]>(slm.ForEachVariableMappingsType, new string[] { "VariableName" }),
                new KeyValuePair<Type, string[]>(slm.ForEachItemsType, new string[0]),
                new KeyValuePair<Type, string[]>(typeof(IEnumerable), new string[] { "Name" })
            });

            return result.ToArray();
        }

        /// <summary>
        /// Pairs each collection type with the type of its items. ForEachItems is added for every
        /// version, one branch adds eleven pipeline pairs, and 2012 and later versions also get
        /// parameter assignments. For example, MsSql2012 yields 1 + 11 + 1 = 13 pairs, while
        /// MsSql2008 or an earlier version yields 12.
        /// </summary>
        public static KeyValuePair<Type, Type>[] GetCollections(SsisVersion version)
        {
            var result = new List<KeyValuePair<Type, Type>>();

            var slm = SsisLibraryManager.GetInstance(version);

            result.Add(new KeyValuePair<Type, Type>(slm.ForEachItemsType, slm.ForEachItemType));

            // These >= and < tests rely on SsisVersion members having underlying values that rise
            // with the release year. If the enum were reordered, versions would fall into the
            // wrong branch.
            if (version >= SsisVersion.MsSql2008)
            {
                result.AddRange(new[]
                {
                    new KeyValuePair<Type, Type>(slm.IDtsComponentMetaDataCollection100Type, slm.IDtsComponentMetaData100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsCustomPropertyCollection100Type, slm.IDtsCustomProperty100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsExternalMetadataColumnCollection100Type, slm.IDtsExternalMetadataColumn100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsFriendlyEnumCollection100Type, slm.IDtsFriendlyEnum100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsInputCollection100Type, slm.IDtsInput100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsInputColumnCollection100Type, slm.IDtsInputColumn100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsOutputCollection100Type, slm.IDtsOutput100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsOutputColumnCollection100Type, slm.IDtsOutputColumn100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsPathCollection100Type, slm.IDtsPath100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsRuntimeConnectionCollection100Type, slm.IDtsRuntimeConnection100Type),
                    new KeyValuePair<Type, Type>(slm.IDtsVirtualInputColumnCollection100Type, slm.IDtsVirtualInputColumn100Type)
                });
            }
            else
            {
                result.AddRange(new[]
                {
                    new KeyValuePair<Type, Type>(slm.IDtsComponentMetaDataCollection90Type, slm.IDtsComponentMetaData90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsCustomPropertyCollection90Type, slm.IDtsCustomProperty90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsExternalMetadataColumnCollection90Type, slm.IDtsExternalMetadataColumn90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsFriendlyEnumCollection90Type, slm.IDtsFriendlyEnum90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsInputCollection90Type, slm.IDtsInput90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsInputColumnCollection90Type, slm.IDtsInputColumn90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsOutputCollection90Type, slm.IDtsOutput90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsOutputColumnCollection90Type, slm.IDtsOutputColumn90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsPathCollection90Type, slm.IDtsPath90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsRuntimeConnectionCollection90Type, slm.IDtsRuntimeConnection90Type),
                    new KeyValuePair<Type, Type>(slm.IDtsVirtualInputColumnCollection90Type, slm.IDtsVirtualInputColumn90Type)
                });
            }

            // Parameter assignment collections are registered only for 2012 and later versions.
            if (version >= SsisVersion.MsSql2012)
            {
                result.Add(new KeyValuePair<Type, Type>(slm.IDtsParameterAssignments, slm.IDtsParameterAssignment));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns five new creators in a fixed order, each constructed for the given version.
        /// </summary>
        public static ElementCreator[] GetCreators(SsisVersion version)
        {
            return new ElementCreator[]
            {
                new ObjectElementCreator(version),
                new DtsElementCreator(version),
                new PackageVersionCreator(version),
                new ForEachVariableMappingCreator(version),
                new VariableCreator(version)
            };
        }

        /// <summary>
        /// Interfaces the loader treats as elements in their own right. The cache connection
        /// manager interfaces are registered only for 2008 and later versions.
        /// </summary>
        public static Type[] GetInterfaces(SsisVersion version)
        {
            var result = new List<Type>();

            var slm = SsisLibraryManager.GetInstance(version);

            // MainPipeType and ExecutePackageTaskType are registered for every version. The flat
            // file interfaces below come in either the 100 or the 90 form.
            result.Add(slm.MainPipeType);
            result.Add(slm.ExecutePackageTaskType);

            if (version >= SsisVersion.MsSql2008)
            {
                result.Add(slm.IDtsConnectionManagerFlatFile100Type);
                result.Add(slm.IDTSConnectionManagerFlatFileColumn100Type);
                result.Add(slm.IDtsConnectionManagerCache100Type);
                result.Add(slm.IDtsConnectionManagerCacheColumn100Type);
            }
            else
            {
                result.Add(slm.IDtsConnectionManagerFlatFile90Type);
                result.Add(slm.IDTSConnectionManagerFlatFileColumn90Type);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Builds 29 loaders that every version gets, then adds version-specific ones, each
        /// constructed with the version. Worked counts: a version below MsSql2008 gets 29 + 1 + 5 =
        /// 35; MsSql2008 and MsSql2012 get 29 + 1 + 9 = 39; MsSql2014 and later get 29 + 9 = 38.
        /// </summary>
        public static ElementLoader[] GetLoaders(SsisVersion version)
        {
            var result = new List<ElementLoader>();

            result.AddRange(new ElementLoader[]
            {
                new ObjectElementLoader(version),
                new LoggingOptions(version),
                new DtsPackageLoader(version),
                new DtsObjectLoader(version),
                new DtsContainerLoader(version),
                new ForEachLoopLoader(version),
                new PrecedenceConstraintLoader(version),
                new EventInfoLoader(version),
                new VariableLoader(version),
                new LogEntryInfoLoader(version),
                new TaskHostLoader(version),
                new TaskLoader(version),
                new ForEachEnumeratorHostLoader(version),
                new ConnectionManagerLoader(version),
                new ForEachVariableMappingLoader(version),
                new ForEachItemLoader(version),
                new DtsConnectionManagerFlatFileLoader(version),
                new DmQueryTaskLoader(version),
                new ExecuteSqlTaskLoader(version),
                new MessageQueueTaskLoader(version),
                new ScriptTaskLoader(version),
                new WebServiceTaskLoader(version),
                new DtsWebMethodInfoLoader(version),
                new DtsParamInfoLoader(version),
                new ArrayValueLoader(version),
                new ComplexValueLoader(version),
                new ComplexPropertyLoader(version),
                new MainPipeLoader(version),
                new DtsErrorLoader(version)
            });

            // Exec80PackageTaskLoader is added only below MsSql2014, so 2014 and later versions
            // have no loader for that task.
            if (version < SsisVersion.MsSql2014)
            {
                result.Add(new Exec80PackageTaskLoader(version));
            }

            // Besides the 100-suffixed pipeline loaders, this branch adds the cache connection
            // manager and data profiling loaders, which have no counterpart in the 90 branch.
            if (version >= SsisVersion.MsSql2008)
            {
                result.Add(new DtsInput100Loader(version));
                result.Add(new DtsOutput100Loader(version));
                result.Add(new DtsPath100Loader(version));
                result.Add(new DtsCustomProperty100Loader(version));
                result.Add(new DtsComponentMetaData100Loader(version));
                result.Add(new DtsConnectionManagerCacheLoader(version));
                result.Add(new DataProfilingTaskLoader(version));
                result.Add(new ProfileRequestLoader(version));
                result.Add(new ProfileColumnParameterLoader(version));
            }
            else
            {
                result.Add(new DtsInput90Loader(version));
                result.Add(new DtsOutput90Loader(version));
                result.Add(new DtsPath90Loader(version));
                result.Add(new DtsCustomProperty90Loader(version));
                result.Add(new DtsComponentMetaData90Loader(version));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns the package Type from the library manager instance for that version, for callers
        /// that need the root type to load.
        /// </summary>
        public static Type GetPackageType(SsisVersion version)
        {
            return SsisLibraryManager.GetInstance(version).PackageType;
        }
    }
}
