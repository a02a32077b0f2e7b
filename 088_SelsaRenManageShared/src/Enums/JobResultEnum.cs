namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// Describe job result enum status
    /// </summary>
    public enum JobResultEnum
    {
        Error, 
        Success, 
        Exist, 
        Stoped
    }
}
