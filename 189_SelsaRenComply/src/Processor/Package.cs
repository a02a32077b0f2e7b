/*
 * Holds a batch of audit and system events with identifying metadata, and converts it to and from
 * a binary form that ends with a keyed hash of everything before it. SaveToByteArry writes the
 * fields in a fixed order and appends the hash. LoadFromByteArray reads them back in the same
 * order, recomputes the hash over the bytes before the stored one and rejects the data on a
 * mismatch. The file methods wrap these, with saving run as a background task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor
{
    public class Package
    {
        public const string FILE_EXTENSION = ".SelsaRenComplyPackage";
        public const string FILENAME_PATTERN = "*" + FILE_EXTENSION;

        public List<AuditEvent> Events { get; set; }
        public List<SystemEventData> SystemEvents { get; set; }

        public string Hash { get; set; }
        public DateTimeOffset PackageCreated { get; set; }
        public Guid Id { get; set; }
        public string ServerName { get; set; }

        public string FileName { get { return Id.ToString() + FILE_EXTENSION; } }

        /// <summary>
        /// Each instance builds its own hasher from the shared key; saving and loading both rely on
        /// it giving the same hash for the same bytes.
        /// </summary>
        private ComplyHash m_hasher = new ComplyHash(ComplyKey.CachedDecodedKey);

        private object m_sync = new object();
       
        public Package()
        {
            Id = Guid.NewGuid();
            Events = new List<AuditEvent>();
            SystemEvents = new List<SystemEventData>();
            PackageCreated = DateTimeOffset.Now;
        }

        public string GetFullName(string folder)
        {
            return Path.Combine(folder, FileName);
        }

        public Task SaveToFileAsyncResult { get; private set; }
        /// <summary>
        /// Throws InvalidDataException when the stored hash disagrees with the content before it.
        /// </summary>
        public static Package LoadFromByteArray(byte[] packageBytes)
        {
            Package result;
            using (var ms = new MemoryStream(packageBytes))
            using (var br = new BinaryReader(ms))
            {
                // The constructor assigns a fresh Id and creation time, and the reads below
                // overwrite both.
                result = new Package();
                result.Id = br.ReadGuid();
                result.ServerName = br.ReadString();
                result.PackageCreated = br.ReadDateTimeOffset();
                // Both counts come before the event bodies, matching the write order in
                // SaveToByteArry, so the loops know how many records to unpack.
                var auditEventQty = br.ReadInt32();
                var systemEventQty = br.ReadInt32();
                for (var i = 0; i < auditEventQty; i++)
                {
                    result.Events.Add(AuditEvent.Unpack(br));
                }
                for (var i = 0; i < systemEventQty; i++)
                {
                    result.SystemEvents.Add(SystemEventData.Unpack(br));
                }
                // The position after the last event marks where the hashed data ends and the
                // stored hash begins.
                var dataLength = (int)ms.Position;
                var hash = br.ReadVariableBytes();

                // TrimEndBytes keeps bytes.Length minus length bytes, so passing the total minus
                // dataLength keeps exactly the first dataLength bytes: a 500-byte package whose
                // events end at 460 gives a 460-byte span to hash.
                var expected = result.m_hasher.CalculateHash(TrimEndBytes(packageBytes, packageBytes.Length - dataLength));
                if (!FileSystemTester.CompareHashs(expected, hash))
                    throw new InvalidDataException("Package hash does not match its contents.");
                
            }
            return result;
        }

       

        public static Package LoadFromFile(string fileName)
        {
            var bytes = File.ReadAllBytes(fileName);
            return LoadFromByteArray(bytes);
        }

        /// <summary>
        /// Starts the write on a thread-pool task and stores it in SaveToFileAsyncResult; the
        /// continuation runs on that task only after the file is written, and a failure skips it
        /// and faults the task.
        /// </summary>
        public Task SaveToFileAsync(string folder, Action continuation)
        {
            SaveToFileAsyncResult = Task.Factory.StartNew(() =>
                {
                    var path = Path.Combine(folder, FileName);
                    // Replaces any existing file with the same name in the folder.
                    File.WriteAllBytes(path, SaveToByteArry());
                    if (continuation != null)
                        continuation();
                });
            return SaveToFileAsyncResult;
        }

        public void SaveToFile(string folder)
        {
            var task = SaveToFileAsync(folder, null);
            // Blocks until the write finishes; a failure inside the task is rethrown here wrapped
            // in an AggregateException.
            task.Wait();
        }

        public byte[] SaveToByteArry()
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                bw.Write(Id);
                // A null ServerName is stored as an empty string, so it loads back as empty rather
                // than null.
                bw.Write(ServerName ?? string.Empty);
                bw.Write(PackageCreated);
                bw.Write(Events.Count);
                bw.Write(SystemEvents.Count);
                foreach (var ev in Events)
                {
                    ev.Pack(bw);
                }
                foreach (var ev in SystemEvents)
                {
                    ev.Pack(bw);
                }

                // The hash covers every byte written so far, which is exactly the span
                // LoadFromByteArray hashes again before it compares with the stored value.
                bw.WriteVariableBytes(m_hasher.CalculateHash(ms.ToArray()));

                return ms.ToArray();

            }
        }

        private static byte[] TrimEndBytes(byte[] bytes, int length)
        {
            var newBytes = new byte[bytes.Length - length];
            Buffer.BlockCopy(bytes, 0, newBytes, 0, (bytes.Length - length));
            return newBytes;
        }
    }
}
