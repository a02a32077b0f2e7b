/*
 * Builds metadata for an SPManagedAccount. The constructor fills the password-change schedule and
 * the next change time; internal code fills the other properties.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using Microsoft.SharePoint.Administration;
using System;
using System.Reflection;
using System.Security.Principal;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class ManagedAccountMetadata : PersistedBaseItem
    {
        internal ManagedAccountMetadata(Object spObject) : base(spObject)
        {
            if (spObject != null)
            {
                // A direct cast, so any non-null object other than an SPManagedAccount throws
                // InvalidCastException; a null spObject skips the whole block.
                var account = (SPManagedAccount)spObject;
                // Runs outside the try, so a failure in the schedule helper propagates out of the
                // constructor.
                ChangeSchedule = Code.Helper.ScheduleHelper.InitializeSchedule(account.ChangeSchedule);
                try
                {
                    // Reads a non-public instance property of the account through reflection. If
                    // the property is missing, GetProperty returns null and the call throws; a
                    // null value fails the unboxing cast. In either case the catch sets
                    // DateTime.MinValue.
                    this.NextChangeTime = (DateTime)account.GetType()
                          .GetProperty("NextChangeTime", BindingFlags.NonPublic | BindingFlags.Instance)
                          .GetValue(account, null);
                }
                catch
                {
                    this.NextChangeTime = DateTime.MinValue;
                }

            }

        }

        #region Properties
        public bool AutomaticChange { get; internal set; }


        public bool CanChangePassword { get; internal set; }


        [Ignore]
        public Schedule ChangeSchedule { get; internal set; }


        public int DaysBeforeChangeToEmail { get; internal set; }


        public int DaysBeforeExpiryToChange { get; internal set; }


        public bool EnableEmailBeforePasswordChange { get; internal set; }


        public int MinPasswordLen { get; internal set; }


        public DateTime NextChangeTime { get; internal set; }


        public DateTime PasswordExpiration { get; internal set; }


        public DateTime PasswordLastChanged { get; internal set; }


        public SecurityIdentifier Sid { get; internal set; }


        public User UserInfo { get; internal set; }


        public string Username { get; internal set; }
        #endregion


    }
}
