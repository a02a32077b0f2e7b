using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers;
using System;

namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods that retrieve, add, edit and delete the model for Users.
    /// </summary>
    public interface IMonitorUserManager
    {
        /// <summary>
        /// Gets all users from UserDetails table.
        /// </summary>
        /// <param name="currentUserRole">The current user role.</param>
        /// <param name="currentUserUsername">The current user username.</param>
        /// <returns>Returns collection of users with their specific characteristics.</returns>
        MonitorUsersViewModel GetUsers(string currentUserRole, string currentUserUsername);

        /// <summary>
        /// Log in.
        /// </summary>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        ///<returns>Returns model of user with all his details.</returns>
        MonitorUserViewModel LogIn(string login, string password);

        /// <summary>
        /// Gets the user by unique identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="isEdit">Indicate is manager in edit mode.</param>
        /// <returns>Returns user with specific id.</returns>
        MonitorUserViewModel GetUserById(Guid id, bool isEdit);

        /// <summary>
        /// Add user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult AddUser(MonitorUserViewModel user);

        /// <summary>
        /// Edit user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult EditUser(MonitorUserViewModel user);

        /// <summary>
        /// Delete user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult DeleteUser(MonitorUserViewModel user);

        /// <summary>
        /// Get idle timeout of the web client.
        /// </summary>
        /// <returns>Returns default idle timeout.</returns>
        int GetIdleTimeout();
    }
}
