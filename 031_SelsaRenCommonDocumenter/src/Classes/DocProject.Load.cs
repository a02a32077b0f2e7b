using System;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The members of the project that its other parts call and no other part declares: the
    /// project's XML document, the options profile it writes (read back by ImportProfileFromXml and OptionsFromXml),
    /// the defaults a new project takes, and reading a project file.
    /// </summary>
    public partial class DocProject
    {
        /// <summary>
        /// The element name of an options profile and of each options section below it.
        /// </summary>
        private const string XS_OPTIONS_PROFILE = xsOptionsProfile;

        /// <summary>
        /// The project's XML document.
        /// </summary>
        private XmlDocument m_doc => doc;

        /// <summary>
        /// Reads a loaded project file: the data sources from the log-on info, then the options and object selection
        /// that FillProjectDocument writes below the project element.
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            RestoreLogOnInfo(xe);
            return string.IsNullOrEmpty(ImportProfileFromXml(xe));
        }

        /// <summary>
        /// Sets every part of the options to its defaults.
        /// </summary>
        public void SetDefaults()
        {
            SetDefaults(PartForLoad.All, ObjectType.Assembly);
        }

        /// <summary>
        /// Sets the given part of the options to its defaults: those of the user's defaults project where one is
        /// saved, else those of new options.
        /// </summary>
        public void SetDefaults(PartForLoad loading, ObjectType ot)
        {
            if (!m_notUsedByProjectDefault)
                return;
            var defaults = new DocProject(false);
            LoadDefaults(defaults);
            CloneDefaultProperties(loading, this, defaults);
        }

        /// <summary>
        /// Sets all the options to the user's defaults.
        /// </summary>
        public void SetMyDefaultsAll()
        {
            SetDefaults(PartForLoad.All, ObjectType.Assembly);
        }

        /// <summary>
        /// The options profile of the project as an element of its document: the options, the chosen databases,
        /// the object selections at database, server and server-engine level, the T-SQL source files and the
        /// per-object options.
        /// </summary>
        private XmlElement ProfileToXml()
        {
            var xml = new StringBuilder();
            xml.Append("<SelsaRenDocOptions>");
            OptionsToXml(xml);
            ExportToXmlDatabaseNames(xml);
            ExportToXmlSelectedObjects(xml);
            ExportToXmlServerLevelSelectedObjects(xml);
            ExportToXmlServerEngineLevelSelectedObjects(xml);
            ExportToXmlTsqlSourceFileNames(xml);
            ExportToXmlDbObjectOptions(xml);
            xml.Append("</SelsaRenDocOptions>");
            var profile = new XmlDocument();
            profile.LoadXml(xml.ToString());
            return (XmlElement)m_doc.ImportNode(profile.DocumentElement, true);
        }

        /// <summary>
        /// Writes the options as OptionsFromXml reads them: one Option element per single option, then one
        /// Options section per option set.
        /// </summary>
        private void OptionsToXml(StringBuilder xml)
        {
            xml.Append(DocCommon.FormatXmlOption("Info", Convert.ToInt16(Options.DbOptions.Info, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DocumentServerProperties", Options.DocumentServerProperties.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DocumentServerObjects", Options.DocumentServerObjects.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DocumentServerEngineObjects", Options.DocumentServerEngineObjects.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("IncludeSystemObjects", Convert.ToInt16(Options.DbOptions.PerformanceIntensive.IncludeSystemObjects, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DocTitleTemplate", Options.DocTitleTemplate ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("DocFilenameTemplate", Options.DocFileNameTemplate ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("Help2NamespaceTemplate", Options.Help2NamespaceTemplate ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("Help2TitleIdTemplate", Options.Help2TitleIdTemplate ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("TopContent", Options.TopContent ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("BottomContent", Options.BottomContent ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("PageOrientation", ((short)Options.PageOrientation).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("PageSize", ((short)Options.PageSize).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextFontFamilyHeader", ((short)Options.CustomTextFontFamilyHeader).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextFontFamilyFooter", ((short)Options.CustomTextFontFamilyFooter).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomHeaderText", Options.CustomHeaderText ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("CustomFooterText", Options.CustomFooterText ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("CustomTextSizeHeader", Options.CustomTextSizeHeader.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextSizeFooter", Options.CustomTextSizeFooter.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("HeaderTextColor", DocCommon.ColorToHex(Options.HeaderTextColor)));
            xml.Append(DocCommon.FormatXmlOption("FooterTextColor", DocCommon.ColorToHex(Options.FooterTextColor)));
            xml.Append(DocCommon.FormatXmlOption("ImagePosition", ((short)Options.ImagePosition).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextAlignHeader", ((short)Options.CustomTextAlignHeader).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextAlignFooter", ((short)Options.CustomTextAlignFooter).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextBoldHeader", Options.CustomTextBoldHeader.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextBoldFooter", Options.CustomTextBoldFooter.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextItalicHeader", Options.CustomTextItalicHeader.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextItalicFooter", Options.CustomTextItalicFooter.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextUnderlineHeader", Options.CustomTextUnderlineHeader.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextUnderlineFooter", Options.CustomTextUnderlineFooter.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CustomTextImagePath", Options.CustomTextImagePath ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("UserDefinedStyleSheet", Options.UserDefinedStyleSheet ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("StyleFormat", ((short)Options.StyleFormat).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("MakeCollapsibleSections", Convert.ToInt16(Options.IsCollapsibleSections, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("MakeSectionsCollapsed", Convert.ToInt16(Options.IsSectionsCollapsed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ExtPropName", Options.DbOptions.ExtPropName ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("ShowEmptySections", Convert.ToInt16(Options.ShowEmptySections, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ShowEmptyNodes", Convert.ToInt16(Options.ShowEmptyNodes, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ShowSrvNode", Convert.ToInt16(Options.ShowSrvNode, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ExtProperties", Convert.ToInt16(Options.DbOptions.ExtProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DataModels", Convert.ToInt16(Options.DbOptions.DataModels, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ResultSet", Convert.ToInt16(Options.DbOptions.PerformanceIntensive.ResultSet, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("Glossary", Convert.ToInt16(Options.DbOptions.Glossary, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ShowDefaultOwner", Convert.ToInt16(Options.DbOptions.OptionalItems.ShowDefaultOwner, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DDL", Convert.ToInt16(Options.DbOptions.PerformanceIntensive.Ddl, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("GroupOwner", Convert.ToInt16(Options.DbOptions.GroupOwner, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("GroupFilegroup", Convert.ToInt16(Options.DbOptions.GroupFilegroup, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("GroupPartitionScheme", Convert.ToInt16(Options.DbOptions.GroupPartitionScheme, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("ShowWordToc", Convert.ToInt16(Options.DbOptions.ShowWordToc, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("GraphicalScale", Options.DbOptions.GdScale.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("MaxChildrenDepthLevel", Options.DbOptions.MaxChildrenDepthLevel.ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("GraphicalDependencyType", ((short)Options.DbOptions.GdDependencyType).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("GraphicalDependencyLayout", ((short)Options.DbOptions.GdDependencyLayout).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DependencyUseShortName", Convert.ToInt16(Options.DbOptions.DependencyUseShortName, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("PerformanceIntensive", ((long)Options.DbOptions.PerformanceIntensive.Options).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("OutputFormat", ((int)Options.OutputOptions.Options).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("CopyrightLink", Options.CopyrightLink ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("CopyrightComments", Options.CopyrightComments ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("CopyrightText", Options.CopyrightText ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("CopyrightAuthor", Options.CopyrightAuthor ?? string.Empty));
            xml.Append(DocCommon.FormatXmlOption("Bookmarks", Convert.ToInt16(Options.DbOptions.PerformanceIntensive.Bookmarks, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            xml.Append(DocCommon.FormatXmlOption("DocumentServerEngineProperties", Options.DocumentServerEngineProperties.ToString(CultureInfo.InvariantCulture)));
            Options.DbOptions.TableOptions.ExportToXml(xml);
            Options.DbOptions.ViewOptions.ExportToXml(xml);
            Options.DbOptions.TriggerOptions.ExportToXml(xml);
            Options.DbOptions.AssemblyOptions.ExportToXml(xml);
            Options.DbOptions.SequenceOptions.ExportToXml(xml);
            Options.DbOptions.SearchPropertyOptions.ExportToXml(xml);
            Options.DbOptions.SynonymOptions.ExportToXml(xml);
            Options.DbOptions.PartitionFunctionOptions.ExportToXml(xml);
            Options.DbOptions.PartitionSchemeOptions.ExportToXml(xml);
            Options.DbOptions.FullTextCatalogOptions.ExportToXml(xml);
            Options.DbOptions.FullTextStoplistOptions.ExportToXml(xml);
            Options.DbOptions.SchemaOptions.ExportToXml(xml);
            Options.DbOptions.XmlSchemaCollectionOptions.ExportToXml(xml);
            Options.DbOptions.DdlTriggerOptions.ExportToXml(xml);
            Options.DbOptions.MessageTypeOptions.ExportToXml(xml);
            Options.DbOptions.ContractOptions.ExportToXml(xml);
            Options.DbOptions.QueueOptions.ExportToXml(xml);
            Options.DbOptions.ServiceOptions.ExportToXml(xml);
            Options.DbOptions.RouteOptions.ExportToXml(xml);
            Options.DbOptions.AsymmetricKeyOptions.ExportToXml(xml);
            Options.DbOptions.CertificateOptions.ExportToXml(xml);
            Options.DbOptions.SymmetricKeyOptions.ExportToXml(xml);
            Options.DbOptions.EventNotificationOptions.ExportToXml(xml);
            Options.DbOptions.RemoteServiceBindingOptions.ExportToXml(xml);
            Options.DbOptions.ProcedureOptions.ExportToXml(xml);
            Options.DbOptions.FunctionOptions.ExportToXml(xml);
            Options.SvrOptions.ExportToXml(xml);
            Options.DbOptions.DataTypeOptions.ExportToXml(xml);
            Options.DbOptions.RuleOptions.ExportToXml(xml);
            Options.DbOptions.DefaultOptions.ExportToXml(xml);
            Options.DbOptions.UserOptions.ExportToXml(xml);
            Options.DbOptions.RoleOptions.ExportToXml(xml);
            Options.SsisOptions.ExportToXml(xml);
            Options.SsasOptions.ExportToXml(xml);
            Options.SsrsOptions.ExportToXml(xml);
            Options.TableauOptions.ExportToXml(xml);
            Options.SharePointObjects.ExportToXml(xml);
            Options.SharePointOptions.ExportToXml(xml);
        }

        /// <summary>
        /// Reads one Logon element (an older project's data source) into the connection info.
        /// </summary>
        private void RestoreLogOnInfo(XmlElement logon, DocConnectionInfo info)
        {
            info.ServerName = logon.GetAttribute(XS_SERVER);
            info.DatabaseName = logon.GetAttribute(XS_DATABASE);
            info.Login = logon.GetAttribute(XS_LOGIN);
            info.TrustedConnection = string.Equals(logon.GetAttribute(XS_TRUSTED_CONNECTION), bool.TrueString, StringComparison.OrdinalIgnoreCase);
            info.PackagePath = logon.GetAttribute(XS_PACKAGE_PATH);
            string password = logon.GetAttribute(XS_PASSWORD);
            if (password.Length > 0)
            {
                try
                {
                    info.Password = Crypto.Decrypt(password);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads the list of the objects of a type on every server (its server-level objects, or every chosen
        /// database's objects).
        /// </summary>
        public void UploadObjectList(ObjectType type)
        {
            foreach (Instance server in m_servers)
            {
                if (SqlObjectUtil.IsServerObjectType(type))
                    server.ReloadServerObjectsList(type);
                else
                    server.ReloadObjectsList(type);
            }
        }

        /// <summary>
        /// Reads the list of the server-engine objects of a type on every SQL Server instance.
        /// </summary>
        public void UploadSqlServerObjectList(ObjectType type)
        {
            foreach (SqlServerInstance server in m_sqlServers)
                server.ReloadServerObjectsList(type);
        }

        /// <summary>
        /// Reads the lists of all the server-level objects of every server.
        /// </summary>
        public void UploadRestObjectList()
        {
            foreach (Instance server in m_servers)
                server.ReloadServerObjectsList();
        }

        /// <summary>
        /// Records that a data source's connection changes; false when it names the same server as before (nothing
        /// to reload).
        /// </summary>
        public bool UpdateDataSourceChanges(DocConnectionInfo oldInfo, DocConnectionInfo newInfo)
        {
            bool changed = !Instance.IsEqual(oldInfo, newInfo)
                || !string.Equals(oldInfo.DatabaseName, newInfo.DatabaseName, StringComparison.OrdinalIgnoreCase)
                || oldInfo.Login != newInfo.Login || oldInfo.Password != newInfo.Password
                || oldInfo.TrustedConnection != newInfo.TrustedConnection || oldInfo.PackagePath != newInfo.PackagePath;
            if (changed)
                IsDirty = true;
            return changed;
        }
    }
}
