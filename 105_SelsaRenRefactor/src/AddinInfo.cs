using System.Reflection;
using SelsaRen.Common.Misc;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Product information of the refactor add-in
    /// </summary>
    public class AddinInfo : IProductInfo
    {
        private static AddinInfo s_instance;

        public override string ProductName
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                return attributes.Length == 0 ? "" : ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public override System.Version Version => Assembly.GetExecutingAssembly().GetName().Version;

        public override string AdditionalInformation { get; }

        public static AddinInfo Instance => s_instance ?? (s_instance = new AddinInfo());
    }
}
