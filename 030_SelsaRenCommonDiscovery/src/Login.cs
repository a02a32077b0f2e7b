using System;
using System.Text;
using SelsaRen.Common.Discovery.Enums;
using System.Reflection;

namespace SelsaRen.Common.Discovery
{
    /// <summary>
    /// Provides connection information to an instance
    /// </summary>
    [Serializable]
    public class Login
    {
        /// <summary>
        /// Property list is fetched by reflection on the first ToString call and reused after that,
        /// so later calls skip the reflection lookup.
        /// </summary>
        private PropertyInfo[] _PropertyInfos;

        /// <summary>
        /// Gets/Sets the authentication type for accessing the instance
        /// </summary>
        public AuthenticationType Authentication { get; set; }

        /// <summary>
        /// Gets/Sets the instance
        /// </summary>
        public string Instance { get; set; }

        /// <summary>
        /// Gets/Sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets/Sets the service type
        /// </summary>
        public LoginArea Service { get; set; }

        /// <summary>
        /// Gets/Sets the username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            if (_PropertyInfos == null)
            {
                _PropertyInfos = this.GetType().GetProperties();
            }

            var sb = new StringBuilder();

            foreach (var info in _PropertyInfos)
            {
                // Null properties print as "(null)". A set Password is masked rather than
                // written out.
                var value = info.GetValue(this, null) ?? "(null)";
                if (info.Name == nameof(Password) && Password != null)
                {
                    value = "****";
                }
                // Each pair ends with a comma, so the result always has a trailing comma, for
                // example "Instance:srv1,Password:(null),".
                sb.Append($"{info.Name}:{value},");

            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets/Sets the option to check the credentials
        /// </summary>
        public bool CheckConnection { get; set; } = true;
    }
}
