/*
 * Connects the web user screens to the user calls on `Invoke`: listing, fetching, adding, editing
 * and deleting users, logging in, and reading the idle timeout. Reads go through
 * `Invoke.GetAllUsers`, `Invoke.GetUserById` and `Invoke.Login`. Every add, edit and delete goes
 * through one `Invoke.UpdateUsers` call, whose first list holds users to save and whose second
 * holds ids to remove. `EditUser` calls `GetUserById` with `isEdit` true to read the stored
 * password back. Failures are logged and returned as an empty model, null or an error result; only
 * a `SqlException` in `LogIn` is rethrown.
 */
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using static SelsaRen.Monitor.Communication.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Holds no fields, so each call works only from its arguments and what `Invoke` returns.
    /// </summary>
    public class MonitorUserManager : IMonitorUserManager
    {

        #region Methods

        /// <summary>
        /// Used to get all users
        /// </summary>
        /// <returns>List of users</returns>
        public MonitorUsersViewModel GetUsers(string currentUserRole, string currentUserUsername)
        {
            // Created before the try so that the catch returns this same instance; callers get an
            // empty or partly filled list, never null.
            var viewModel = new MonitorUsersViewModel();
            try
            {
                // Sorts by the numeric `UserRole` value first, then alphabetically by username
                // within each role.
                var monitorUsers = Invoke.GetAllUsers(currentUserRole, currentUserUsername).OrderBy(i => i.Role).ThenBy(i => i.Username);
                foreach (var monitorUser in monitorUsers)
                {
                    // The cast from `UserRole` to `Role` goes by underlying value, so the two
                    // enums must keep matching numbers.
                    viewModel.UserViews.Add(new MonitorUserViewModel
                    {
                        Id = monitorUser.Id,
                        Username = monitorUser.Username,
                        Role = (Role)monitorUser.Role,
                        UserPermissions = monitorUser.Permissions<List<Guid>>()
                    });
                }

                return viewModel;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                Logger.Error("Error while getting users: {0}", ex.Message);
                return viewModel;
            }
        }

        /// <summary>
        /// Used to get user by id
        /// </summary>
        /// <param name="id">Users id</param>
        /// <returns>User</returns>
        public MonitorUserViewModel GetUserById(Guid id, bool isEdit)
        {
            try
            {
                var monitorUser = Invoke.GetUserById(id);
                // The throw lands in this method's own catch, so a missing id gives the caller
                // null, like any other failure.
                if (monitorUser == null)
                {
                    throw new Exception($"User with id {id} does not exist.");
                }

                // Without stored options, the display flags, theme and idle timeout keep
                // `UserOptions` defaults.
                var userOptions = new UserOptions();

                if (monitorUser.Options != null)
                {
                    userOptions = UserOptionsExporter.Deserialize<UserOptions>(monitorUser.Options);
                }

                // Both `OldPassword` and `Password` get the stored value, still in encrypted form,
                // and only when `isEdit` is true; `EditUser` reads `OldPassword` from here.
                var monitorUserViewModel = new MonitorUserViewModel
                {
                    Id = monitorUser.Id,
                    Username = monitorUser.Username.ToLower(),
                    OldPassword = (isEdit) ? monitorUser.Password : null,
                    Role = (Role)monitorUser.Role,
                    ParentUser = monitorUser.ParentUser,
                    Password = (isEdit) ? monitorUser.Password : null,
                    ThemeId = (SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers.Theme)userOptions.Theme,
                    DisabledServersShown = userOptions.DisabledServersShown,
                    OfflineServersShown = userOptions.OfflineServersShown,
                    MediumAlertsShown = userOptions.MediumAlertsShown,
                    LowAlertsShown = userOptions.LowAlertsShown,
                    NoAlertsShown = userOptions.NoAlertsShown,
                    SortedBySeverity = userOptions.SortedBySeverity,
                    IdleTimeout = userOptions.IdleTimeout,
                    UserPermissions = monitorUser.Permissions<List<Guid>>()
                };

                return monitorUserViewModel;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting user: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Used to add a user
        /// </summary>
        /// <param name="userViewModel">User view model</param>
        /// <returns>Response</returns>
        public HubActionResult AddUser(MonitorUserViewModel userViewModel)
        {
            try
            {
                // An empty or null username or password is rejected before anything is built or
                // saved.
                if (String.IsNullOrEmpty(userViewModel.Username))
                {
                    return HubActionResultHelper.ErrorAction("Username is null");
                }

                if (String.IsNullOrEmpty(userViewModel.Password))
                {
                    return HubActionResultHelper.ErrorAction("Password is null");
                }

                // The username is lowercased to match `LogIn`, which lowercases the login before
                // lookup; the password is stored encrypted.
                var user = new MonitorUser
                {
                    ParentUser = userViewModel.ParentUser,
                    Password = userViewModel.Password.EncryptPassword(),
                    Role = (UserRole)userViewModel.Role,
                    Username = userViewModel.Username.ToLower()
                };

                user.Id = Guid.NewGuid();
                user.UserPermissions = userViewModel.UserPermissions.ToJson();
                // The hash code is taken after `Id` and `UserPermissions` are set, so any of those
                // fields it reads are already filled; the default options are attached afterwards.
                user.HashCode = user.UserHashCode();
                user.Options = user.GetDefaultUserOptions();
                // An empty delete list makes this a pure save of the one new user.
                var result = Invoke.UpdateUsers(new List<MonitorUser>() { user }, new List<Guid>());
                // `Ok` maps to a success result, `Exception` to an error carrying the returned
                // text, and any other code to a generic unknown error.
                if (result.ResultCode == HubActionResultCode.Ok)
                {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                }
                else if (result.ResultCode == HubActionResultCode.Exception)
                {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                }

                return HubActionResultHelper.UnknownErrorAction();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while adding user: {0}", ex.Message);
                // The exception message is passed back to the caller as the error text.
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Used to edit a user
        /// </summary>
        /// <param name="userViewModel">User view model</param>
        /// <returns>Response</returns>
        public HubActionResult EditUser(MonitorUserViewModel userViewModel)
        {
            var password = "";
            try
            {
                var monitorUser = new MonitorUser();
                // The stored record supplies `ParentUser`, `Options` and, when unchanged, the
                // password; if no user has this id, the first access to it throws and the catch
                // returns an error.
                var userToEdit = Invoke.GetUserById(userViewModel.Id);
                // An administrator editing their own record to a non-admin role is refused when
                // exactly one administrator exists. With one admin the change is rejected; with
                // two it goes through.
                if (userViewModel.IsAdminOwnDataEdit && userViewModel.Role != Role.Administrator)
                {
                    var countOfAdminUsers = Invoke.GetAllUsers().Count(i => i.Role == UserRole.Administrator);
                    if (countOfAdminUsers == 1)
                    {
                        return HubActionResultHelper.ErrorAction("Role for this user cannot be edited. At least one user with an administrator role must exist");
                    }
                }

                // There are three outcomes: a new password is encrypted, an empty new password
                // keeps the stored one, and no password change keeps the stored one.
                if (userViewModel.IsPasswordChange)
                {
                    // The entered old password is compared in plain text with the decrypted stored
                    // password that `GetUserById(id, true)` places in `OldPassword`.
                    if (string.IsNullOrEmpty(userViewModel.OldPassword)
                        || userViewModel.OldPassword != GetUserById(userViewModel.Id, true).OldPassword.DecryptPassword())
                    {
                        return HubActionResultHelper.ErrorAction("The old password was entered incorrectly");
                    }

                    if (!string.IsNullOrEmpty(userViewModel.Password))
                    {
                        password = userViewModel.Password.EncryptPassword();
                    }
                    else
                    {
                         // The stored value is already encrypted, so it is copied without
                         // encrypting again.
                         password = GetUserById(userViewModel.Id, true).Password;
                    }
                }
                else
                {
                    password = userToEdit.Password;
                }

                // The record is rebuilt in full. `ParentUser` and `Options` come from the stored
                // user, so this edit cannot change them.
                monitorUser.Id = userViewModel.Id;
                monitorUser.Role = (UserRole)userViewModel.Role;
                monitorUser.Username = userViewModel.Username.ToLower();
                monitorUser.Password = password;
                monitorUser.ParentUser = userToEdit.ParentUser;
                monitorUser.UserPermissions = userViewModel.UserPermissions.ToJson();
                // The hash is recomputed after the other fields are assigned so that it covers the
                // edited values.
                monitorUser.HashCode = monitorUser.UserHashCode();
                monitorUser.Options = userToEdit.Options;
                var result = Invoke.UpdateUsers(new List<MonitorUser>() { monitorUser }, new List<Guid>());

                if (result.ResultCode == HubActionResultCode.Ok)
                {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                }
                else if (result.ResultCode == HubActionResultCode.Exception)
                {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                }

                return HubActionResultHelper.UnknownErrorAction();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating user: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }


        /// <summary>
        /// Used to log in
        /// </summary>
        /// <param name="login">Login</param>
        /// <param name="password">Password</param>
        /// <returns>User</returns>
        public MonitorUserViewModel LogIn(string login, string password)
        {
            try
            {
                // The entered password is encrypted before the lookup, so `Invoke.Login` receives
                // it in the same form `AddUser` and `EditUser` store.
                var encryptPassword = password.EncryptPassword();
                var monitorUser = Invoke.Login(login.ToLower(), encryptPassword);
                var userOptions = new UserOptions();
                // If `Invoke.Login` returns null, this access throws and the catch returns null. A
                // failed login therefore looks like any other non-SQL error.
                if (monitorUser.Options != null)
                {
                    userOptions = UserOptionsExporter.Deserialize<UserOptions>(monitorUser.Options);
                }

                // The password is deliberately left out of the returned model.
                return new MonitorUserViewModel
                {
                    Id = monitorUser.Id,
                    Username = monitorUser.Username.ToLower(),
                    Role = (Role)monitorUser.Role,
                    ParentUser = monitorUser.ParentUser,
                    ThemeId = (SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers.Theme)userOptions.Theme,
                    DisabledServersShown = userOptions.DisabledServersShown,
                    OfflineServersShown = userOptions.OfflineServersShown,
                    MediumAlertsShown = userOptions.MediumAlertsShown,
                    LowAlertsShown = userOptions.LowAlertsShown,
                    NoAlertsShown = userOptions.NoAlertsShown,
                    SortedBySeverity = userOptions.SortedBySeverity,
                    IdleTimeout = userOptions.IdleTimeout
                };
            }
            catch (Exception exc)
            {
                // Database exceptions are rethrown with their stack intact, so callers can tell a
                // database failure from a failed login, which returns null.
                if (exc is System.Data.SqlClient.SqlException)
                {
                    throw;
                }
                Logger.Error("Error while logging in: {0}", exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Used to delete a user
        /// </summary>
        /// <param name="userViewModel">User view model</param>
        /// <returns>Response</returns>
        public HubActionResult DeleteUser(MonitorUserViewModel userViewModel)
        {
            try
            {
                var usersFromSql = Invoke.GetAllUsers();

                // The role is read from the view model, not from the stored record. Deleting the
                // only administrator is refused.
                if (userViewModel.Role == Role.Administrator)
                {
                    var countOfAdminUsers = usersFromSql.Count(i => i.Role == UserRole.Administrator);
                    if (countOfAdminUsers == 1)
                    {
                        return HubActionResultHelper.ErrorAction("User cannot be deleted. At least one user with an administrator role must exist");
                    }
                }

                // A user whose `Username` equals the view model's `ParentUser` is refused as the
                // logged-in user.
                if (userViewModel.Username == userViewModel.ParentUser)
                {
                    return HubActionResultHelper.ErrorAction("This user is currently logged in and cannot be deleted.");
                }
                // A Power user acting as parent may not delete an administrator, even when several
                // administrators exist.
                if(userViewModel.ParentRole==Role.PowerUser && userViewModel.Role == Role.Administrator)
                {
                    return HubActionResultHelper.ErrorAction("The Power user cannot delete the user with admin privileges.");
                }
                // An empty save list with this one id makes the call a pure delete.
                var result = Invoke.UpdateUsers(new List<MonitorUser>(), new List<Guid>() { userViewModel.Id });
                if (result.ResultCode == HubActionResultCode.Ok)
                {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                }
                else if (result.ResultCode == HubActionResultCode.Exception)
                {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                }

                return HubActionResultHelper.UnknownErrorAction();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while deleting user: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Used to get the idle timeout from the service options
        /// </summary>
        /// <returns>Idle timeout in seconds</returns>
        public int GetIdleTimeout()
        {
            // Converts minutes to seconds, for example 15 becomes 900.
            return ServiceOptions.Instance.IdleTimeoutInMinutes * 60;
        }

        #endregion

    }
}
