/*
 * Keeps the registered schedulers in Schedulers.dat under the machine-wide data folder. The file
 * holds DataContract XML encrypted with StringCipher. The singleton Instance starts empty; Load()
 * fills it by copying the properties of the deserialized list onto it, while Load(string) returns
 * a separate list holding one matching entry. Save and Delete change the list held by Instance,
 * then serialize and encrypt the object they were called on and overwrite the whole file. Load and
 * save failures are logged and never thrown to callers.
 */
using System.Reflection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Helpers;
using SelsaRen.Discover.UI.Properties;

namespace SelsaRen.Discover.UI
{
    public class SchedulerList
    {
        /// <summary>
        /// Built with DirectorySeparatorChar, so this is a nested path, the same one as
        /// Program.ProgramDataFolder.
        /// </summary>
        private static readonly string m_serversDir =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                $"SelsaRen{Path.DirectorySeparatorChar}SelsaRenDiscover");

        private static readonly string m_serversFile = Path.Combine(m_serversDir, "Schedulers.dat");
        private readonly ReaderWriterLockSlim lockFile = new ReaderWriterLockSlim();
        /// <summary>
        /// The same value must be used to encrypt and decrypt, or Load can no longer read a saved
        /// file.
        /// </summary>
        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";

        /// <summary>
        /// The factory only calls the parameterless constructor, so first access to Instance reads
        /// nothing from disk.
        /// </summary>
        private static readonly Lazy<SchedulerList>
            lazy = new Lazy<SchedulerList>(() => new SchedulerList());

        /// <summary>
        /// Every construction calls FileSecurityHelper.SetAllAccess on the data file, including the
        /// temporary lists that Load(string) returns.
        /// </summary>
        public SchedulerList()
        {
            RegisteredSchedulers = new List<SchedulerClass>();
            SchedulersFolders = new List<string>();
            FileSecurityHelper.SetAllAccess(m_serversFile);
        }

        /// <summary>
        /// The given scheduler is stored as is, so a null argument gives a list with one null
        /// entry.
        /// </summary>
        public SchedulerList(SchedulerClass schedulerClass)
        {
            RegisteredSchedulers = new List<SchedulerClass>();
            RegisteredSchedulers.Add(schedulerClass);
            SchedulersFolders = new List<string>();
            FileSecurityHelper.SetAllAccess(m_serversFile);
        }

        public static SchedulerList Instance => lazy.Value;

        public List<SchedulerClass> RegisteredSchedulers { get; set; }

        public List<string> SchedulersFolders { get; set; }

        /// <summary>
        /// With no file, the current lists are left untouched.
        /// </summary>
        public void Load()
        {
            try
            {
                if (!File.Exists(m_serversFile))
                    return;

                using (var reader = new StringReader(StringCipher.Decrypt(File.ReadAllBytes(m_serversFile), PASSPHRASE)))
                using (var xreader = new XmlTextReader(reader))
                {
                    // A DOCTYPE in the decrypted text makes the reader throw; the catch below logs
                    // it as a load failure.
                    xreader.DtdProcessing = DtdProcessing.Prohibit;
                    var serializer = new DataContractSerializer(typeof(SchedulerList));

                    var settings = (SchedulerList) serializer.ReadObject(xreader);
                    // Overwrites RegisteredSchedulers and SchedulersFolders with the deserialized
                    // lists, replacing the list objects rather than merging them. Instance has no
                    // setter, so it is skipped.
                    settings.CopyPropertiesTo(settings, this);
                }
            }
            catch (Exception ex)
            {
                // Covers a wrong key, corrupt data and XML errors alike; the list keeps whatever
                // was already assigned.
                Logger.Warning(Resources.CannotLoadServerListExceptionMessage, ex);
            }
        }

