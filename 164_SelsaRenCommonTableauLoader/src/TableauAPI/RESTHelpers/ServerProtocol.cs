namespace SelsaRen.Common.TableauAPI.RESTHelpers
{
    /// <summary>
    /// How the server is reached; Tableau Online is always reached over HTTPS.
    /// </summary>
    public enum ServerProtocol
    {
        Http,
        Https,
        OnlineTableau
    }

    /// <summary>
    /// Server generations; each speaks its own version of the REST API.
    /// </summary>
    public enum ServerVersion
    {
        V9,
        V10,
        _2018_3,
        Enterprise
    }
}
