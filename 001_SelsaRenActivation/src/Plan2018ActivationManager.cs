using System;

namespace SelsaRen.Activation
{
    /// <summary>
    /// The execution plan viewer's manager. No product of the activation library stands for the
    /// plan viewer, so it is refused, as every product the library does not hold.
    /// </summary>
    public sealed class Plan2018ActivationManager : DllActivationManager<Plan2018ActivationManager>
    {
        public Plan2018ActivationManager() : base(NoProduct()) { }

        private static SelsaRenProducts NoProduct()
        {
            throw new InvalidOperationException(string.Format("No licensed product is named by {0}.", "SelsaRen Plan"));
        }
    }
}
