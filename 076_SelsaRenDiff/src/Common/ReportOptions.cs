/*
 * Holds the option sets for six report kinds and round-trips them as XML. Each getter creates a
 * default options object on first read, and each setter stores a clone, so a setter never keeps
 * the caller's object. GetAsXml serializes the whole object. SetXml rewrites element names,
 * deserializes into a temporary ReportOptions and copies its sections in through Clone.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.Diff.Engine.Helper;
using System.Xml.Serialization;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Report options categories
    /// </summary>
    [Serializable]
    public class ReportOptions
    {
        private StructureHtmlOptions m_excel;
        private SSISHtmlOptions m_SSISHtml;
        private StructureHtmlOptions m_structureDetailedHtml;
        private StructureHtmlOptions m_structureHtml;
        private StructureHtmlOptions m_structurePlainHtml;
        private StructureHtmlOptions m_xml;

        /// <summary>
        /// Excel report report options
        /// </summary>
        public StructureHtmlOptions Excel
        {
            get
            {
                // Because of lazy creation, reading a section never returns null, and
                // serialization always writes every section.
                if (m_excel == null)
                    m_excel = new StructureHtmlOptions();
                return m_excel;
            }
            // Clone copies the flags, so later edits to the passed object do not reach this one. A
            // null value throws NullReferenceException.
            set { m_excel = (StructureHtmlOptions) value.Clone(); }
        }

        /// <summary>
        /// This property is private, so XmlSerializer skips it. The serializer is built on first
        /// use and kept in reportOptionsSerializer for this instance.
        /// </summary>
        private XmlSerializer ReportOptionsSerializer
        {
            get
            {
                if (reportOptionsSerializer == null)
                {
                    reportOptionsSerializer = new XmlSerializer(typeof (ReportOptions));
                }
                return reportOptionsSerializer;
            }
        }


        /// <summary>
        /// Html SSIS report report options
        /// </summary>
        public SSISHtmlOptions SSIS
        {
            get
            {
                if (m_SSISHtml == null)
                    m_SSISHtml = new SSISHtmlOptions();
                return m_SSISHtml;
            }
            set { m_SSISHtml = (SSISHtmlOptions) value.Clone(); }
        }

        /// <summary>
        /// Html detail structure report report options
        /// </summary>
        public StructureHtmlOptions StructureDetailedHtml
        {
            get
            {
                if (m_structureDetailedHtml == null)
                    m_structureDetailedHtml = new StructureHtmlOptions();
                return m_structureDetailedHtml;
            }
            set { m_structureDetailedHtml = (StructureHtmlOptions) value.Clone(); }
        }

        public StructureHtmlOptions StructureHtml
        {
            get
            {
                if (m_structureHtml == null)
                    m_structureHtml = new StructureHtmlOptions();
                return m_structureHtml;
            }
            set { m_structureHtml = (StructureHtmlOptions) value.Clone(); }
        }

        /// <summary>
        ///  Plain Html structure report options
        /// </summary>
        public StructureHtmlOptions StructurePlainHtml
        {
            get
            {
                if (m_structurePlainHtml == null)
                    m_structurePlainHtml = new StructureHtmlOptions();
                return m_structurePlainHtml;
            }
            set { m_structurePlainHtml = (StructureHtmlOptions) value.Clone(); }
        }

        /// <summary>
        /// Xml ss structure report options
        /// </summary>
        public StructureHtmlOptions Xml
        {
            get
            {
                if (m_xml == null)
                    m_xml = new StructureHtmlOptions();
                return m_xml;
            }
            set { m_xml = (StructureHtmlOptions) value.Clone(); }
        }

        /// <summary>
        /// Clone another report report options
        /// </summary>
        /// <param name="ro"></param>
        public void Clone(ReportOptions ro)
        {
            // Reading ro's getters creates defaults on ro for any empty section, so ro itself may
            // change. Each setter then stores its own clone.
            StructurePlainHtml = ro.StructurePlainHtml;
            StructureDetailedHtml = ro.StructureDetailedHtml;
            StructureHtml = ro.StructureHtml;
            Excel = ro.Excel;
            SSIS = ro.SSIS;
            Xml = ro.Xml;
        }

        public string GetAsXml()
        {
            StringBuilder builder = new StringBuilder();
            var writer = new StringWriter(builder);

            ReportOptionsSerializer.Serialize(writer, this);

            writer.Flush();
            writer.Close();

            return builder.ToString().GetHeadlessXml();
        }

        /// <summary>
        /// Backing cache for ReportOptionsSerializer, holding one serializer per instance.
        /// </summary>
        private XmlSerializer reportOptionsSerializer;

        /// <summary>
        /// Apply options from xml string
        /// </summary>
        /// <param name="s"></param>
        public void SetXml(string s)
        {
            // The input is rewritten with RenameElements using seven two-name pairs, some of them
            // with an empty second name. The deserializer reads the rewritten text, not the
            // caller's.
            s = s.RenameElements(
                new[] {"StructHtml", "StructureHtml"},
                new[] {"Differ", "Different"},
                new[] {"RecDestinationOnly", ""},
                new[] {"RecSourceOnly", ""},
                new[] {"RecDiffer", ""},
                new[] {"ReqEqual", ""},
                new[] {"DifferencesbyObject", "DifferencesByObject"}
                );
            var reader = new StringReader(s);

            // Malformed XML throws InvalidOperationException here. A section missing from the XML
            // stays null in options, so Clone gives this instance a fresh default for it rather
            // than keeping the old value.
            ReportOptions options = (ReportOptions) ReportOptionsSerializer.Deserialize(reader);
            Clone(options);


            reader.Close();
        }
    }
}
