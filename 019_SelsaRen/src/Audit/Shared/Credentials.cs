/*
 * Splits an account name into a (username, domain) tuple.
 */
using System;

namespace SelsaRen.Audit.Shared
{
    public static class Credentials
    {
        public static Tuple<string, string> SplitUsername(string usernameWithDomain)
        {
            var username = usernameWithDomain;
            string domain = null;
            var parts = usernameWithDomain.Split(new[] {'\\'}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1)
            {
                domain = parts[0];
                username = parts[1];
            }
            else
            {
                parts = usernameWithDomain.Split(new[] {'@'}, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 1)
                {
                    username = parts[0];
                    domain = parts[1];
                }
            }
            return new Tuple<string, string>(username, domain);
        }
    }
}
