/*
 * Converts objects to and from Base64 strings of their DataContractSerializer XML, so they can
 * travel as plain strings. The two methods are inverses when given the same type argument.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
	public static class AlertingWrapperForWCF
	{
		public static TData DeserializeFromString<TData>(string stringToDeserialize)
		{
			// A null string yields default(TData). Malformed Base64 throws from FromBase64String,
			// which sits outside the try block.
			if (stringToDeserialize == null)
			{
				return default(TData);
			}

			byte[] bytes = Convert.FromBase64String(stringToDeserialize);
			System.IO.MemoryStream dataStream = new System.IO.MemoryStream(bytes);
			TData data = default(TData);

			try
			{
				DataContractSerializer search = new DataContractSerializer(typeof(TData));

				dataStream.Seek(0, SeekOrigin.Begin);

				data = (TData)search.ReadObject(dataStream);
			}
			catch (Exception ex)
			{
				AlertsLogger.Error("Deserialization was not successful.");
				AlertsLogger.Exception(ex);
			}
			finally
			{
				dataStream.Close();
			}

			return data;
		}

		public static string SerializeToString<TData>(TData objectToSerialize)
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream();

			string result = null;

			try
			{
				DataContractSerializer serializer = new DataContractSerializer(typeof(TData));
				serializer.WriteObject(stream, objectToSerialize);

				stream.Flush();
				stream.Position = 0;

				result = Convert.ToBase64String(stream.ToArray());
			}
			catch (Exception ex)
			{
				Common.Logging.Logger.Error("Serialization was not successful.");
				Common.Logging.Logger.Exception(ex);
			}
			finally
			{
				stream.Close();				
			}

			return result;
		}
	}
}
