/*
 * Subclass of InstanceId that only adds a parameterless constructor.
 */
namespace SelsaRen.Comply.Shared
{
    public class RootInstanceId : InstanceId
    {
        public RootInstanceId()
        {
        }
    }
}
