/*
 * Builds the version-specific lists that configure package loading: element creators, element
 * loaders, collection/element type pairs, the properties that key each collection, extra interface
 * types and the package type. Each method takes an SsisVersion and branches on the MsSql2008 and
 * MsSql2012 thresholds, so the `<` and `>=` comparisons depend on the enum's ordering. Type-based
 * lists are resolved through SsisLibraryManager.GetInstance(version), so every Type returned
 * belongs to that version's library. The methods keep no state, and each call builds a new array.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
	internal class SsisLoadingEngineData
	{
		#region Static Functions

		/// <summary>
		/// Returns five creators, each bound to the given version; the same five are returned
		/// whatever the version.
		/// </summary>
		public static ElementCreator[] GetCreators(SsisVersion version)
		{
			return new ElementCreator[]{
				new ObjectElementCreator(version),
				new DtsElementCreator(version),
				new PackageVersionCreator(version),
				new ForEachVariableMappingCreator(version),
				new VariableCreator(version)
			};
		}

		/// <summary>
		/// Starts from a fixed base of 29 loaders and appends version-dependent ones. For example,
		/// MsSql2008 yields 29 + 1 (Exec80) + 9 (the 100 family) = 39 loaders, and MsSql2012 yields
		/// 29 + 9 = 38.
		/// </summary>
		public static ElementLoader[] GetLoaders(SsisVersion version)
		{
			List<ElementLoader> loaders = new List<ElementLoader>();
#pragma warning disable 0618
			// Warning 0618 (use of a member marked Obsolete) is silenced from here until the
			// restore after the version branches.
			loaders.AddRange(new ElementLoader[]{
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

			// The Exec80 package task loader is added only for versions below MsSql2012.
			if (version < SsisVersion.MsSql2012)
			{
				loaders.Add(new Exec80PackageTaskLoader(version));
			}

			// Exactly one family is added: the 100-suffixed loaders plus the cache connection
			// manager and data profiling loaders from MsSql2008 on, or the five 90-suffixed
			// loaders below it, never both.
			if (version >= SsisVersion.MsSql2008)
			{
				loaders.Add(new DtsInput100Loader(version));
				loaders.Add(new DtsOutput100Loader(version));
				loaders.Add(new DtsPath100Loader(version));
				loaders.Add(new DtsCustomProperty100Loader(version));
				loaders.Add(new DtsComponentMetaData100Loader(version));
				loaders.Add(new DtsConnectionManagerCacheLoader(version));
				loaders.Add(new DataProfilingTaskLoader(version));
				loaders.Add(new ProfileRequestLoader(version));
				loaders.Add(new ProfileColumnParameterLoader(version));
			}
			else
			{
				loaders.Add(new DtsInput90Loader(version));
				loaders.Add(new DtsOutput90Loader(version));
				loaders.Add(new DtsPath90Loader(version));
				loaders.Add(new DtsCustomProperty90Loader(version));
				loaders.Add(new DtsComponentMetaData90Loader(version));
			}
#pragma warning restore 0618
			return loaders.ToArray();
		}

		/// <summary>
		/// Pairs each collection type with the type of its elements. ForEachItems is always first,
		/// then eleven pairs from the 100 or 90 family, then parameter assignments from MsSql2012
		/// on; MsSql2012 therefore yields 1 + 11 + 1 = 13 pairs and a version below MsSql2008
		/// yields 12.
		/// </summary>
		public static KeyValuePair<Type, Type>[] GetCollections(SsisVersion version)
		{
			List<KeyValuePair<Type, Type>> collections = new List<KeyValuePair<Type, Type>>();

			// Every type below comes from this one manager instance, so each collection type and
			// its element type belong to the same library version.
			SsisLibraryManager manager = SsisLibraryManager.GetInstance(version);

			collections.Add(new KeyValuePair<Type, Type>(manager.ForEachItemsType, manager.ForEachItemType));
			if (version >= SsisVersion.MsSql2008)
			{
				collections.AddRange(new KeyValuePair<Type, Type>[]{
					new KeyValuePair<Type, Type>(manager.IDtsComponentMetaDataCollection100Type, manager.IDtsComponentMetaData100Type),
					new KeyValuePair<Type, Type>(manager.IDtsCustomPropertyCollection100Type, manager.IDtsCustomProperty100Type),
					new KeyValuePair<Type, Type>(manager.IDtsExternalMetadataColumnCollection100Type, manager.IDtsExternalMetadataColumn100Type),
					new KeyValuePair<Type, Type>(manager.IDtsFriendlyEnumCollection100Type, manager.IDtsFriendlyEnum100Type),
					new KeyValuePair<Type, Type>(manager.IDtsInputCollection100Type, manager.IDtsInput100Type),
					new KeyValuePair<Type, Type>(manager.IDtsInputColumnCollection100Type, manager.IDtsInputColumn100Type),
					new KeyValuePair<Type, Type>(manager.IDtsOutputCollection100Type, manager.IDtsOutput100Type),
					new KeyValuePair<Type, Type>(manager.IDtsOutputColumnCollection100Type, manager.IDtsOutputColumn100Type),
					new KeyValuePair<Type, Type>(manager.IDtsPathCollection100Type, manager.IDtsPath100Type),
					new KeyValuePair<Type, Type>(manager.IDtsRuntimeConnectionCollection100Type, manager.IDtsRuntimeConnection100Type),
					new KeyValuePair<Type, Type>(manager.IDtsVirtualInputColumnCollection100Type, manager.IDtsVirtualInputColumn100Type)
				});
			}
			else
			{
				collections.AddRange(new KeyValuePair<Type, Type>[]{
					new KeyValuePair<Type, Type>(manager.IDtsComponentMetaDataCollection90Type, manager.IDtsComponentMetaData90Type),
					new KeyValuePair<Type, Type>(manager.IDtsCustomPropertyCollection90Type, manager.IDtsCustomProperty90Type),
					new KeyValuePair<Type, Type>(manager.IDtsExternalMetadataColumnCollection90Type, manager.IDtsExternalMetadataColumn90Type),
					new KeyValuePair<Type, Type>(manager.IDtsFriendlyEnumCollection90Type, manager.IDtsFriendlyEnum90Type),
					new KeyValuePair<Type, Type>(manager.IDtsInputCollection90Type, manager.IDtsInput90Type),
					new KeyValuePair<Type, Type>(manager.IDtsInputColumnCollection90Type, manager.IDtsInputColumn90Type),
					new KeyValuePair<Type, Type>(manager.IDtsOutputCollection90Type, manager.IDtsOutput90Type),
					new KeyValuePair<Type, Type>(manager.IDtsOutputColumnCollection90Type, manager.IDtsOutputColumn90Type),
					new KeyValuePair<Type, Type>(manager.IDtsPathCollection90Type, manager.IDtsPath90Type),
					new KeyValuePair<Type, Type>(manager.IDtsRuntimeConnectionCollection90Type, manager.IDtsRuntimeConnection90Type),
					new KeyValuePair<Type, Type>(manager.IDtsVirtualInputColumnCollection90Type, manager.IDtsVirtualInputColumn90Type)
				});
			}

			if (version >= SsisVersion.MsSql2012)
			{
				collections.Add(new KeyValuePair<Type, Type>(manager.IDtsParameterAssignments, manager.IDtsParameterAssignment));
			}

			return collections.ToArray();
		}

		/// <summary>
		/// Maps collection types to the property names that identify their elements. DtsErrors and
		/// ForEachItems get empty name arrays, and the System.Collections.IEnumerable entry keyed
		/// by "Name" is added last, after every specific type.
		/// </summary>
		public static KeyValuePair<Type, string[]>[] GetCollectionKeys(SsisVersion version)
		{
			List<KeyValuePair<Type, string[]>> keys = new List<KeyValuePair<Type, string[]>>();

			SsisLibraryManager manager = SsisLibraryManager.GetInstance(version);

			if (version >= SsisVersion.MsSql2008)
			{
				// Path collections are keyed by two properties, StartPoint and EndPoint, in both
				// the 100 and 90 branches.
				keys.Add(new KeyValuePair<Type, string[]>(manager.IDtsPathCollection100Type, new string[]{"StartPoint", "EndPoint"}));
			}
			else
			{
				keys.Add(new KeyValuePair<Type, string[]>(manager.IDtsPathCollection90Type, new string[]{"StartPoint", "EndPoint"}));
			}

			keys.AddRange(new KeyValuePair<Type, string[]>[]{
				new KeyValuePair<Type, string[]>(manager.DtsErrorsType, new string[]{}),
				new KeyValuePair<Type, string[]>(manager.PrecedenceConstraintType, new string[]{"ConstrainedExecutable", "PrecedenceExecutable"}),
				new KeyValuePair<Type, string[]>(manager.ForEachVariableMappingsType, new string[]{"VariableName"}),
				new KeyValuePair<Type, string[]>(manager.ForEachItemsType, new string[]{}),
				new KeyValuePair<Type, string[]>(typeof(System.Collections.IEnumerable), new string[]{"Name"})
			});
			return keys.ToArray();
		}

		/// <summary>
		/// MainPipe and ExecutePackageTask are always included; the flat-file connection manager
		/// types follow, plus the cache ones from MsSql2008 on, giving six types for those versions
		/// and four below.
		/// </summary>
		public static Type[] GetInterfaces(SsisVersion version)
		{
			List<Type> interfaces = new List<Type>();

			SsisLibraryManager manager = SsisLibraryManager.GetInstance(version);
			interfaces.Add(manager.MainPipeType);
			interfaces.Add(manager.ExecutePackageTaskType);
#pragma warning disable 0618
			if(version >= SsisVersion.MsSql2008)
			{
				interfaces.Add(manager.IDtsConnectionManagerFlatFile100Type);
				interfaces.Add(manager.IDTSConnectionManagerFlatFileColumn100Type);
				interfaces.Add(manager.IDtsConnectionManagerCache100Type);
				interfaces.Add(manager.IDtsConnectionManagerCacheColumn100Type);
			}
			else
			{
				interfaces.Add(manager.IDtsConnectionManagerFlatFile90Type);
				interfaces.Add(manager.IDTSConnectionManagerFlatFileColumn90Type);
			}
#pragma warning restore 0618
			return interfaces.ToArray();
		}

		/// <summary>
		/// Only a lookup: the package Type from the manager for this version.
		/// </summary>
		public static Type GetPackageType(SsisVersion version)
		{
			return SsisLibraryManager.GetInstance(version).PackageType;
		}
		#endregion
	}
}
