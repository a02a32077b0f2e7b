/*
 * Sets the roles to fixed values: Administrator 0, Reader 1, PowerUser 2.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers
{
    public enum Role
    {
        Administrator = 0,
        Reader = 1,
        PowerUser = 2
    }
}
