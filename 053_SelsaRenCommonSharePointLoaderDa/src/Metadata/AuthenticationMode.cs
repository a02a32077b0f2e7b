/*
 * Lists five authentication modes; Forms, listed first, is the default zero value rather than
 * None.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
	public enum AuthenticationMode
	{
        Forms,

        None,

        Passport,

        Windows,

        Classic
	}
}
