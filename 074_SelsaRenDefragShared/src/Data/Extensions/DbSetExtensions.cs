using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared;

namespace SelsaRen.Defrag.Shared.Data.Extensions
{
	/// <summary>
	/// Extension helpers over Entity Framework sets and the Setting table, used by repository code.
	/// </summary>
	public static class DbSetExtensions
	{
		#region Delegates

		/// <summary>
		/// Matches the int.TryParse shape, so a method group such as int.TryParse can be passed
		/// straight to TryGetValueAsync.
		/// </summary>
		public delegate bool TryParseDelegate<T>(string input, out T result);

		#endregion Delegates

		/// <summary>
		/// Attach can be used to attach an entity in the database without selecting data from db.
		/// </summary>
		public static T AttachById<T>(this DbSet<T> dbSet, int id)
			where T : class, IEntityBase, new()
		{
			var entity = new T { Id = id };
			return dbSet.Attach(entity);
		}

		/// <summary>
		/// Remove entity from the database by Id.
		/// </summary>
		public static void RemoveById<T>(this DbSet<T> dbSet, int id)
			where T : class, IEntityBase, new()
		{
			var entity = dbSet.AttachById(id);
			dbSet.Remove(entity);
		}

		/// <summary>
		/// Remove entities from the database by Ids.
		/// </summary>
		public static async Task<int> RemoveRangeByIdAsync<T>(
			this IDataContext db, IEnumerable<int> ids, CancellationToken cancellationToken)
			where T : class, IEntityBase
		{
			// Deletes in batches of at most 100 ids per statement, so 250 ids run three DELETEs of
			// 100, 100 and 50 rows; an empty sequence runs none and returns 0.
			var result = 0;
			var tableName = db.GetTableName<T>();
			// The ids sequence is enumerated again for every batch, so it should be a stable
			// collection; a lazy query would be re-run each time.
			var idBatch = ids.Take(100).ToArray();
			var batchPointer = idBatch.Length;
			while (idBatch.Length > 0)
			{
				// Ids are ints joined into the SQL text, so no quoting is needed; the count adds
				// the rows each statement reports as affected.
				result += await db.ExecuteSqlQueryAsync(
					$"DELETE {tableName} WHERE [Id] IN ({string.Join(",", idBatch)})",
					cancellationToken);

				// The loop ends once Skip passes the end and yields an empty batch.
				idBatch = ids.Skip(batchPointer).Take(100).ToArray();
				batchPointer += idBatch.Length;
			}

			// The total can be lower than the number of ids when some rows no longer exist.
			return result;
		}

		/// <summary>
		/// Returns the name of the SQL table that represents the passed <typeparamref name="T"/> generic type. Name is resolved
		/// based on the current Entity Framework context mapping.
		/// </summary>
		public static string GetTableName<T>(this IDataContext context)
		{
			// Requires the context to also be an IObjectContextAdapter; otherwise the cast throws
			// InvalidCastException.
			var metadata = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;

			// Get the part of the model that contains info about the actual CLR types
			var objectItemCollection = ((ObjectItemCollection)metadata.GetItemCollection(DataSpace.OSpace));

			// Get the entity type from the model that maps to the CLR type
			var entityType = metadata
				.GetItems<EntityType>(DataSpace.OSpace)
				.Single(e => objectItemCollection.GetClrType(e) == typeof(T));

			// Get the entity set that uses this entity type
			var entitySet = metadata
				.GetItems<EntityContainer>(DataSpace.CSpace)
				.Single()
				.EntitySets
				.Single(s => s.ElementType.Name == entityType.Name);

			// Find the mapping between conceptual and storage model for this entity set
			var mapping = metadata.GetItems<EntityContainerMapping>(DataSpace.CSSpace)
				.Single()
				.EntitySetMappings
				.Single(s => s.EntitySet == entitySet);

			// Find the storage entity set (table) that the entity is mapped
			var table = mapping
				.EntityTypeMappings.Single()
				.Fragments.Single()
				.StoreEntitySet;

			// Return the table name from the storage entity set
			return (string)table.MetadataProperties["Table"].Value ?? table.Name;
		}

		/// <summary>
		/// Returns the value for the passed setting key from the database.
		/// </summary>
		public static string GetValue(this IDbSet<Setting> settings, string key)
		{
			// Runs synchronously and yields null both when the key is missing and when its stored
			// value is null.
			return settings
				.Where(x => x.Key == key)
				.Select(x => x.Value)
				.FirstOrDefault();
		}

		/// <summary>
		/// Returns the value for the passed setting key from the database, converted by <paramref name="convertFunc"/>.
		/// </summary>
		public static T GetValue<T>(this IDbSet<Setting> settings, string key, Func<string, T> convertFunc)
		{
			// A missing key reaches convertFunc as null, so the converter must handle null.
			var value = settings.GetValue(key);

			return convertFunc(value);
		}

		/// <summary>
		/// Returns the value for the passed setting key from the database.
		/// </summary>
		public static Task<string> GetValueAsync(this IDbSet<Setting> settings, string key, CancellationToken cancellationToken)
		{
			// Returns null when the key is missing.
			return settings
				.Where(x => x.Key == key)
				.Select(x => x.Value)
				.FirstOrDefaultAsync(cancellationToken);
		}

		/// <summary>
		/// Sets value to a setting with a specified key. If setting doesn't exists, it will be added.
		/// </summary>
		public static async Task SetValueAsync(
			this IDbSet<Setting> settings, string key, object value, CancellationToken cancellationToken)
		{
			// try to set existing setting
			var setting = await settings.FirstOrDefaultAsync(x => x.Key == key, cancellationToken);

			// A null value is stored as an empty string, since Convert.ToString(null) returns
			// empty.
			var newValue = Convert.ToString(value);
			// Only changes tracked state; nothing is written until the caller saves the context.
			if (setting == null)
			{
				setting = new Setting { Key = key, Value = newValue };
				settings.Add(setting);
			}
			else
			{
				setting.Value = newValue;
			}
		}

		/// <summary>
		/// Check if setting with a specified key exists in the datebase and its value is not empty.
		/// </summary>
		public static Task<bool> HaveValueAsync(
			this IDbSet<Setting> settings, string key, CancellationToken cancellationToken)
		{
			// A row holding an empty string counts as not set.
			return settings.AnyAsync(x => x.Key == key && !string.IsNullOrEmpty(x.Value), cancellationToken);
		}

		/// <summary>
		/// Returns defaultValue when the key is missing or when func rejects the stored text.
		/// </summary>
		public static async Task<T> TryGetValueAsync<T>(
			this IDbSet<Setting> settings, string key, TryParseDelegate<T> func, T defaultValue, CancellationToken cancellationToken)
		{
			var setting = await settings.FirstOrDefaultAsync(s => s.Key == key, cancellationToken);
			if (setting == null)
				return defaultValue;

			return func(setting.Value, out var result) ? result : defaultValue;
		}
	}
}
