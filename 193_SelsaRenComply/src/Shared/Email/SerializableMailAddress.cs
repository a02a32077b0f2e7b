/*
 * Keeps the parts of a MailAddress in plain string fields so they can be serialized; rebuilding
 * uses only the stored address and display name.
 */
using System;
using System.Net.Mail;

namespace SelsaRen.Comply.Shared.Email
{
    [Serializable]
    class SerializableMailAddress
    {
        string User;
        string Host;
        string Address;
        string DisplayName;

        public SerializableMailAddress(MailAddress address)
        {
            User = address.User;
            Host = address.Host;
            Address = address.Address;
            DisplayName = address.DisplayName;
        }

        public MailAddress GetMailAddress()
        {
            return new MailAddress(Address, DisplayName);
        }
    }
}
