/*
 * Extends the job definition with a content database name and a list of excluded-account patterns.
 * The name is pulled by reflection in the constructor, so any wrapped object with a public
 * instance ContentDatabaseName property supplies it.
 */
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    [SuppressMessage("?", "S3963:Inline type initializers", Justification = "Static constuctor specified because SharePoint API property called in the constructor")]
    public class ContentDatabaseJobDefinition : JobDefinition
    {
        public ContentDatabaseJobDefinition(object spObject) : base(spObject)
        {
            if (spObject != null)
            {
                try
                {
                    // Looked up by name because the wrapped object is typed only as object; a
                    // missing property, a non-string value or any exception leaves
                    // ContentDatabaseName null.
                    var contentDatabaseNameProperty = spObject.GetType().GetProperty("ContentDatabaseName", BindingFlags.Instance | BindingFlags.Public);
                    if (contentDatabaseNameProperty != null)
                    {
                        ContentDatabaseName = contentDatabaseNameProperty.GetValue(spObject, null) as string;
                    }
                }
                catch
                {
                }
            }
        }
        [Ignore]
        [ExcludeFromCodeCoverage]
        public string ContentDatabaseName
        {
            get;set;
        }

        [ExcludeFromCodeCoverage]
        public List<string> ExcludedAccountsRegex
        {
            get;
            internal set;
        }
    }
}
