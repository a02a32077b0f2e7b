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
    /// Optional report items (extended properties, result sets, glossary, default owner, DDL, data models).
    /// </summary>
    [Serializable, XmlRoot("OptionalItems")]
    public class DumpOptionalItems : PropertyChangedBase
    {
        #region Custom properties

        [XmlIgnore]
        public bool DataModels
        {
            get { return (Options & OptionalItemsOptions.DataModels) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.DataModels;
                else
                    Options &= ~OptionalItemsOptions.DataModels;
                OnPropertyChanged(this, "DataModels");
            }
        }

        [XmlIgnore]
        public bool Ddl
        {
            get { return (Options & OptionalItemsOptions.Ddl) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.Ddl;
                else
                    Options &= ~OptionalItemsOptions.Ddl;
                OnPropertyChanged(this, "Ddl");
            }
        }

        [XmlIgnore]
        public bool ExtProperties
        {
            get { return (Options & OptionalItemsOptions.ExtProperties) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.ExtProperties;
                else
                    Options &= ~OptionalItemsOptions.ExtProperties;
                OnPropertyChanged(this, "ExtProperties");
            }
        }

        [XmlIgnore]
        public bool Glossary
        {
            get { return (Options & OptionalItemsOptions.Glossary) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.Glossary;
                else
                    Options &= ~OptionalItemsOptions.Glossary;
                OnPropertyChanged(this, "Glossary");
            }
        }

        [XmlAttribute("OptionalItemsOptions")]
        public OptionalItemsOptions Options { get; set; }

        [XmlIgnore]
        public bool ResultSet
        {
            get { return (Options & OptionalItemsOptions.ResultSet) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.ResultSet;
                else
                    Options &= ~OptionalItemsOptions.ResultSet;
                OnPropertyChanged(this, "ResultSet");
            }
        }

        [XmlIgnore]
        public bool ShowDefaultOwner
        {
            get { return (Options & OptionalItemsOptions.ShowDefaultOwner) != 0; }
            set
            {
                if (value)
                    Options |= OptionalItemsOptions.ShowDefaultOwner;
                else
                    Options &= ~OptionalItemsOptions.ShowDefaultOwner;
                OnPropertyChanged(this, "ShowDefaultOwner");
            }
        }

        #endregion
    }
}
