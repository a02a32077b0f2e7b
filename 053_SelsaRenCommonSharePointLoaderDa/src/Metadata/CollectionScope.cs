/*
 * Lists four scopes, ContentDB, Site, Web and List, with ContentDB as the zero value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
	public enum CollectionScope
	{
        ContentDB,

        Site,

        Web,

        List
	}
}
