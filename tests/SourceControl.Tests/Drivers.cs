using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SourceControl.Tests
{
    /// <summary>A fresh implementor of the driver that the registry (046) holds for a system.</summary>
    internal static class Drivers
    {
        internal static ISourceControlImplementor Implementor(SCNativeType type)
        {
            // the host program names its product before it opens the registry
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
            return SourceControlDriverCollection.GetDrivers().Single(d => d.Descriptor.SourceControlType == type).Descriptor.ImplementorInstance();
        }
    }
}
