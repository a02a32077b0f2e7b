// Used by the console's start: whether the central repository is older than the version the
// console's upgrade steps bring it to (4); throws when there is no repository to read.
using System;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Properties;

namespace SelsaRen.Manage.UI.Upgrade
{
    public static class UpgradableCentralRepository
    {
        public const int CurrentVersion = 4;

        public static bool NeedUpgrade()
        {
            if (XController.Repository == null)
            {
                throw new InvalidOperationException(Resources.CrdUnavailable);
            }

            return XController.ReturnVersion() < CurrentVersion;
        }
    }
}
