/*
 * Three anonymous states: Enabled is 0 and the default, Disabled is 1 and On is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public enum WebAnonymousState
    {
        Enabled = 0,

        Disabled = 1,

        On = 2,
    }
}
