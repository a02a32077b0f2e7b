/*
 * Declares four link kinds; None, listed first, is the default zero value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
	public enum ActionLinkType
	{
        None,

        Hidden,

        ObjectModel,

        UserInterface
	}
}
