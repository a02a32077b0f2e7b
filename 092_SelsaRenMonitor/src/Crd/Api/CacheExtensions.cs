/*
 * Extension methods that treat a ConcurrentDictionary keyed by record Id as an in-memory table of
 * monitor records backed by the monitor database. Write methods look up SQL text or a table name
 * for the record type in PocoTableNameResolver. They run it on a freshly opened connection through
 * the private ExecuteQuery or BulkInsert helpers. Those helpers log and rethrow failures, and they
 * pass the dictionary to MonitorCache.Cache.CollectionDirty in a finally block. The write methods
 * here never add to or remove from the dictionary themselves. Lookups such as GetById, Find and
 * the GetAll filters read only its current values, while SelectAll builds a new dictionary from
 * the database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitoring.Dapper;

namespace SelsaRen.Monitor.Crd.Api
{
	using Shared;
	using Shared.CRD.Types;
	using Shared.DotNet;

	[Serializable]
	public static class CacheExtensions
	{
		/// <summary>
		/// Ignores the dictionary it is called on and returns a new one filled from the type's
		/// select query, keyed by each row's Id. Any failure is logged and yields an empty
		/// dictionary rather than an exception, including ToDictionary throwing when two rows share
		/// an Id.
		/// </summary>
		public static ConcurrentDictionary<Guid, T> SelectAll<T>(this ConcurrentDictionary<Guid, T> dic)
			where T : MonitorPoco<T>
		{
			using (var con = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				ConcurrentDictionary<Guid, T> list;
				try
				{
					// If the type is missing from s_typeSelectTypes, this throws
					// KeyNotFoundException, and the catch turns that into an empty result.
					var query = PocoTableNameResolver.s_typeSelectTypes[typeof(T)];

					list = new ConcurrentDictionary<Guid, T>(
						con.Query<T>(query)
							.ToDictionary(x => x.Id, y => y));
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					list = new ConcurrentDictionary<Guid, T>();
				}
				return list;
			}
		}

        /// <summary>
        /// Returns the same record instance on success, and null only for a null record; database
        /// errors propagate from ExecuteQuery.
        /// </summary>
        public static T InsertInto<T>(this ConcurrentDictionary<Guid, T> table, T record)
            where T : MonitorPoco<T>
        {
            if (record == null)
            {
                Logger.Fatal("Empty record sent table:{0}", PocoTableNameResolver.Resolve(typeof(T)));
                return null;
            }

            var query = PocoTableNameResolver.s_typeInsertTypes[typeof(T)];

           ExecuteQuery(table, query, record);
            return record;
        }

        /// <summary>
        /// Returns -1 for no records and otherwise 0, because the per-record helper does not sum
        /// affected rows.
        /// </summary>
        public static int InsertInto<T>(this ConcurrentDictionary<Guid, T> table, IEnumerable<T> records)
            where T : MonitorPoco<T>
        {
            if (records.IsNullOrEmpty())
            {
                return -1;
            }

            var query = PocoTableNameResolver.s_typeInsertTypes[typeof(T)];

            return ExecuteQuery(table, query, records);
        }

		/// <summary>
		/// Chooses update or insert by looking in the in-memory dictionary, not the database, so a
		/// row that exists in the database but not yet in the dictionary takes the insert path. An
		/// update counts as success only if at least one row was affected; an insert succeeds
		/// whenever it does not throw.
		/// </summary>
		public static bool AddOrUpdate<T>(this ConcurrentDictionary<Guid, T> table, T record)
			where T : MonitorPoco<T>
        {
	        if (record == null)
	        {
				Logger.Fatal("Empty record sent table:{0}", PocoTableNameResolver.Resolve(typeof(T)));
				return false;
	        }
	        if (table.GetById(record.Id) != null)
	        {
		        return table.Update(record) > 0;
	        }

	        return table.InsertInto(record) != null;
        }

		/// <summary>
		/// Unlike InsertInto, passes the resolved table name rather than an insert statement to
		/// MonitorDatabaseManager.BulkInsertData. Returns -1 for no records, else 0.
		/// </summary>
		public static int BulkInsert<T>(this ConcurrentDictionary<Guid, T> table, IEnumerable<T> records)
			where T : MonitorPoco<T>
		{
			if (records.IsNullOrEmpty())
			{
				return -1;
			}

			var tableName = PocoTableNameResolver.s_resolutionTable[typeof(T)];

			return BulkInsert(table, tableName, records);
		}

        /// <summary>
        /// The record itself supplies the delete query's parameters, so the parameter names in that
        /// query must match the record's properties.
        /// </summary>
        public static int Delete<T>(this ConcurrentDictionary<Guid, T> table, T record)
            where T : MonitorPoco<T>
		{
			if (record == null)
			{
				Logger.Fatal("Empty guid sent table:{0}", PocoTableNameResolver.Resolve(typeof(T)));
				return -1;
			}

			var query = PocoTableNameResolver.s_typeDeleteTypes[typeof(T)];

		    return ExecuteQuery(table, query, record);
		}

        public static int Delete<T>(this ConcurrentDictionary<Guid, T> table, Guid id)
            where T : MonitorPoco<T>
		{
			if (id == Guid.Empty)
			{
				Logger.Fatal("Empty guid sent table:{0}", PocoTableNameResolver.Resolve(typeof(T)));
				return -1;
			}

			var query = PocoTableNameResolver.s_typeDeleteTypes[typeof(T)];
		    // The helper binds the id as an anonymous object with an Id property, so the delete
		    // query must refer to @Id.
		    return ExecuteQuery(table, query, id);

		}

		public static int DeleteBySource<T>(this ConcurrentDictionary<Guid, T> table, Guid id)
			where T : MonitorPoco<T>
		{
			if (id == Guid.Empty)
			{
				Logger.Fatal("Empty GUID sent by table:{0}", PocoTableNameResolver.Resolve(typeof(T)));
				return -1;
			}

			var tableName = PocoTableNameResolver.Resolve(typeof(T));
			var query = $"DELETE FROM {tableName} WHERE SourceId=@SourceId";

            // The table name is interpolated into the SQL while the id is bound as @SourceId. The
            // helper uses this parameter object in place of its default Id binding.
            return ExecuteQuery(table, query, id, new { SourceId = id });
        }

        public static int DeleteByMeasurementId<T>(this ConcurrentDictionary<Guid, T> table, Guid id)
            where T : MonitorPoco<T>
		{
			if (id == Guid.Empty)
			{
				Logger.Fatal("Empty GUID sent by table:{0}", PocoTableNameResolver.Resolve(typeof(T)));
				return -1;
			}

            var tableName = PocoTableNameResolver.Resolve(typeof(T));
            var query = $"DELETE FROM {tableName} WHERE MeasurementId=@MeasurementId";

            // Same pattern as DeleteBySource, binding the id as @MeasurementId.
            return ExecuteQuery(table, query, id, new { MeasurementId =  id });
        }

        /// <summary>
        /// Returns 0, not -1, for null or empty input; otherwise each record is deleted by its own
        /// statement.
        /// </summary>
        public static int Delete<T>(this ConcurrentDictionary<Guid, T> table, IEnumerable<T> records)
            where T : MonitorPoco<T>
		{
			if (records.IsNullOrEmpty())
			{
				return 0;
			}
			var query = PocoTableNameResolver.s_typeDeleteTypes[typeof(T)];
			return ExecuteQuery(table, query, records);
		}

		/// <summary>
		/// Returns the affected row count, or -1 without logging for a null record.
		/// </summary>
		public static int Update<T>(this ConcurrentDictionary<Guid, T> table, T record)
			where T : MonitorPoco<T>
		{
			if (record == null)
			{
				return -1;
			}
			var query = PocoTableNameResolver.s_typeUpdateTypes[typeof(T)];

			return ExecuteQuery(table, query, record);
		}

		public static int Update<T>(this ConcurrentDictionary<Guid, T> table, IEnumerable<T> records)
			where T : MonitorPoco<T>
		{
            if (records.IsNullOrEmpty())
            {
                return -1;
            }

            var query = PocoTableNameResolver.s_typeUpdateTypes[typeof(T)];

           return ExecuteQuery(table, query, records);
		}

        /// <summary>
        /// Opens a new connection for each call. On failure, the query text and exception are
        /// logged and the exception is rethrown. CollectionDirty runs in finally, so it is called
        /// on failure as well as on success.
        /// </summary>
        private static int ExecuteQuery<T>(ConcurrentDictionary<Guid, T> table, string query, T record)
        {
            using (var con = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return con.Execute(query, record);
                }
                catch (Exception ex)
                {
                    Logger.Error(query);
                    Logger.Exception(ex);
                    throw;
                }
                finally
                {
                    MonitorCache.Cache.CollectionDirty(table);
                }
            }
        }

        private static int ExecuteQuery<T>(ConcurrentDictionary<Guid, T> table, string query, Guid Id, object prop = null)
        {
            using (var con = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    return con.Execute(query, prop ?? new { Id = Id });
                }
                catch (Exception ex)
                {
                    Logger.Error(query);
                    Logger.Exception(ex);
                    throw;
                }
                finally
                {
                    MonitorCache.Cache.CollectionDirty(table);
                }
            }
        }

        private static int ExecuteQuery<T>(ConcurrentDictionary<Guid, T> table, string query, IEnumerable<T> records)
        {
            using (var con = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // Each record runs as its own Execute call with no transaction here, so an
                    // exception partway leaves the earlier records already executed. Affected row
                    // counts are discarded and a fixed 0 is returned.
                    foreach (var x in records)
                    {
                        con.Execute(query, x);
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    Logger.Error(query);
                    Logger.Exception(ex);
                    throw;
                }
                finally
                {
                    MonitorCache.Cache.CollectionDirty(table);
                }
            }
        }

	    /// <summary>
	    /// Follows the same log, rethrow and finally pattern as ExecuteQuery, returning a fixed 0
	    /// once BulkInsertData completes.
	    /// </summary>
	    private static int BulkInsert<T>(ConcurrentDictionary<Guid, T> table, string tableName, IEnumerable<T> records)
	    {
		    using (var con = SharedHelpers.GetOpenSelsaRenMonitorConnection())
		    {
                try
                {
	                MonitorDatabaseManager.BulkInsertData(con, tableName, records);
					return 0;
                }
                catch (Exception ex)
                {
                    Logger.Error(tableName);
                    Logger.Exception(ex);
                    throw;
                }
                finally
                {
                    MonitorCache.Cache.CollectionDirty(table);
                }
            }
        }

        /// <summary>
        /// Returns the record with the given Id
        /// </summary>
        /// <typeparam name="T">MonitorPoco child object</typeparam>
        public static T GetById<T>(this ConcurrentDictionary<Guid, T> list, Guid id)
            where T : MonitorPoco<T>
        {
            // T is a reference type here, so a missing Id leaves record null; AddOrUpdate relies
            // on that null to choose insert.
            T record;
            record = default(T);

            list.TryGetValue(id, out record);
            return record;
        }

        /// <summary>
        /// Returns the record with the given Id, or null when no Id is given
        /// </summary>
        /// <param name="id">Object Id</param>
        public static T GetById<T>(this ConcurrentDictionary<Guid, T> list, Guid? id)
            where T : MonitorPoco<T>
        {
            if (!id.HasValue)
            {
                return null;
            }

            T record;
            record = default(T);

            list.TryGetValue(id.Value, out record);
            return record;
        }

        public static IEnumerable<T> GetAllBySourceId<T>(this ConcurrentDictionary<Guid, T> list, Guid sourceId)
            where T : MonitorPoco<T>, ISource
		{
			// ToList takes a snapshot, so later changes to the dictionary do not affect the
			// returned list.
			return list.Values.Where(x => x.SourceId == sourceId).ToList();
        }

        public static IEnumerable<T> GetAllByMeasurementId<T>(this ConcurrentDictionary<Guid, T> list, Guid measurementId)
            where T : MonitorPoco<T>, IMeasurment
        {
            return list.Values.Where(x => x.MeasurementId == measurementId).ToList();
        }

        public static IEnumerable<T> GetAllByMachine<T>(this ConcurrentDictionary<Guid, T> list, Guid? machine)
            where T : INullableMachine
        {
            // Records without a MachineId never match, and a null machine argument matches nothing
            // because the lifted comparison with null is false.
            return list.Values.Where(x => x.MachineId.HasValue && x.MachineId.Value == machine)
                .ToList();
        }

        public static IEnumerable<T> GetAllByParent<T>(this ConcurrentDictionary<Guid, T> list, Guid parentId)
            where T : IParent
        {
            // Unlike the other filters, this result is not materialized, so it is evaluated
            // against the dictionary's values each time it is enumerated.
            return list.Values.Where(x => x.ParentId == parentId);
        }

        public static IEnumerable<T> GetAllByServer<T>(this ConcurrentDictionary<Guid, T> list, Guid server)
            where T : IServer
		{
			return list.Values.Where(x => x.ServerId == server).ToList();
		}

        public static T GetByServer<T>(this ConcurrentDictionary<Guid, T> list, Guid serverId)
            where T : IServer
        {
            // When several records share a server, which one is returned depends on the
            // dictionary's enumeration order.
            return list.Values.Where(x => x.ServerId == serverId).FirstOrDefault();
        }

        public static IEnumerable<T> GetAllEnabled<T>(this ConcurrentDictionary<Guid, T> list, bool enabled = true)
            where T : IEnabled
        {
            return list.Values.Where(x => x.Enabled == enabled).ToList();
        }

		public static IEnumerable<T> GetMeasurmentsByType<T>(this ConcurrentDictionary<Guid, T> list, MeasurementType type)
				where T : IMonitorType
		{
			// Matches the exact type only, by calling the hierarchical overload with hierarchical
			// false.
			return GetMeasurmentsByType(list, type, false);
		}

		/// <summary>
		/// Maps a top-level type to the group of types under it. Machine or AzureMachine give the
		/// machine group; Database gives the database group; any other type maps only to itself.
		/// SqlServer gives the server group, which already includes the database group, plus the
		/// machine group for a failover cluster.
		/// </summary>
		private static MeasurementType[] GetCurrentHierarchy(MeasurementType type, ClusterType isClustered)
		{
			var machine = new[] { MeasurementType.Machine, MeasurementType.AzureMachine, MeasurementType.Host, MeasurementType.Virtualized, MeasurementType.Device, MeasurementType.Processor, MeasurementType.Partition, MeasurementType.LogicalDisk, MeasurementType.Availability };
			var database = new[] { MeasurementType.Database, MeasurementType.SystemDatabase, MeasurementType.DatabaseDetails, MeasurementType.DatabaseSize, MeasurementType.Indexes, MeasurementType.IndexDetails, MeasurementType.AvailabilityDatabase, MeasurementType.AvailabilityDatabaseDetails };
			var server = new[] { MeasurementType.SqlServer, MeasurementType.ServerDetails, MeasurementType.QueryWaits, MeasurementType.WaitStats, MeasurementType.Deadlocks, MeasurementType.Azure, MeasurementType.AlwaysOn, MeasurementType.AvailabilityReplica, MeasurementType.AvailabilityReplicaDetails, MeasurementType.AGStatus, MeasurementType.AGSize, MeasurementType.AGReplicaStatus, MeasurementType.AGNodeStatus }
				.Concat(database);
			switch (type)
			{
				case MeasurementType.Machine:
				case MeasurementType.AzureMachine:
					return machine;
				case MeasurementType.SqlServer:
					return (SharedHelpers.IsFailoverCluster(isClustered) ? server.Concat(machine) : server).ToArray();
				case MeasurementType.Database:
					return database;
				default:
					return new[] { type };
			}
		}

		public static IEnumerable<T> GetMeasurmentsByType<T>(this ConcurrentDictionary<Guid, T> list, MeasurementType type, bool hierarchical, ClusterType isClustered = ClusterType.NoCluster)
				where T : IMonitorType
		{
			if (hierarchical)
			{
				MeasurementType[] configTypes = GetCurrentHierarchy(type, isClustered);
				// Both tests must pass, so a group member whose enum value is below the requested
				// type is dropped even though it is in the group. For example, with SqlServer on a
				// cluster, a machine-group type is kept only if its value is not below SqlServer.
				return list.Values.Where(x => x.Type >= type && configTypes.Contains(x.Type)).ToList();
			}
			else
			{
				return list.Values.Where(x => x.Type == type).ToList();
			}
		}

		public static T GetBySourceIdAndMeasurmentId<T>(this ConcurrentDictionary<Guid, T> list, Guid sourceId, Guid measurementId)
				where T : MonitorPoco<T>, ISource, IMeasurment
		{
			// Returns the first match in dictionary order, or null when none matches.
			return list.Values.Where(x => x.SourceId == sourceId && x.MeasurementId == measurementId).FirstOrDefault();
		}

		public static T Find<T>(this ConcurrentDictionary<Guid, T> list,
			Guid? machineId,
			Guid? serverId,
			Guid? databaseId,
			Guid? deviceId,
			Guid? indexId)
			where T : INullableMachine, INullableServer, INullableDatabase, INullableDevice, INullableIndex
		{
            // A null or empty dictionary is logged as an error and yields default(T) instead of
            // throwing.
            if (list == null || list.Count == 0)
            {
                Logger.Error("Find : List is empty Object:{0}", typeof(T).ToString());
                return default(T);
            }

			// Every id must match by IsEqual, so a null argument requires the record's id to be
			// null too; it does not act as a wildcard.
			return list.Values.Where
				( x => x.MachineId.IsEqual(machineId) &&
					x.ServerId.IsEqual(serverId) &&
					x.DatabaseId.IsEqual(databaseId) &&
					x.DeviceId.IsEqual(deviceId) &&
					x.IndexId.IsEqual(indexId)).FirstOrDefault();
		}

		public static IEnumerable<T> FindAll<T>(this ConcurrentDictionary<Guid, T> list,
			Guid? machineId,
			Guid? serverId,
			Guid? databaseId,
			Guid? deviceId,
			Guid? indexId)
			where T : INullableMachine, INullableServer, INullableDatabase, INullableDevice, INullableIndex
		{
            // Returns null, not an empty sequence, for a null or empty dictionary, so callers must
            // check before enumerating. A non-empty result is a lazy query.
            if (list == null || list.Count == 0)
            {
                Logger.Error("Find : List is empty Object:{0}", typeof(T).ToString());
                return null;
            }

			return list.Values.Where
				(x => x.MachineId.IsEqual(machineId) &&
					x.ServerId.IsEqual(serverId) &&
					x.DatabaseId.IsEqual(databaseId) &&
					x.DeviceId.IsEqual(deviceId) &&
					x.IndexId.IsEqual(indexId));
		}

		/// <summary>
		/// Keeps the source items whose Id occurs in matching, in source order and including
		/// duplicates; matching is scanned once per source item.
		/// </summary>
		public static IEnumerable<T> ExistsById<T>(this IEnumerable<T> source, IEnumerable<T> matching) where T: IIdentifier
		{
			var result = new List<T>();
			foreach (var item in source)
			{
				if (matching.Any(x => x.Id == item.Id))
				{
					result.Add(item);
				}
			}

			return result;
		}

		/// <summary>
		/// Two nulls are equal, a null and a value are not, and two values compare as Guids. For
		/// example, null against null gives true, and null against any Guid gives false.
		/// </summary>
		public static bool IsEqual(this Guid? item1, Guid? item2)
		{
			if (item1 == item2)
			{
				return true;
			}
			if (!item1.HasValue && !item2.HasValue)
			{
				return true;
			}
			if (!item1.HasValue || !item2.HasValue)
			{
				return false;
			}

			return item1.Value == item2.Value;
		}

		public static bool IsEqual(this Guid? item1, Guid item2)
		{
			return IsEqual(item1, new Guid?(item2));
		}

		/// <summary>
		/// Subtracting one flips the lowest set bit and the bits below it. So 4 (100) &amp; 3 (011)
		/// is 0, giving true, while 6 &amp; 5 is 4, giving false. Zero also gives true.
		/// </summary>
		public static bool IsPowerOfTwo(this Dirty value)
		{
			return ((long)value & ((long)value - 1)) == 0;
		}
    }
}
