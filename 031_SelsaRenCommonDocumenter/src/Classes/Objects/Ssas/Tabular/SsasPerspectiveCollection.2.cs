using SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    /// <summary>
    /// Represents a perspective collection class
    /// </summary>
    internal class SsasPerspectiveCollection : SsasBaseCollection<SsasPerspective>
    {
        #region Constants
        /// <summary>
        /// Used both as the TOC node title and index entry and as the fallback name passed when
        /// resolving the page name.
        /// </summary>
        public const string CollectionName = @"Perspectives";
        #endregion

        #region Fields
        private string m_pageName;
        #endregion

        #region Constructors
        /// <summary>
        /// Inits a new instance of a perspective collection object
        /// </summary>
        /// <param name="database"></param>
        public SsasPerspectiveCollection(SsasDatabaseTabular database) : base(database)
        {
            //load metadata
            ReloadMetadata();
        }
        #endregion

        #region Overridden properties
        /// <summary>
        /// Returns the dictionary key of the object.
        /// </summary>
        public override string DictKey 
            =>
             Database.Name + @".Perspectives";

        /// <summary>
        /// Returns a string to be displayed as a header of a dialog window 
        /// </summary>
        public override string DocumentingString
            =>
             strings.SsasDocumentingPerspectives;

        /// <summary>
        /// Returns a name for this collection within html.
        /// </summary>
        public override string PageName
        {
            get
            {
                // The page name is resolved once and cached; an empty result is not cached, so it
                // is looked up again on the next access.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Gets the type of the collection 
        /// </summary>
        public override SsasObjectType Type
            =>
             SsasObjectType.Perspective;
        #endregion

        #region Overridden core methods
        /// <summary>
        /// Documents a collection of perspectives.
        /// Also documents each perspective of the collection.
        /// </summary>
        /// <param name="files">Colection of documenting files</param>
        /// <param name="docOptions">Options of documenter</param>
        /// <param name="statusReporting">Update process progress</param>
        /// <param name="parentNode">This collection chm node under the database child nodes will be added</param>
        /// <param name="index">Create chm index</param>
        public override void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            //init progress
            statusReporting.InitPartial(Count);
            // Progress is initialised and advanced before the stop check, so a cancelled run still
            // shows this collection as the current step.
            statusReporting.NextOverall(DocumentingString);

            //interrupt process
            if (statusReporting.StopProcess)
            {
                // Cancelling aborts the whole documentation run; no page is written for this
                // collection or any perspective after it.
                throw new UserBrokenProcessException();
            }

            var content = new StringBuilder(Templates.Instance["ssas_perspectives_tabular.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //TOC is linked to the universal part of the Url, 
            //so two different objects from the same databases have different TOC nodes
            var node = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            // Index and TOC entries are added before the perspectives are documented, so each
            // perspective's node becomes a child of this collection's node.
            index.AddElement(CollectionName, node.File);
            parentNode.AddChildNode(node);

            var perspectives = new StringBuilder();
            var counter = 0;

            // Each perspective gets one row in the listing and its own page, so the listing and
            // the child pages stay in step.
            foreach (SsasPerspective perspective in this)
            {
                var row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(perspective.PageName, perspective.Name)));
                row.Append(HtmlHelper.TableCell(perspective.TableCount));
                row.Append(HtmlHelper.TableCell(perspective.ColumnCount));
                row.Append(HtmlHelper.TableCell(perspective.IsLoaded));
                row.Append(HtmlHelper.TableCell(perspective.LastSchemaUpdate));
                row.Append("</TR>\n");
                perspectives.Append(row);

                // Documenting the perspective inside the loop means a cancellation raised by it
                // stops the loop before this collection's page is written.
                perspective.Document(files, docOptions, statusReporting, node, index);
                counter++;
            }
            // The block is chosen by whether any rows were produced, so an empty collection still
            // gets a page that shows the empty variant.
            HtmlHelper.SelectBlock(content, "PERSPECTIVES", counter == 0);
            content.Replace("<!--PERSPECTIVES_LIST-->", perspectives.ToString());
            content.Replace("<!--TOTAL_ROWS-->", counter.ToString());

            var tbc = new TopBottomContent(
                Database.Server.NameFromMetadata,
                Database.Name,
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Perspective),
                string.Empty,
                string.Empty);

            // The page is written last, after every child page, so it is only produced when all
            // children finished without cancellation.
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Reloads collection object metadata
        /// </summary>
        public override void ReloadMetadata()
        {
            try
            {
                // Only the first cube is read; a database without cubes throws here, which the
                // catch below turns into an empty collection.
                foreach (PerspectiveMetadata metaPerspective in Database.Metadata.Cubes[0].Perspectives)
                {
                    Add(new SsasPerspective(metaPerspective, (SsasDatabaseTabular)Database));
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged at info level and swallowed, so perspectives added before
                // the failure stay in the collection.
                Logger.Info(ex.Message);
            }
        }
        #endregion
    }
}
