using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Whether empty sections, empty tree nodes, the server node and external properties are shown.
    /// </summary>
    [Serializable, XmlRoot("EmptySections")]
    public class DumpEmptySections : PropertyChangedBase
    {
        #region Custom properties

        [XmlAttribute("EmptySectionsOptions")]
        public EmptySectionsOptions Options { get; set; }

        [XmlIgnore]
        public bool ShowEmptyNodes
        {
            get { return (Options & EmptySectionsOptions.ShowEmptyNodes) != 0; }
            set
            {
                if (value)
                    Options |= EmptySectionsOptions.ShowEmptyNodes;
                else
                    Options &= ~EmptySectionsOptions.ShowEmptyNodes;
                OnPropertyChanged(this, "ShowEmptyNodes");
            }
        }

        [XmlIgnore]
        public bool ShowEmptySections
        {
            get { return (Options & EmptySectionsOptions.ShowEmptySections) != 0; }
            set
            {
                if (value)
                    Options |= EmptySectionsOptions.ShowEmptySections;
                else
                    Options &= ~EmptySectionsOptions.ShowEmptySections;
                OnPropertyChanged(this, "ShowEmptySections");
            }
        }

        [XmlIgnore]
        public bool ShowExternalProperties
        {
            get { return (Options & EmptySectionsOptions.ShowExternalProperties) != 0; }
            set
            {
                if (value)
                    Options |= EmptySectionsOptions.ShowExternalProperties;
                else
                    Options &= ~EmptySectionsOptions.ShowExternalProperties;
                OnPropertyChanged(this, "ShowExternalProperties");
            }
        }

        [XmlIgnore]
        public bool ShowSrvNode
        {
            get { return (Options & EmptySectionsOptions.ShowSrvNode) != 0; }
            set
            {
                if (value)
                    Options |= EmptySectionsOptions.ShowSrvNode;
                else
                    Options &= ~EmptySectionsOptions.ShowSrvNode;
                OnPropertyChanged(this, "ShowSrvNode");
            }
        }

        #endregion
    }
}
