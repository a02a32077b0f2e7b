/*
 * Compares the OLE DB provider settings of two servers. It returns null when both are absent;
 * otherwise it returns an OLEDBPROVIDERSETTINGS entry. On an Equal result, the eight provider
 * flags from AllowInProcess to SqlServerLike go through CompareProps, and Description and Name go
 * through CompareString with the options.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class OleDbProviderSettingsComparer : BaseComparer<OleDbProviderSettings>
    {
        public override ComparedObject CompareObjects(OleDbProviderSettings master, OleDbProviderSettings target, ComparisonOptions options)
        {
            // A provider missing from both servers produces null instead of an entry.
            if (master == null &&
                target == null)
                return null;

            // The result of base.CompareObjects is used at once without a null check, so the code
            // relies on it always returning an entry.
            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.OLEDBPROVIDERSETTINGS;

            // Each flag is checked separately, and only when both sides are present.
            if (obj.Result == ComparisonResult.Equal)
            {
                CompareProps(nameof(OleDbProviderSettings.AllowInProcess), obj);
                CompareString(nameof(OleDbProviderSettings.Description), obj, options);
                CompareProps(nameof(OleDbProviderSettings.DisallowAdHocAccess), obj);
                CompareProps(nameof(OleDbProviderSettings.DynamicParameters), obj);
                CompareProps(nameof(OleDbProviderSettings.IndexAsAccessPath), obj);
                CompareProps(nameof(OleDbProviderSettings.LevelZeroOnly), obj);
                CompareProps(nameof(OleDbProviderSettings.NestedQueries), obj);
                CompareProps(nameof(OleDbProviderSettings.NonTransactedUpdates), obj);
                CompareProps(nameof(OleDbProviderSettings.SqlServerLike), obj);
                CompareString(nameof(OleDbProviderSettings.Name), obj, options);

            }
            return obj;
        }
    }
}
