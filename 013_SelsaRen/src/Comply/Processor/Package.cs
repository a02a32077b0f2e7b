/*
 * Holds audit events and system events together with package metadata, and turns them into a
 * binary image that ends with a keyed hash. SaveToByteArry writes the id, server name, creation
 * time and both counts, then each event and each system event. It hashes those bytes and appends
 * the hash as variable-length bytes. LoadFromByteArray reads the fields back in the same order,
 * hashes everything before the stored hash and throws on a mismatch. The file-saving methods
 * serialise the package on a task and write it to a file named after Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor
{
	public class Package
	{
		/// <summary>
		/// Files are named after the Id plus this extension, and FILENAME_PATTERN matches them when
		/// searching a directory.
		/// </summary>
		public const string 		 FILE_EXTENSION			  = ".SelsaRenComplyPackage";
		const string		 		 TEMP_FILE_EXTENSION	  = ".TempPackage";
		public const string			 FILENAME_PATTERN		  = "*" + FILE_EXTENSION;

		public List<SelsaRen.Comply.Shared.Packages.AuditEvent> Events { get; set; }
		public List<SystemEventData>   SystemEvents { get; set; }
		public string				   Hash { get; set; }
		public DateTimeOffset		   PackageCreated { get; set; }
		public Guid					   Id { get; set; }
		public string				   ServerName { get; set; }
		public string FileName { get { return Id.ToString() + FILE_EXTENSION; } }
		string TempFileName { get { return Id.ToString() + TEMP_FILE_EXTENSION; }}

		/// <summary>
		/// Each instance builds its own hasher from the cached key, and the loader uses the new
		/// package's hasher to verify the hash.
		/// </summary>
		ComplyHash m_hasher = new ComplyHash(ComplyKey.CachedDecodedKey);
		object m_sync = new object();

		public Package()
		{
			// A fresh Id and creation time are set here; the loader then overwrites both with the
			// stored values.
			Id = Guid.NewGuid();
			Events = new List<SelsaRen.Comply.Shared.Packages.AuditEvent>();
			SystemEvents = new List<SystemEventData>();
			PackageCreated = DateTimeOffset.Now;
		}

		public string GetFullName(string folder)
		{
			return Path.Combine(folder, FileName);
		}

		/// <summary>
		/// Holds the task from the most recent SaveToFileAsync call, and is null until the first
		/// call.
		/// </summary>
		public Task SaveToFileAsyncResult { get; private set; }

		public static Package LoadFromByteArray(byte[] packageBytes)
		{
			using (var stream = new MemoryStream(packageBytes))
				using(var reader = new BinaryReader(stream))
				{
					var package = new Package();
					package.Id = reader.ReadGuid();
					package.ServerName = reader.ReadString();
					package.PackageCreated = reader.ReadDateTimeOffset();
					// Both counts are read before any event body, which matches the write order.
					var eventCount = reader.ReadInt32();
					var systemEventsCount = reader.ReadInt32();
					for (int i = 0; i < eventCount; i++)
					{
						package.Events.Add(SelsaRen.Comply.Shared.Packages.AuditEvent.Unpack(reader));
					}

					for (int i = 0; i < systemEventsCount; i++)
					{
						package.SystemEvents.Add(SystemEventData.Unpack(reader));
					}

					// The stream position after the last system event gives the length of the
					// hashed prefix.
					var packageBeforeHashLength = reader.BaseStream.Position;
					var providedHash = reader.ReadVariableBytes();
					// Only the bytes before the hash field are hashed, which is the same span that
					// was hashed when saving.
					byte[] packageBeforeHash = TrimEndBytes(packageBytes, packageBeforeHashLength);
					var hashToCheck = package.m_hasher.CalculateHash(packageBeforeHash);

					// Any bytes after the stored hash are neither read nor checked.
					if (!providedHash.SequenceEqual(hashToCheck))
					{
						throw new ArgumentException("Package integrity error: package hash doesn't match the calculated hash.");
					}

					return package;
				}
		}

		public static Package LoadFromFile(string fileName)
		{
			byte[] packageBytes = File.ReadAllBytes(fileName);
			return LoadFromByteArray(packageBytes);
		}

		public Task SaveToFileAsync(string folder, Action continuation)
		{
			// Exceptions from serialising or writing surface through the returned task, and in
			// that case the continuation does not run.
			SaveToFileAsyncResult = Task.Factory.StartNew(() =>
			{
				var fullFileName = Path.Combine(folder, FileName);
				var packageBytes = SaveToByteArry();
				// The all-zero check only runs when the log level is Debug or lower.
				if (Logger.Level <= LogLevel.Debug)
				{
					if (packageBytes.All(b => b == 0))
					{
						DumpPackageToLog();
					}
				}
				// An existing file with the same Id name is overwritten.
				File.WriteAllBytes(fullFileName, packageBytes);
				
				if (continuation != null)
				{
					continuation();
				}
			});

			return SaveToFileAsyncResult;
		}

		public void SaveToFile(string folder)
		{
			// Wait blocks the caller and rethrows any failure wrapped in an AggregateException.
			var task = SaveToFileAsync(folder, null);
			task.Wait();
		}

		public byte[] SaveToByteArry()
		{
			//we can't use memory directly, because we need to hash it, so second write to stream approach
			byte[] packageBeforeHash;
			using (var memoryStream = new MemoryStream())
				using(var writer = new BinaryWriter(memoryStream))
				{
					writer.Write(Id);
					// A null ServerName is written as an empty string, so it loads back as empty
					// rather than null.
					writer.Write(ServerName ?? string.Empty);
					writer.Write(PackageCreated);
					writer.Write(Events.Count);
					writer.Write(SystemEvents.Count);

					foreach (var ev in Events)
					{
						ev.Pack(writer);
					}                   

					foreach (var sev in SystemEvents)
					{
						sev.Pack(writer);
					}

					// The prefix is captured before the hash is appended, so the hash does not
					// cover itself.
					packageBeforeHash = memoryStream.ToArray();
					var hash = m_hasher.CalculateHash(packageBeforeHash);
					writer.WriteVariableBytes(hash);
					// This second snapshot includes the appended hash.
					return memoryStream.ToArray();
				}

		}

		void DumpPackageToLog()
		{
			// Logs the header first, then one line for each audit event and each system event.
			LogHelper.Log("Dumping package {0}, Server name: {1}, Number of events {2}, Number of sys events {3}", Id, ServerName ?? "-", Events.Count, SystemEvents.Count);
			foreach (var ev in Events)
			{
				LogHelper.Log("Event: ServerName: {0}, Database {1}, Operation {2}, TextData {3}", 
					ev.ServerName ?? "-",
					ev.DatabaseName ?? "-",
					ev.Operation, 
					ev.TextData ?? "-");
			}
			foreach (var sev in SystemEvents)
			{
				LogHelper.Log("Event: Date: {0}, EventType {1}, TextData {2}", 
					sev.StartTime,
					sev.EventType,
					sev.TextData ?? "-");
			}
		}

		private static byte[] TrimEndBytes(byte[] bytes, long position)
		{
			// Copies the first position bytes, which is the hashed prefix of the package.
			byte[] newBytes = new byte[position];
			Buffer.BlockCopy(bytes, 0, newBytes, 0, (int) position);
			return newBytes;
		}

	}
}
