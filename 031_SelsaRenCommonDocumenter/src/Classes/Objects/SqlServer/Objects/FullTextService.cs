/*
 * Wraps the server loader's full-text service settings for one SQL Server instance as a
 * documentable object. The constructor takes its name from the loader object. Id is the constant
 * 1, so PageName is always "1". DumpProperties renders the service settings as HTML rows into the
 * PROPERTY_LIST placeholder of the content it is given, showing each language list only by its
 * count.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.CollectionBase;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using DocOptions = SelsaRen.Common.Documenter.Classes.Options.DocOptions;
using DocFiles = SelsaRen.Common.Documenter.Classes.DocFiles;
using ChmIndex = SelsaRen.Common.Documenter.Classes.ChmIndex;
using Glossary = SelsaRen.Common.Documenter.Classes.Glossary;
using HtmlHelper = SelsaRen.Common.Documenter.Classes.HtmlHelper;
using ChmTocNode = SelsaRen.Common.Documenter.Classes.ChmTocNode;
using TopBottomContent = SelsaRen.Common.Documenter.Classes.TopBottomContent;


namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class FullTextService : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Read-only loader object behind every row rendered below.
        /// </summary>
        private readonly global::SelsaRen.Common.ServerLoader.FullTextService m_fullTextService;
        /// <summary>
        /// Name is read from the argument before the base constructor runs, so a null
        /// fullTextService throws NullReferenceException at construction.
        /// </summary>
        public FullTextService(SqlServerInstance server, SelsaRen.Common.ServerLoader.FullTextService fullTextService) : base(server,
            fullTextService.Name, ObjectType.FullTextService)
        {
            m_fullTextService = fullTextService;
        }
        /// <summary>
        /// A constant, so every instance of this type has the same page name, "1".
        /// </summary>
        public int Id => 1;

        public override string PageName
        {
            get { return Id.ToString(CultureInfo.CurrentCulture); }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary) { }

        /// <summary>
        /// Each row's value is the setting converted with ToString, except Default path and Name,
        /// which are passed as they are. Unlike the endpoint and replica state pages, no SCRIPT
        /// placeholder is filled here.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Allow unsigned binaries", m_fullTextService.AllowUnsignedBinaries.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Catalog upgrade option", m_fullTextService.CatalogUpgradeOption.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Connection timeout", m_fullTextService.ConnectTimeout.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Data timeout", m_fullTextService.DataTimeout.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Default path", m_fullTextService.DefaultPath, true));
            // Shows the number of languages, not their names. ToList materializes the sequence so
            // that it can be counted, and a null list gives a null value because the
            // null-conditional operator short-circuits the rest of the chain. The semantic, system
            // and system semantic language rows work the same way.
            properties.Append(HtmlHelper.MakeRow("Languages", m_fullTextService.Languages?.ToList().Count.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Load OS resources enabled", m_fullTextService.LoadOSResourcesEnabled.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Name", m_fullTextService.Name, true));
            properties.Append(HtmlHelper.MakeRow("Resource usage", m_fullTextService.ResourceUsage.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Semantic languages", m_fullTextService.SemanticLanguages?.ToList().Count.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("State", m_fullTextService.State.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("System languages", m_fullTextService.SystemLanguages?.ToList().Count.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("System semantic languages", m_fullTextService.SystemSemanticLanguages?.ToList().Count.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Urn", m_fullTextService.Urn?.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("User data", m_fullTextService.UserData?.ToString(), true));
            // Only PROPERTY_LIST is replaced; every other placeholder in content is left as it is.
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}
