/*
 * Compares a configuration value on two servers. It returns null when neither side has one;
 * otherwise it returns a CONFIGURATIONVALUE entry, and on an Equal result it checks Description,
 * Value and Name through CompareString with the options.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ConfigurationValueComparer : BaseComparer<ConfigurationValue>
    {
        public override ComparedObject CompareObjects(ConfigurationValue master, ConfigurationValue target, ComparisonOptions options)
        {
            // Both being null gives null rather than an entry, so a value missing from both
            // servers yields nothing.
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.CONFIGURATIONVALUE;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareString(nameof(ConfigurationValue.Description), obj, options);
                CompareString(nameof(ConfigurationValue.Value), obj, options);
                CompareString(nameof(ConfigurationValue.Name), obj, options);
            }

            return obj;
        }
    }
}
