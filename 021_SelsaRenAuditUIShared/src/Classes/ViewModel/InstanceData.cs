/*
 * Carries the result of querying one instance: whether it connected, plus its database,
 * application and login names. The parameterless constructor leaves the flag false and every list
 * null. The other constructor sets all four, and its lists default to null, which is how
 * GetInstanceData reports a failed or disconnected instance.
 */
using System.Collections.Generic;

namespace SelsaRen.Audit.UI.Shared.Classes.ViewModel
{
    /// <summary>
    /// Placeholder class to return all instance's data
    /// </summary>
    public class InstanceData
    {
        #region Constructors

        public InstanceData()
        {

        }

        public InstanceData(bool instanceConnected, List<string> databases = null,
            List<string> applications = null, List<string> logins = null)
        {
            InstanceConnected = instanceConnected;
            Databases = databases;
            Applications = applications;
            Logins = logins;
        }

        #endregion Constructors

        #region Properties

        public List<string> Applications { get; set; }
        public List<string> Databases { get; set; }
        public bool InstanceConnected { get; set; }
        public List<string> Logins { get; set; }

        #endregion Properties
    }
}
