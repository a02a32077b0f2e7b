using System;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Documenter.Classes.Objects.SQLServer2005;
using SelsaRen.Common.Documenter.Classes.Options;


namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    /// <summary>
    /// Base class for site-level objects built from loader metadata. Subclasses supply the key, the
    /// type, the page name and Document.
    /// </summary>
    public abstract class TableauSiteObject<TBaseMeta> : IDocumentableTableauSiteObject
    {
        protected string m_pageName;

        protected TableauSiteObject(TBaseMeta meta, TableauSites site)
        {
            Metadata = meta;
            Site = site;
        }

        protected TBaseMeta Metadata { get; }

        public TableauSites Site { get; }


        /// <summary>
        ///     Returns UrlRefer depending on what option user selected to have when he clicks on a link
        ///     1-Should stay on the same page
        ///     2-Should open in a new page
        ///     3-Should expand the tree
        ///     4-Should select it in the tree
        /// </summary>
        /// <param name="isUrl">If user wants to open the link in a new page</param>
        /// <returns>UrlRefer. If we have a new item should be 'TABLEAU.ServerName.Collection.ObjectType itemName'</returns>
        public string GetRefer(bool isUrl)
        {
            //isUrl -----separator for open file and url
            char separator = SqlObject.GetDelimiter(isUrl);
            StringBuilder userRef = new StringBuilder(string.Empty);

            string TableauName = "TABLEAU";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(TableauName)))
            {
                //user
                userRef.Append(DocFiles.EncodeFileName(TableauName));
                userRef.Append(separator);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Site.Server.ServerName)))
            {
                userRef.Append(DocFiles.EncodeFileName(Site.Server.ServerName));
                userRef.Append(separator);
            }

            // Only this overload cleans the page name, so Path and Url keep ASCII letters, digits,
            // underscore, dot and space. The two-argument overload appends its name unchanged.
            userRef.Append(RemoveSpecialCharacters(PageName));

            return userRef.ToString();
        }

        /// <summary>
        ///     Name of an object
        /// </summary>
        public string Name { get; protected set; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        /// <summary>
        ///     Returns UrlRefer depending on what option user selected to have when he clicks on a link
        ///     1-Should stay on the same page
        ///     2-Should open in a new page
        ///     3-Should expand the tree
        ///     4-Should select it in the tree
        /// </summary>
        /// <param name="isUrl">If user wants to open the link in a new page</param>
        /// <param name="pageName">Short Page name</param>
        /// <returns>UrlRefer. If we have a new item should be 'TABLEAU.ServerName.Collection.ObjectType itemName'</returns>
        public string GetRefer(bool isUrl, string pageName)
        {
            //isUrl -----separator for open file and url
            char separator = SqlObject.GetDelimiter(isUrl);
            StringBuilder userRef = new StringBuilder(string.Empty);

            string TableauName = "TABLEAU";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(TableauName)))
            {
                //user
                userRef.Append(DocFiles.EncodeFileName(TableauName));
                userRef.Append(separator);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Site.Server.ServerName)))
            {
                userRef.Append(DocFiles.EncodeFileName(Site.Server.ServerName));
                userRef.Append(separator);
            }

            userRef.Append(pageName);

            return userRef.ToString();
        }

        /// <summary>
        /// This is the same filter as in TableauScheduleCollection, and the two must match, or
        /// schedule links will point at file names that were never written.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_. ]+", "", RegexOptions.Compiled);
        }

        #region IDocumentableObject Members

        /// <summary>
        ///     Returns full unique dictionary key (identifier) for an object
        /// </summary>
        public abstract string DictKey { get; }

        /// <summary>
        ///     Documents the site object
        /// </summary>
        /// <param name="files">The collection of document content used by the documenter</param>
        /// <param name="docOptions">Options based on user selections in the UI</param>
        /// <param name="statusReporting">
        ///     If the caller asked for status reporting
        ///     gets the status reporting object that holds all the startus reporting data
        /// </param>
        /// <param name="parentNode">The parent node in the XML data tree</param>
        /// <param name="index">The index listing the HTML document pages from the HTMLHelp file</param>
        public abstract void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index);

        /// <summary>
        ///     Type of a server object
        /// </summary>
        public abstract TableauObjectType ObjectType { get; }

        /// <summary>
        ///     page name of an object with correct extension
        /// </summary>
        public abstract string PageName { get; }

        #endregion
    }
}
