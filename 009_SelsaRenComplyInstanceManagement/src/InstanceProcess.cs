/*
 * Subclasses ProcessBase without adding members; its only constructor forwards the instance data
 * and system config unchanged to the base constructor.
 */
using SelsaRen.Comply.Shared.Common;

namespace SelsaRen.Comply.InstanceManagement
{
    class InstanceProcess : ProcessBase
    {
        public InstanceProcess(InstanceData instance, SystemConfig config)
            : base(instance, config)
        {
        }
    }
}