        /// <summary>
        /// Copies, by reflection, each readable public property of T onto the writable public
        /// property of TU with the same name, using the first name match. Properties with no
        /// counterpart are skipped.
        /// </summary>
        void CopyPropertiesTo<T, TU>(T source, TU dest)
        {
            var sourceProperties = typeof(T).GetProperties().Where(x => x.CanRead).ToList();
            var destProperties = typeof(TU).GetProperties().Where(x => x.CanWrite).ToList();

            foreach (var sourceProp in sourceProperties)
            {
                if (destProperties.Any(x => x.Name == sourceProp.Name))
                {
                    var p = destProperties.First(x => x.Name == sourceProp.Name);
                    if (p.CanWrite)
                    {
                        p.SetValue(dest, sourceProp.GetValue(source, null), null);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file again and does not touch Instance. For an id that matches nothing, Find
        /// returns null, so the result holds one null entry. A missing file or any failure gives an
        /// empty list instead.
        /// </summary>
        public SchedulerList Load(string id)
        {
            try
            {
                if (!File.Exists(m_serversFile))
                    return new SchedulerList();

                using (var reader = new StringReader(StringCipher.Decrypt(File.ReadAllBytes(m_serversFile), PASSPHRASE)))
                using (var xreader = new XmlTextReader(reader))
                {
                    xreader.DtdProcessing = DtdProcessing.Prohibit;
                    var serializer = new DataContractSerializer(typeof(SchedulerList));

                    var settings = (SchedulerList) serializer.ReadObject(xreader);
                    return new SchedulerList(settings.RegisteredSchedulers.Find(p => p.ID == id));
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(Resources.CannotLoadServerListExceptionMessage, ex);
                return new SchedulerList();
            }
        }

        public void Save(SchedulerClass scheduler)
        {
            try
            {
                var dir = Path.GetDirectoryName(m_serversFile);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // Upsert by ID: a new ID is appended. For a known ID, FindIndex replaces the first
                // entry with that ID; for example, saving B' into [A, B] gives [A, B'].
                if (Instance.RegisteredSchedulers.Where(i => i.ID == scheduler.ID).Count() == 0)
                {
                    Instance.RegisteredSchedulers.Add(scheduler);
                }
                else
                {
                    int index = Instance.RegisteredSchedulers.FindIndex(i => i.ID == scheduler.ID);
                    Instance.RegisteredSchedulers[index] = scheduler;
                }

                // Checker is cleared on every entry before writing, so it is always stored as
                // false.
                Instance.RegisteredSchedulers.ForEach(i => i.Checker = false);

                var sb = new StringBuilder();
                using (var wtr = new StringWriter(sb))
                using (var xtw = new XmlTextWriter(wtr))
                {
                    var serializer = new DataContractSerializer(typeof(SchedulerList));
                    // The object written is the one Save was called on; the upsert above changed
                    // Instance's list.
                    serializer.WriteObject(xtw, this);
                    var encrypted = StringCipher.Encrypt(sb.ToString(), PASSPHRASE);
                    // WriteAllBytes replaces the whole file with the newly encrypted content.
                    File.WriteAllBytes(m_serversFile, encrypted);
                }
            }
            catch (Exception ex)
            {
                // Callers get no result and no exception, so a failed write is only visible in the
                // log.
                Logger.Error(Resources.CannotSaveServerListExceptionMessage, ex);
            }
        }

        public void Delete(SchedulerClass scheduler)
        {
            try
            {
                var dir = Path.GetDirectoryName(m_serversFile);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // Removes every entry with that ID; if none match, the file is still rewritten
                // with the same entries.
                Instance.RegisteredSchedulers.RemoveAll(i => i.ID == scheduler.ID);
                var sb = new StringBuilder();
                using (var wtr = new StringWriter(sb))
                using (var xtw = new XmlTextWriter(wtr))
                {
                    var serializer = new DataContractSerializer(typeof(SchedulerList));
                    serializer.WriteObject(xtw, this);
                    var encrypted = StringCipher.Encrypt(sb.ToString(), PASSPHRASE);
                    File.WriteAllBytes(m_serversFile, encrypted);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(Resources.CannotSaveSettingsExceptionMessage, ex);
            }
        }
    }
}
