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
    /// Additional groupings of the object lists (by owner, file group, partition scheme) and the Word table of contents.
    /// </summary>
    [Serializable, XmlRoot("AdditionalGroupings")]
    public class DumpAdditionalGroupings : PropertyChangedBase
    {
        #region Custom properties

        [XmlIgnore]
        public bool GroupFilegroup
        {
            get { return (Options & AdditionalGroupingsOptions.GroupFilegroup) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.GroupFilegroup;
                else
                    Options &= ~AdditionalGroupingsOptions.GroupFilegroup;
                OnPropertyChanged(this, "GroupFilegroup");
            }
        }

        [XmlIgnore]
        public bool GroupOwner
        {
            get { return (Options & AdditionalGroupingsOptions.GroupOwner) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.GroupOwner;
                else
                    Options &= ~AdditionalGroupingsOptions.GroupOwner;
                OnPropertyChanged(this, "GroupOwner");
            }
        }

        [XmlIgnore]
        public bool GroupPartitionScheme
        {
            get { return (Options & AdditionalGroupingsOptions.GroupPartitionScheme) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.GroupPartitionScheme;
                else
                    Options &= ~AdditionalGroupingsOptions.GroupPartitionScheme;
                OnPropertyChanged(this, "GroupPartitionScheme");
            }
        }

        [XmlAttribute("AdditionalGroupingsOptions")]
        public AdditionalGroupingsOptions Options { get; set; }

        [XmlIgnore]
        public bool ShowWordToc
        {
            get { return (Options & AdditionalGroupingsOptions.ShowWordToc) != 0; }
            set
            {
                if (value)
                    Options |= AdditionalGroupingsOptions.ShowWordToc;
                else
                    Options &= ~AdditionalGroupingsOptions.ShowWordToc;
                OnPropertyChanged(this, "ShowWordToc");
            }
        }

        #endregion
    }
}
