/*
 * Keeps a list of policy templates stored as one encrypted XML file in the program data folder.
 * The constructor first copies a default file embedded in the assembly when no file exists, then
 * loads the list. Load decrypts the file with StringCipher and deserializes it. On any failure it
 * returns an empty list and sets a flag that stops Save from writing over the file. Save, Remove
 * and Edit change the in-memory list and then rewrite the whole file.
 */
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.Shared.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace SelsaRen.Defrag.UI
{
    public class PolicyTemplateFactory
    {
        /// <summary>
        /// Encrypter/decrypter passphrase
        /// </summary>
        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";
        /// <summary>
        /// Working list that Save serializes; every Load replaces it, including each read of
        /// Templates.
        /// </summary>
        private List<PolicyTemplate> m_templates;
        /// <summary>
        /// Initialize an instance of <see cref="PolicyTemplateFactory"/>
        /// </summary>
        public PolicyTemplateFactory()
        {
            // FilePath is static and set here, before InitTemplates and Load read it.
            FilePath = Path.Combine(Program.ProgramDataFolder, "templates.dat");

            // Runs before Load so that a first start loads the embedded defaults instead of an
            // empty list.
            InitTemplates();

            m_templates = Load();
        }

        private static string FilePath { get; set; }

        /// <summary>
        /// True after Load finds the file but cannot read, decrypt or parse it.
        /// </summary>
        private static bool LoadFailed { get; set; }

        public List<PolicyTemplate> Templates
        {
            // Each read reloads the file, so unsaved changes to m_templates are dropped.
            get { return m_templates = Load(); }
        }
        /// <summary>
        /// Adds the template, if given, and saves all templates to the file system
        /// </summary>
        /// <param name="template">Template to add</param>
        public void Save(PolicyTemplate template = null)
        {
            if (template != null)
            {
                // Names compare with ordinal, case-sensitive equality, so "Daily" and "daily" can
                // both exist.
                var allTemplates = m_templates.Where(i => i.Name == template.Name);

                if (allTemplates.ToArray().Length != 0)
                    throw new InsertDuplicateKeyRowException("Template with same name already exists", null);

                m_templates.Add(template);
            }

            try
            {
                // A file that could not be read is not written over, so its templates are kept.
                if (LoadFailed)
                    throw new InvalidDataException("Cannot read " + FilePath);

                //write string to file
                var dir = Path.GetDirectoryName(FilePath);

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                var bldr = new StringBuilder();
                using (var tw = new StringWriter(bldr))
                {
                    var serializer = new XmlSerializer(typeof(List<PolicyTemplate>));
                    serializer.Serialize(tw, m_templates);
                    // The whole XML text is encrypted at once, and Load reverses this with the
                    // same passphrase.
                    var byteArr = StringCipher.Encrypt(bldr.ToString(), PASSPHRASE);
                    File.WriteAllBytes(FilePath, byteArr);
                }
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error("Cannot save templates.\r\n{0}", ex);
                // Every failure, including the LoadFailed refusal, is logged and rethrown as an
                // ApplicationException that wraps the cause.
                throw new ApplicationException(Properties.Resources.CannotSaveSettingsExceptionMessage, ex);
            }
        }
        public void Remove(PolicyTemplate template)
        {
            // Contains and Remove use PolicyTemplate's Equals, which is reference identity unless
            // overridden. Save runs even when nothing was removed.
            if (m_templates.Contains(template))
            {
                m_templates.Remove(template);
            }
            Save();
        }
        public void Edit(PolicyTemplate oldTemplate, PolicyTemplate newTemplate)
        {
            // Unlike Remove, this matches by name and drops every template with the old name. The
            // new one is appended without a duplicate check, so renaming it to an existing name
            // leaves two entries.
            m_templates.RemoveAll(i => i.Name == oldTemplate.Name);
            m_templates.Add(newTemplate);
            Save();
        }
        /// <summary>
        /// Loads templates from storage
        /// </summary>
        /// <returns>Returns loaded templates, or an empty list if none can be loaded</returns>
        private static List<PolicyTemplate> Load()
        {
            try
            {
                // Reset before each attempt, so a later successful load lets Save write again.
                LoadFailed = false;
                if (!File.Exists(FilePath))
                {
                    // A missing file counts as empty rather than failed, so Save can create it.
                    return new List<PolicyTemplate>();
                }
                else
                {
                    using (var tr = new StringReader(StringCipher.Decrypt(File.ReadAllBytes(FilePath), PASSPHRASE)))
                    {
                        var serializer = new XmlSerializer(typeof(List<PolicyTemplate>));
                        return (List<PolicyTemplate>)serializer.Deserialize(tr);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read, decrypt or XML failure gives an empty list, and Save then refuses to
                // write that list over the file.
                Common.Logging.Logger.Warning("Cannot load settings.\r\n{0}", ex);
                LoadFailed = true;
                return new List<PolicyTemplate>();
            }
        }
        private static void InitTemplates()
        {
            try
            {
                if (!File.Exists(FilePath))
                {
                    // The embedded default is copied byte for byte, and Load then decrypts it like
                    // any saved file.
                    using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Defrag.UI.PolicyDefaultTemplates.templates.dat"))
                    {
                        // With no such resource nothing is written, and Load returns an empty
                        // list.
                        if (stream != null)
                        {
                            using (var fileStream = File.Create(FilePath))
                            {
                                CopyStream(stream, fileStream);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception is not passed to the logger.
                Common.Logging.Logger.Warning("Cannot save template file");
            }
        }
        private static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[8192];
            int bytesRead;
            // Read returns 0 only at the end of the stream, and each Write copies only the
            // bytesRead bytes actually filled, as in a short last chunk.
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
    }
}
