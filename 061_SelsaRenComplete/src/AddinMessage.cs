/*
 * Lazily creates one shared SelsaRen.Common.UI.AddinMessage, named after this assembly's product
 * attribute, and hands it out under a lock.
 */
using SelsaRen.Common.UI;

namespace SelsaRen.Complete
{
    public class AddinMessage
    {
        private static readonly object s_lockObj = new object();
        private static SelsaRen.Common.UI.AddinMessage s_message;

        public static SelsaRen.Common.UI.AddinMessage Instance
        {
            get
            {
                
                // The lock makes the null check and the creation one step, so concurrent first
                // callers all get the same instance rather than each building their own.
                lock (s_lockObj)
                {
                    if (null == s_message)
                        s_message = new SelsaRen.Common.UI.AddinMessage(ProductName());
                    return s_message;
                }
            }
        }

        // the product name as the older AddinInfo (out of the build) reads it: this assembly's product attribute
        private static string ProductName()
        {
            object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
            // Without an AssemblyProductAttribute, the message is built with an empty name instead
            // of failing.
            return attributes.Length == 0 ? "" : ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
        }
    }
}
