/*
 * Lists the possible outcomes of a connection attempt; Ok is zero, which is the default value.
 */
namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    public enum ConnectionResult
    {
        Ok = 0,
        RequestLogin = 1,
        SsisNotInstalled = 2,
        Failed = 3
    }
}
