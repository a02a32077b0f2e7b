namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    using SelsaRen.Common.Documenter.Classes.DataSources;
    using SelsaRen.Common.Documenter.Classes.Options;

    /// <summary>
    /// Contract for a single Tableau site object that writes its own page and can be linked from
    /// other pages.
    /// </summary>
    public interface IDocumentableTableauSiteObject
    {
        /// <summary>
        /// Documents Tableau Site object
        /// </summary>
        void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode,
            ChmIndex index);
        /// <summary>
        /// Returns a reference to the object's page; isUrl picks the web URL form instead of the
        /// help-file form.
        /// </summary>
        string GetRefer(bool isUrl);

        /// <summary>
        /// Returns key of the object
        /// </summary>
        string DictKey { get; }

        /// <summary>
        /// Returns name of the object
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns parent's top nodes child node name 
        /// </summary>
        string PageName { get; }

        /// <summary>
        /// Returns path of Tableau object
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Kind of Tableau object this is.
        /// </summary>
        TableauObjectType ObjectType { get; }

        /// <summary>
        /// Returns URL of Tableau object documentation page for web output
        /// </summary>
        string Url { get; }
    }
}
