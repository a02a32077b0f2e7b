namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    /// <summary>
    /// What a user does to a maintenance period from the list.
    /// </summary>
    public enum MaintenanceAction
    {
        EnableUntilNextOccurrence,
        DisableIndefinitely,
        DisableUntilEndTimeNextDay
    }
}
