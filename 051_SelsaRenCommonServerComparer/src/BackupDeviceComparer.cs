/*
 * Compares a master and a target backup device. A pair where both are null gives no result.
 * Otherwise the base comparison builds the result, which is tagged as a backup device, and four
 * properties are checked into that same result only when the base reports Equal.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class BackupDeviceComparer : BaseComparer<SelsaRen.Common.ServerLoader.BackupDevice>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.BackupDevice master, SelsaRen.Common.ServerLoader.BackupDevice target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.BACKUPDEVICE;            

            // The property checks run only on an Equal base outcome. The two strings go through
            // CompareString with the options, while the enum and the bool use CompareProps, which
            // takes no options.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareProps<SelsaRen.Common.ServerLoader.BackupDeviceType>("BackupDeviceType", res);
                CompareString("Name", res, options);
                CompareString("PhysicalLocation", res, options);
                CompareProps<bool>("SkipTapeLabel", res);
            }

            return res;
        }
    }
}
