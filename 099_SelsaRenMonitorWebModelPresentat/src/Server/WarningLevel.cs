namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    /// <summary>
    /// Listed from most to least severe, with Ok and None last.
    /// </summary>
    public enum WarningLevel
    {
        High,

        Medium,

        Low,

        Ok,

        None
    }
}
