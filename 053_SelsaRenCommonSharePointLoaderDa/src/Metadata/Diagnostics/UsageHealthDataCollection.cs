/*
 * Takes a snapshot of an SPUsageManager's usage logging settings at construction time: the logging
 * flag, the log directory, the size cap and the visible usage definitions.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class UsageHealthDataCollection
    {
        #region Constructor
        public UsageHealthDataCollection(SPUsageManager mgr)
        {
            // mgr must not be null; the first member access would throw NullReferenceException.
            EnableLogging = mgr.LoggingEnabled;
            LogFileLocation = mgr.UsageLogDir;
            UsageLogMaxSpaceGB = mgr.UsageLogMaxSpaceGB;
            RegisteredUsageDefinitions = new List<KeyValuePair<string, bool>>();
            foreach (SPUsageDefinition usageDefinition in mgr.RegisteredUsageDefinitions)
            {
                // Hidden definitions are skipped, so the list holds one description/enabled pair
                // per visible definition, in the manager's order; if two descriptions are equal,
                // both stay.
                if (!usageDefinition.Hidden)
                {
                    RegisteredUsageDefinitions.Add(new KeyValuePair<string, bool>(usageDefinition.Description, usageDefinition.Enabled));
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The constructor does not set it, so it reads false unless internal code assigns it.
        /// </summary>
        public bool EnableHealthDataCollection { get; internal set; }


        public bool EnableLogging { get; internal set; }


        public string LogFileLocation { get; internal set; }


        public List<KeyValuePair<string, bool>> RegisteredUsageDefinitions { get; internal set; }


        public uint UsageLogMaxSpaceGB { get; internal set; }
        #endregion


    }
}
