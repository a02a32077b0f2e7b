/*
 * Defines the contract for collections that can write grouped pages by owner, filegroup or
 * partition scheme. The boolean properties report which groupings apply, and each Page method
 * returns a string.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public interface IGroupedCollection
    {
        string PageByFileGroup(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files);
        string PageByOwner(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files);
        string PageByPartitionScheme(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files);

        bool GroupedByFg { get; }

        bool GroupedByPs { get; }

        bool IsSchemaBased { get; }
    }
}
