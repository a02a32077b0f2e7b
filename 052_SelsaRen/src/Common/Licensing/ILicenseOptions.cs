/*
 * Exposes one settable flag, DoNotShownAgain, to implementing option classes.
 */
namespace SelsaRen.Common.Licensing
{
    public interface ILicenseOptions
    {
        bool DoNotShownAgain { get; set; }
    }
}
