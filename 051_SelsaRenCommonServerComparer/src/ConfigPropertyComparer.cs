/*
 * Checks nine settings of one configuration property between master and target. It writes into a
 * result that the caller passes in and owns, rather than building one, so the object type and the
 * outcome come from the caller.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.ServerComparer
{
    public class ConfigPropertyComparer : SubObjectComparer<SelsaRen.Common.ServerLoader.ConfigProperty>
    {
        /// <summary>
        /// There is no null test and no base comparison here, so the caller decides when this runs.
        /// Only the two text fields are given the comparison options.
        /// </summary>
        public override void CompareSubObjects(SelsaRen.Common.ServerLoader.ConfigProperty master, SelsaRen.Common.ServerLoader.ConfigProperty target, ComparisonOptions options, ComparedObject res)
        {
            CompareProps<int>("ConfigValue", master, target, res);
            CompareString(master, target, "Description", res, options);
            CompareString(master, target, "DisplayName", res, options);
            CompareProps<bool>("IsAdvanced", master, target, res);
            CompareProps<bool>("IsDynamic", master, target, res);
            CompareProps<int>("Maximum", master, target, res);
            CompareProps<int>("Minimum", master, target, res);
            CompareProps<int>("Number", master, target, res);
            CompareProps<int>("RunValue", master, target, res);
        }
    }
}
