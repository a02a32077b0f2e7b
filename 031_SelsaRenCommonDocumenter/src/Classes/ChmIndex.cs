/*
 * Streams index entries into two files at once: an apexdoc.hhk list of sitemap objects and an
 * apexdocK.HxK list of Keyword elements. Init opens both files and writes each template up to its
 * <!--INDEX--> marker. AddElement, AddStartChild and AddLastChild then write entries and nesting,
 * and Prepare writes the template tails and closes the files. Deinitialize closes the files
 * without the tails. In the HxK file a Keyword is left open after it is written so that children
 * can nest inside it, and its closing tag is emitted later.
 */
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    public class ChmIndex
    {
        #region Fields

        private readonly DocFiles m_files;

        /// <summary>
        /// Only AddElement takes this lock; the other methods change the writers and flags without
        /// it.
        /// </summary>
        private readonly object m_lockObject = new object();
        /// <summary>
        /// Counts the Keyword elements written since Init. While it is zero, no element is open, so
        /// no closing tag is due.
        /// </summary>
        private int m_countElemKh2;
        /// <summary>
        /// Set by AddStartChild and cleared by the next AddElement. While it is set, the parent
        /// Keyword stays open so the next entry nests inside it.
        /// </summary>
        private bool m_isStartChild;
        /// <summary>
        /// These template tails are saved by Init and written by Prepare.
        /// </summary>
        private string m_suffix;
        private string m_suffixKh2;

        private StreamWriter m_writer;

        private StreamWriter m_writerKh2;

        #endregion Fields

        #region Constructors

        public ChmIndex(DocFiles files)
        {
            m_files = files;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Before writing a new Keyword, this closes the previous one unless a child list was just
        /// started. Trace A, start child, B, last child, C, Prepare: A opens; B opens inside A;
        /// AddLastChild closes B; C first closes A, then opens; Prepare closes C.
        /// </summary>
        public void AddElement(string name, string href)
        {
            lock (m_lockObject)
            {
                if (m_writer != null)
                {
                    m_writer.WriteLine(
                        "<LI> <OBJECT type=\"text/sitemap\"><param name=\"Name\" value=\"" + name + "\"><param name=\"Local\" value=\"" + href + "\"></OBJECT>");
                }
                if (m_writerKh2 != null)
                {
                    if (m_countElemKh2 > 0 && !m_isStartChild)
                    {
                        m_writerKh2.WriteLine("</Keyword>");
                    }

                    // The name is XML-encoded and stripped of control characters before it becomes
                    // the Term attribute. The href goes in unchanged, and the hhk line gets
                    // neither step.
                    var s = StrUtils.XmlEncode(name);
                    var sDr = string.Empty;
                    for (int i = 0; i < s.Length; i++)
                    {
                        if (!char.IsControl(s[i]))
                            sDr += s[i];

                    }
                    m_writerKh2.WriteLine(string.Format(CultureInfo.InvariantCulture, "<Keyword Term=\"{0}\"><Jump Url=\"{1}\"/>", sDr, href));
                    m_countElemKh2++;
                }
                m_isStartChild = false;
            }
        }

        /// <summary>
        /// Ends the child list in the hhk file and closes the most recently opened Keyword, which
        /// is the last child. The parent is closed later, by the next AddElement or by Prepare.
        /// </summary>
        public void AddLastChild()
        {
            if (m_writer != null)
            {
                m_writer.WriteLine("</UL>");
            }
            if (m_writerKh2 != null)
            {
                m_writerKh2.WriteLine("</Keyword>");
            }
        }

        public void AddStartChild()
        {
            if (m_writer != null)
            {
                m_writer.WriteLine("<UL>");
            }
            m_isStartChild = true;
        }

        /// <summary>
        /// Closes both files without writing the template tails, though an open Keyword is still
        /// closed. The writers become null, so later calls write nothing.
        /// </summary>
        public void Deinitialize()
        {
            if (m_writer != null)
            {
                m_writer.Close();
                m_writer = null;
            }
            if (m_writerKh2 != null)
            {
                if (m_countElemKh2 > 0 && !m_isStartChild)
                {
                    m_writerKh2.WriteLine("</Keyword>");
                }
                m_writerKh2.Close();
                m_writerKh2 = null;
            }
        }

        /// <summary>
        /// Splits each template at &lt;!--INDEX--&gt;, writes the first piece now and keeps the
        /// second for Prepare. Both files are overwritten: the hhk in Encoding.Default and the HxK
        /// in DocFiles.Help2Encoding.
        /// </summary>
        public void Init()
        {
            string prefix = Templates.Instance["apexdoc.hhk"];
            string prefixPrint = DocCommon.DivideTemplate(prefix, string.Empty, "<!--INDEX-->");
            m_suffix = DocCommon.DivideTemplate(prefix, "<!--INDEX-->", string.Empty);
            string filePath = m_files.ResultPath + "\\apexdoc.hhk";
            Encoding encoding = Encoding.Default;
            m_writer = new StreamWriter(filePath, false, encoding);
            m_writer.WriteLine(prefixPrint);

            // preparing index file for the second version of help
            prefix = Templates.Instance["apexdocK.HxK"];
            prefixPrint = DocCommon.DivideTemplate(prefix, string.Empty, "<!--INDEX-->");
            m_suffixKh2 = DocCommon.DivideTemplate(prefix, "<!--INDEX-->", string.Empty);
            filePath = m_files.ResultPath + "\\apexdocK.HxK";
            m_writerKh2 = new StreamWriter(filePath, false, m_files.Help2Encoding);
            m_writerKh2.WriteLine(prefixPrint);
            
            // Resets the nesting state so that a reused instance starts without an open Keyword.
            m_countElemKh2 = 0;
            m_isStartChild = false;
        }

        /// <summary>
        /// Closes any open Keyword, appends the saved tails and closes both writers. A second call,
        /// or a call after Deinitialize, does nothing.
        /// </summary>
        public void Prepare()
        {
            if (m_writer != null)
            {
                m_writer.WriteLine(m_suffix);
                m_writer.Close();
                m_writer = null;
            }

            if (m_writerKh2 != null)
            {
                if (m_countElemKh2 > 0 && !m_isStartChild)
                {
                    m_writerKh2.WriteLine("</Keyword>");
                }
                m_writerKh2.WriteLine(m_suffixKh2);
                m_writerKh2.Close();
                m_writerKh2 = null;
            }
        }

        #endregion Methods
    }
}
