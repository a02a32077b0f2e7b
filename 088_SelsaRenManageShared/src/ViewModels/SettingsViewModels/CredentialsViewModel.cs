/*
 * Named connection credentials. The empty constructor leaves all four strings null; the other
 * assigns display name, DNS, username and password in that order, as given.
 */
namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    public class CredentialsViewModel
    {
        public CredentialsViewModel()
        {
            
        }

        public CredentialsViewModel(string displayName, string dns, string username, string password)
        {
            DisplayName = displayName;
            DNS = dns;
            Username = username;
            Password = password;
        }

        public string DisplayName { get; set; }

        public string DNS { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
