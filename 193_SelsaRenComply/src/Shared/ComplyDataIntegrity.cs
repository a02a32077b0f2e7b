using SelsaRen.Comply.Shared.Security;
using SelsaRen.Comply.Shared.Types;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// This class holds static routines related to calculating
	/// hash values used for saving and restoring row data integrity.
	/// </summary>
	public static class ComplyDataIntegrity
	{
		private static ComplyHash s_complyHash = null;
		public static ComplyHash HashAlgorithm
		{
			get
			{
				if (s_complyHash == null)
				{
					ComplySymmetricAlgorithm algorithm = new ComplySymmetricAlgorithm();
					byte[] encryptedBytes = algorithm.Encrypt(ComplyKey.CachedDecodedKey);

					byte[] salt =
						ComplyHash.GetHashAlgorithm().ComputeHash(encryptedBytes);

					s_complyHash = new ComplyHash(salt);
				}

				return s_complyHash;
			}
		}

		public static byte[] CalculateRowHash(IEnumerable<ComplyValue> map,
			string tableName)
		{
			using (MemoryStream memryStr = new MemoryStream())
			{
				using (StreamWriter writer = new StreamWriter(memryStr))
				{
					foreach (ComplyValue entry in map)
					{
						writer.Write("[{0}] {1} ",
							entry.FieldName,
							StringValueConverter.GetObjectStringValue(entry.Value));
					}

					writer.Write("[{0}]", tableName);

					return HashAlgorithm.CalculateHash(memryStr, writer);
				}
			}
		}

		public static byte[] CalculateCumulativeHash(IEnumerable<byte[]> hashes)
		{
			using (MemoryStream memryStr = new MemoryStream())
			{
				using (StreamWriter writer = new StreamWriter(memryStr))
				{
					var sublist = new SortedList<string, string>();
					foreach (var hash in hashes)
					{
						string value = StringValueConverter.GetObjectStringValue(hash);
						sublist[value] = value;
					}

					foreach (var keyValuePair in sublist)
					{
						writer.Write("{0}", keyValuePair.Key);
					}

					return HashAlgorithm.CalculateHash(memryStr, writer);
				}
			}
		}

		/// <summary>
		/// This method calculates a row hashing that includes variable fields
		/// </summary>
		/// <param name="entity">Entity that is being hashed</param>
		/// <param name="previousEntity">Previous entity of the same type as entity</param>
		/// <returns></returns>
		public static byte[] CalculateProprietaryVarHash(IBaseEntity entity, IBaseEntity previousEntity)
		{
			List<ComplyValue> list = entity.GetProperties();

			if (previousEntity != null)
			{
				list.Insert(0, new ComplyValue("PreviousRowVersion", previousEntity.RowVersion));
				list.Insert(0, new ComplyValue("PreviousRowHash", previousEntity.RowHash));
			}

			return CalculateRowHash(list, entity.TableName);
		}

		/// <summary>
		/// This method calculates a row hashing that is only based on fields that are can't change.
		/// </summary>
		/// <param name="entity">Entity that is being hashed</param>
		/// <param name="previousEntity">Previous entity of the same type as entity</param>
		/// <returns></returns>
		public static byte[] CalculateProprietaryConstHash(IBaseEntity entity, IBaseEntity previousEntity)
		{
			List<ComplyValue> list = new List<ComplyValue>();

			if (previousEntity != null)
			{
				list.Add(new ComplyValue("PreviousRowHash", previousEntity.RowHash));
				list.Add(new ComplyValue("PreviousRowVersion", previousEntity.RowVersion));
			}

			list.Add(new ComplyValue("Id", entity.ObjectID));
			list.Add(new ComplyValue("RowTime", entity.RowTime));

			return CalculateRowHash(list, entity.TableName);
		}

		public static string GetValuesAsString(IBaseEntity entity, IBaseEntity previousEntity)
		{
			List<ComplyValue> list = entity.GetProperties();

			if (previousEntity != null)
			{
				list.Insert(0, new ComplyValue("PreviousRowVersion", previousEntity.RowVersion));
				list.Insert(0, new ComplyValue("PreviousRowHash", previousEntity.RowHash));
			}

			var sb = new System.Text.StringBuilder();
			list.ForEach(p => { sb.Append(p.FieldName + ": " + p.Value + "; "); });

			return sb.ToString();
		}
	}
}
