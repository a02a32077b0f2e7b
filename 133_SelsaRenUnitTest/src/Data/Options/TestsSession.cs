using System;
using System.Xml.Serialization;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Data.Options
{
    /// <summary>
    /// Tests session message.
    /// </summary>
    [XmlRoot(ElementName = "Message", IsNullable = false)]
    public class TestsSessionMessage
    {
        /// <summary>
        /// Gets or sets message time.
        /// </summary>
        [XmlAttribute("Time")]
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets message text.
        /// </summary>
        [XmlElement("Message")]
        public string Message { get; set; }
    }

    /// <summary>
    /// Tests session.
    /// </summary>
    [XmlRoot(ElementName = "Session", IsNullable = false)]
    public class TestsSession
    {
        /// <summary>
        /// Gets or sets threshold defined in tSQLt.
        /// </summary>
        [XmlAttribute("Threshold")]
        public int Threshold;

        /// <summary>
        /// Gets or sets entries.
        /// </summary>
        [XmlArray("Entries")]
        [XmlArrayItem("Entry")]
        public TestsSessionEntry[] Entries { get; set; }
    }

    /// <summary>
    /// Tests session entry.
    /// </summary>
    [XmlRoot(ElementName = "Entry", IsNullable = false)]
    public class TestsSessionEntry
    {
        /// <summary>
        /// Gets or sets entry name.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets entry state.
        /// </summary>
        [XmlAttribute("State")]
        public State State { get; set; }
        /// <summary>
        /// Gets or sets text messages.
        /// </summary>
        [XmlArray("ObjectMessages")]
        [XmlArrayItem("Message")]
        public TestsSessionMessage[] SessionMessages { get; set; }
        /// <summary>
        /// Gets or sets irems in this entry.
        /// </summary>
        [XmlArray("Childs")]
        [XmlArrayItem("Child")]
        public TestsSessionEntry[] Childs { get; set; }
    }
}
