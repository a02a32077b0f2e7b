/*
 * Holds one monitor user's account data and display preferences: username and role, new and old
 * password fields, the parent user and its role, theme, which alert levels and server states are
 * shown, severity sorting, idle timeout and a list of permission Guids. IsPasswordChange and
 * IsAdminOwnDataEdit are plain flags set by the caller; nothing here reacts to them.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers
{
    public class MonitorUserViewModel
    {
        public Guid Id { get; set; }
        public string Username { set; get; }
        public Role Role { set; get; }
        public string Password { get; set; }
        public string OldPassword { get; set; }
        public string ParentUser { get; set; }
        public Role ParentRole { get; set; }
        public Theme ThemeId { get; set; }
        public bool MediumAlertsShown { get; set; }
        public bool LowAlertsShown { get; set; }
        public bool NoAlertsShown { get; set; }
        public bool OfflineServersShown { get; set; }
        public bool DisabledServersShown { get; set; }
        public bool SortedBySeverity { get; set; }
        public bool IsPasswordChange { get; set; }
        public bool IsAdminOwnDataEdit { get; set; }
        public int IdleTimeout { get; set; }
        public List<Guid> UserPermissions { get; set; }
    }
}
