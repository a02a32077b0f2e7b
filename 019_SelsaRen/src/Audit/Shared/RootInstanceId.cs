/*
 * An InstanceId subtype that adds no members and only calls the base constructor.
 */
namespace SelsaRen.Audit.Shared
{
    public class RootInstanceId : InstanceId
    {
        #region ctor

        public RootInstanceId()
            : base()
        {
        }

        #endregion
    }
}
