using System;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;
using ProductActivation = global::SelsaRen.Activation;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Licence check of the command-line tools: the product's activation state decides whether the
    /// tool body may run.
    /// </summary>
    internal class ActivationCli
    {
        private const long ACTIVATION_PRODUCT_FACTOR = 10000;
        private const long ACTIVATION_PRODUCT_VERSION = 2014;

        private static readonly Lazy<ActivationCli> s_instance = new Lazy<ActivationCli>(() => new ActivationCli());

        public static ActivationCli Instance => s_instance.Value;

        /// <summary>
        /// True when the product is activated or still in its evaluation period.
        /// </summary>
        public bool Initialize()
        {
            long code = (long)ProductInfo.Instance.ProductId * ACTIVATION_PRODUCT_FACTOR + ACTIVATION_PRODUCT_VERSION;
            if (!Enum.IsDefined(typeof(ProductActivation.SelsaRenProducts), code))
            {
                Misc.Console.WriteLine(CliStrings.InvalidActivationKey);
                return false;
            }

            var manager = new ProductActivation.ActivationManager((ProductActivation.SelsaRenProducts)code);
            if (!manager.IsRunnable)
            {
                Misc.Console.WriteLine(CliStrings.TrialHasExpired);
                return false;
            }
            return true;
        }
    }
}
