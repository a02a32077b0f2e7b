// The framework version that 199's upgrade compares installed frameworks with (1.3 had the excluded-objects table; 1.4 is the version it installs).
namespace SelsaRen.Common.SC.Properties
{
    public partial class Resource
    {
        public const decimal INSTALLED_FRAMEWORK_VERSION_1_3 = 1.3m;
    }
}
