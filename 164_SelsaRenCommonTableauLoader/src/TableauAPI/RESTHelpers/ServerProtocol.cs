namespace SelsaRen.Common.TableauAPI.RESTHelpers
{
    /// <summary>
    /// How the server is reached; Tableau Online is always reached over HTTPS.
    /// </summary>
    public enum ServerProtocol
    {
        Http,
        Https,
        OnlineTableau,
        HTTP = Http,
        HTTPS = Https
    }

    /// <summary>
    /// Server generations; each speaks its own version of the REST API. The callers name the
    /// newest one (schedules, subscriptions, revisions; Tableau Online) four ways.
    /// </summary>
    public enum ServerVersion
    {
        V9,
        V10,
        _2018_3,
        Enterprise = _2018_3,
        V3_5 = _2018_3,
        CURRENT_VERSION = _2018_3
    }
}
