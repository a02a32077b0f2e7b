/*
 * Builds a directory connection record by reflection on the source object. It reads the public
 * DisplayName and Type properties and the non-public Server and NamingContexts properties, and
 * wraps each naming context in a DirectoryServiceNamingContext. All reads share one try block with
 * an empty catch.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class Connection : BaseMetadata
    {
        public Connection(object spObject)
            : base(spObject)
        {
            // Created before the try block, so NamingContexts is an empty list, not null, even
            // when every reflection read fails.
            this.NamingContexts = new List<DirectoryServiceNamingContext>();

            try
            {
                // The reads run in order and the first failure skips the rest. For example, if the
                // Type read fails, DisplayName and Server keep their values, Type keeps its
                // default and no naming contexts are added.
                this.DisplayName = spObject.GetType().GetProperty("DisplayName", BindingFlags.Instance | BindingFlags.Public)
                    .GetValue(spObject, null) as string;

                this.Server = spObject.GetType().GetProperty("Server", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(spObject, null) as string;

                // The source value is converted through its string form, so its text must match a
                // ConnectionType member name. Any other text makes Enum.Parse throw.
                this.Type = (ConnectionType)Enum.Parse(typeof(ConnectionType), spObject.GetType().GetProperty("Type",
                    BindingFlags.Instance | BindingFlags.Public)
                    .GetValue(spObject, null).ToString());

                var namingContextsProperty = spObject.GetType().GetProperty("NamingContexts", BindingFlags.Instance | BindingFlags.NonPublic);

                // A missing NamingContexts property is skipped quietly here, while the earlier
                // reads throw when their property is missing.
                if (namingContextsProperty != null)
                {
                    var namingContexts = namingContextsProperty.GetValue(spObject, null);

                    if (namingContexts != null)
                    {
                        foreach (var namingContext in namingContexts as System.Collections.IEnumerable)
                        {
                            this.NamingContexts.Add(new DirectoryServiceNamingContext(namingContext));
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public string DisplayName { get; internal set; }

        public List<DirectoryServiceNamingContext> NamingContexts { get; internal set; }

        public string Server { get; internal set; }

        public ConnectionType Type { get; internal set; }
    }
}
