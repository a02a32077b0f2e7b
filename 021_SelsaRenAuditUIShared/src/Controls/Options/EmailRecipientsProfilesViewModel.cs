using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Email;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    /// <summary>
    /// View model for email recipients profiles
    /// </summary>
    public class EmailRecipientsProfilesViewModel
    {
        #region Fields

        //Field represents count of invalid fields on the page
        private int m_invalidFieldsCount;

        //Field represents the state flag of email recipients profiles
        private bool m_isEmailRecipientListUpdated;

        //Field represents system settings containing email recipients profile
        private SystemSettings m_systemSettings;

        #endregion

        #region Properties

        /// <summary>
        /// List of email recipient profiles
        /// </summary>
        public List<EmailRecipient> EmailRecipientList { get; set; } = new List<EmailRecipient>();

        #endregion

        #region CTORs    

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailRecipientsProfilesViewModel()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Profiles have been updated
        /// </summary>
        public event Action ProfilesUpdated;

        /// <summary>
        /// Profiles have been loaded
        /// </summary>
        public event Action ProfilesLoaded;

        #endregion

        #region Methods

        /// <summary>
        /// Adds or updates email recipient profile in database
        /// </summary>
        public void AddOrUpdateEmailRecipientProfile()
        {
            // Fetches the current settings first; IsEmailRecipientListUpdated compares against
            // them. If the service does not reply, nothing is saved and no event fires.
            if (!GetSystemSettings())
            {
                return;
            }

            if(IsEmailRecipientListUpdated)
            {
                // Alerts that reference these profiles by Id get the edited copies before the
                // profile list itself is saved.
                UpdateEmailRecipientsProfiles(EmailRecipientList, false);
                // Replaces the service's whole profile list with the local list.
                SaveEmailRecipientProfiles();

                ProfilesUpdated?.Invoke();
            }
        }

        /// <summary>
        /// Creates new default profile
        /// </summary>
        public EmailRecipient CreateNewDefaultProfile()
        {
            EmailRecipient newDefaultProfile = new EmailRecipient
            {
                Name = NewDefaultProfileName()
            };

            EmailRecipientList.Add(newDefaultProfile);
            ProfilesRefreshed();

            return newDefaultProfile;
        }

        /// <summary>
        /// Gets previously selected profile
        /// </summary>
        /// <param name="profileName">Profile name</param>
        public EmailRecipient GetPrevSelectedProfile(string profileName)
        {
            return EmailRecipientList.Find(p => p.Name == profileName);
        }

        /// <summary>
        /// Joins multiple email addresses separated with a semicolon
        /// </summary>
        /// <param name="emailAddresses">String containing email addresses</param>
        /// <returns>String containing joined email addresses</returns>
        public string JoinMultipleEmailAddresses(string emailAddresses)
        {
            IEnumerable<string> joinedMultipleEmails = ValidateEmailAddresses(emailAddresses);
            return String.Join("; ", joinedMultipleEmails);
        }

        /// <summary>
        /// Refreshes email recipient profiles
        /// </summary>
        public void LoadRecipientProfiles()
        {
            RefreshEmailRecipientProfiles();
        }

        /// <summary>
        /// Removes email recipients profiles
        /// </summary>
        /// <param name="emailProfilesToRemove">List of removed email recipients</param>
        public void RemoveEmailRecipientsProfiles(List<EmailRecipient> emailProfilesToRemove)
        {
            if (!GetSystemSettings())
            {
                return;
            }

            foreach (EmailRecipient profile in emailProfilesToRemove)
            {
                // Matched by Id, so a removed profile need not be the same instance as the one in
                // the list.
                EmailRecipientList.RemoveAll(p => p.Id == profile.Id);
            }

            // With true, the profiles are only removed from the alerts. An alert left with no
            // recipients stops reporting to SMTP recipients.
            UpdateEmailRecipientsProfiles(emailProfilesToRemove, true);

            SaveEmailRecipientProfiles();
            // Reloads from the service, so the list shows what was actually stored. On failure it
            // stays empty.
            RefreshEmailRecipientProfiles();

            ProfilesRefreshed();
        }

        /// <summary>
        /// Saves email recipient profiles
        /// </summary>
        public void SaveEmailRecipientProfiles()
        {
            if (!GetSystemSettings())
            {
                return;
            }

            // Clear then AddRange: the local list becomes the complete set, and any profile
            // missing from it is dropped on the service side.
            m_systemSettings.EmailRecipientList.Clear();
            m_systemSettings.EmailRecipientList.AddRange(EmailRecipientList);

            CommSystemSettingsChangedMessage message = new CommSystemSettingsChangedMessage(m_systemSettings);
            ReplyMessage<CommSystemSettingsChangedMessage> reply = Classes.Communication.Instance.SendMessage(message, 30000);

            // A successful save makes IsEmailRecipientListUpdated return true without comparing. A
            // failed save clears the flag.
            m_isEmailRecipientListUpdated = reply.Success;
        }

        /// <summary>
        /// Updates the email recipients profiles
        /// </summary>
        /// <param name="emailRecipients">List of email recipients</param>
        /// <param name="removeEmailRecipient">If true, email recipient profile should be removed from database</param>
        public void UpdateEmailRecipientsProfiles(List<EmailRecipient> emailRecipients, bool removeEmailRecipient)
        {
            //gets the list of configurations
            List<ConfigurationInfo> registeredConfigurations = Classes.Communication.Instance.GetConfigurations();
            // With no configurations, no alert is touched.
            if(registeredConfigurations == null)
            {
                return;
            }

            //creates unique list of alerts
            List<AlertsMonitor> uniqueListOfAlerts = new List<AlertsMonitor>();

            foreach (ConfigurationInfo registeredConfiguration in registeredConfigurations)
            {
                foreach (var registeredAlert in registeredConfiguration.Config.AlertingConfiguration.Alerts)
                {
                    // One alert Id can appear in several configurations. It is kept once, and the
                    // first occurrence collects the servers of all of them.
                    if (uniqueListOfAlerts.All(p => p.Id != registeredAlert.Id))
                    {
                        uniqueListOfAlerts.Add(registeredAlert);
                    }
                    else
                    {
                        uniqueListOfAlerts.Find(p => p.Id == registeredAlert.Id).Servers.UnionWith(registeredAlert.Servers);
                    }
                }
            }

            //creates list of alerts which use selected email recipient
            List<AlertsMonitor> alertsUsingSelectedEmailRecipient = uniqueListOfAlerts.FindAll(p => p.ReportOptions.EmailRecipientList != null && p.ReportOptions.EmailRecipientList
                                                         .Any(a => emailRecipients.Any(e => e.Id == a.Id)));
            // No alert uses any of the given profiles, so no configuration is sent.
            if (alertsUsingSelectedEmailRecipient.Count == 0)
            {
                return;
            }

            foreach (AlertsMonitor alert in alertsUsingSelectedEmailRecipient.ToList())
            {
                // Iterates a copy, because the merged alert can be the same object as
                // updatedAlert, whose list is changed below.
                foreach (EmailRecipient alertUsingEmailRecipient in alert.ReportOptions.EmailRecipientList.ToList())
                {
                    if (emailRecipients.Any(p => p.Id == alertUsingEmailRecipient.Id))
                    {
                        foreach (var server in alert.Servers)
                        {
                            // Each server's own configuration holds its own alert, found by
                            // SessionInfo and then by alert Id.
                            var configuration = registeredConfigurations.FirstOrDefault(p => p.SessionInfo == server);
                            var updatedAlert = configuration.Config.AlertingConfiguration.Alerts.FirstOrDefault(a => a.Id == alert.Id);
                            var emailRecipientToUpdate = emailRecipients.Find(p => p.Id == alertUsingEmailRecipient.Id);

                            // Remove-then-add by Id swaps in the current name and addresses. On
                            // removal only the remove applies.
                            updatedAlert.ReportOptions.EmailRecipientList.RemoveAll(p => p.Id == emailRecipientToUpdate.Id);

                            if (!removeEmailRecipient)
                            {
                                updatedAlert.ReportOptions.EmailRecipientList.Add(emailRecipientToUpdate);
                            }

                            // An empty recipient list clears ByEmail, so the alert
                            // stops mailing instead of keeping an empty send list.
                            if (updatedAlert.ReportOptions.EmailRecipientList.Count == 0)
                            {
                                updatedAlert.ReportOptions.NotificationOptions &= ~InformMe.ByEmail;
                            }
                            else
                            {
                                updatedAlert.ReportOptions.CreateEmailRecipientListForSending(updatedAlert.ReportOptions.EmailRecipientList);
                            }

                            // Sent once per matching server and recipient, so one configuration
                            // may be sent several times.
                            Classes.Communication.Instance.UpdateConfiguration(configuration);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates selected email recipient profile
        /// </summary>
        /// <param name="selectedEmailRecipient">Selected email recipient</param>
        public void UpdateSelectedEmailRecipientProfile(EmailRecipient selectedEmailRecipient)
        {
            // Matched with ==, then re-added, so the re-sort can place a renamed profile by its
            // new name.
            EmailRecipientList.RemoveAll(p => p == selectedEmailRecipient);
            EmailRecipientList.Add(selectedEmailRecipient);

            ProfilesRefreshed();
        }

        /// <summary>
        /// Validates email address
        /// </summary>
        /// <param name="textField">String containing email address</param>
        /// <returns>String containing error message if address is invalid</returns>
        public string ValidateEmail(string textField)
        {
            // An empty string means the address is valid.
            return !IsValidEmail(textField) ? GuiStrings.ValidationError : String.Empty;
        }

        /// <summary>
        /// Validates email recipient profile before updating
        /// </summary>
        /// <param name="emailRecipient">Email recipient profile</param>
        /// <param name="checkProfileName">Indicates whether name should be checked or not</param>
        /// <returns>True if validation is successful, otherwise false</returns>
        public bool ValidateEmailRecipientList(EmailRecipient emailRecipient, bool checkProfileName)
        {
            // Reset on every call, so InvalidFieldsCount reflects only the latest check.
            m_invalidFieldsCount = 0;

            // Also fails for a blank name, which gets the same message as a duplicate.
            if(checkProfileName && !String.IsNullOrEmpty(ValidateProfileNameExists(emailRecipient.Name)))
            {
                m_invalidFieldsCount++;
            }

            // To is required, and an empty or malformed value counts once.
            if (!String.IsNullOrEmpty(ValidateEmptyField(emailRecipient.SendTo)) || !IsValidEmail(emailRecipient.SendTo))
            {
                m_invalidFieldsCount++;
            }

            // Cc is optional. It is checked only when it holds text, because ValidateEmptyField
            // returns empty for non-blank input. Bcc below works the same way.
            if (String.IsNullOrEmpty(ValidateEmptyField(emailRecipient.SendCc)) && !IsValidEmail(emailRecipient.SendCc))
            {
                m_invalidFieldsCount++;
            }

            if (String.IsNullOrEmpty(ValidateEmptyField(emailRecipient.SendBcc)) && !IsValidEmail(emailRecipient.SendBcc))
            {
                m_invalidFieldsCount++;
            }

            return InvalidFieldsCount.Equals(0);
        }

        /// <summary>
        /// Returns the number of invalid input fields
        /// </summary>
        public int InvalidFieldsCount => m_invalidFieldsCount;

        /// <summary>
        /// Checks if list of email recipient profiles in database is updated
        /// </summary>
        private bool IsEmailRecipientListUpdated
        {
            get
            {
                if (m_isEmailRecipientListUpdated)
                {
                    return true;
                }

                // Only local profiles are walked. A profile that exists only in the service does
                // not count as a change. Strings are compared case-sensitively.
                foreach (EmailRecipient profile in EmailRecipientList)
                {
                    EmailRecipient profileInDatabase = m_systemSettings.EmailRecipientList.Find(p => p.Id == profile.Id);

                    if (profileInDatabase == null)
                    {
                        return true;
                    }

                    if (!profileInDatabase.Id.Equals(profile.Id) || !profileInDatabase.Name.Equals(profile.Name) || !profileInDatabase.SendTo.Equals(profile.SendTo) || !profileInDatabase.SendCc.Equals(profile.SendCc) || !profileInDatabase.SendBcc.Equals(profile.SendBcc))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Validates whether the field is empty or not
        /// </summary>
        /// <param name="textField">Field</param>
        /// <returns>Error message</returns>
        public string ValidateEmptyField(string textField)
        {
            return !String.IsNullOrWhiteSpace(textField) ? string.Empty : GuiStrings.PleaseEnter;
        }

        /// <summary>
        /// Validates whether a profile name already exists
        /// </summary>
        /// <param name="textField">Field</param>
        /// <returns>Error message</returns>
        public string ValidateProfileNameExists(string textField)
        {
            // Duplicate check ignores case, so "Profile 1" clashes with "profile 1".
            return !String.IsNullOrWhiteSpace(textField) ? !EmailRecipientList.Any(p => p.Name.ToLower() == textField.ToLower()) ? String.Empty : GuiStrings.DataExistsValidation : GuiStrings.DataExistsValidation;
        }

        /// <summary>
        /// Gets system settings from Comm
        /// </summary>
        private bool GetSystemSettings()
        {
            ReplyMessage<CommRequestConfigurationMessage> getMessage = Classes.Communication.Instance.SendMessage(new CommRequestConfigurationMessage(), 30000);
            // On failure, m_systemSettings keeps its previous value.
            if (!getMessage.Success)
            {
                return false;
            }

            m_systemSettings = getMessage.Message.SystemSettings;

            return true;
        }

        /// <summary>
        /// Validates multiple addresses separated with a semicolon
        /// </summary>
        /// <param name="email">String containing one or multiple email addresses, separated with a semicolon</param>
        /// <returns>True if email address is valid</returns>
        private bool IsValidEmail(string email)
        {
            try
            {
                // A null input throws and ends in the catch as invalid.
                if (email.Contains(';'))
                {
                    IEnumerable<string> validEmails = ValidateEmailAddresses(email);

                    foreach (string item in validEmails)
                    {
                        if (!ValidateEmailAddress(item))
                        {
                            return false;
                        }
                    }
                    // A value made only of separators, such as ";", yields no addresses and
                    // passes.
                    return true;
                }

                return ValidateEmailAddress(email);
            }
            catch
            {
                return false;
            }
        }

        //Pads numbers in the text with leading zeros so mixed values sort naturally
        private string MixedValueComparer(string value)
        {
            // "Profile 2" becomes "Profile 0000000002" and "Profile 10" becomes "Profile
            // 0000000010", so 2 sorts before 10. Runs longer than 10 digits are left as they are.
            return Regex.Replace(value, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        //Creates new default name for profile
        private string NewDefaultProfileName()
        {
            List<EmailRecipient> profilesFilteredByName = EmailRecipientList.FindAll(p => p.Name.StartsWith("Profile"));

            //Checks if the profiles are being with this name
            if (profilesFilteredByName.Count == 0 || !profilesFilteredByName.Exists(p => p.Name == "Profile"))
            {
                // The plain name "Profile" is used while no profile has exactly that name.
                return "Profile";
            }

            //Counts profiles
            List<int> profilesNameCount = new List<int>();
            foreach(EmailRecipient profile in profilesFilteredByName)
            {
                // All digits in the name are concatenated, so "Profile 1a2" gives 12. A run that
                // overflows int counts as int.MaxValue.
                string result = string.Join("", profile.Name.ToCharArray().Where(char.IsDigit));

                if (!String.IsNullOrEmpty(result))
                {
                    if (!int.TryParse(result, out int profileCount))
                    {
                        profileCount = int.MaxValue;
                    }

                    profilesNameCount.Add(profileCount);
                }
            }

            //Finds biggest number in profile count and increments
            int biggestCount = profilesNameCount.OrderByDescending(p => p).FirstOrDefault();
            // With no numbered profiles, 0 becomes 1, so the first numbered name is "Profile 1".
            biggestCount = !biggestCount.Equals(0) ? biggestCount : ++biggestCount;

            //Finds lowest missing number in profile count
            int lowestMissingNumber = Enumerable.Range(1, biggestCount).Except(profilesNameCount).FirstOrDefault();
            // The range starts at 1, so 0 means no gap. Example: "Profile", "Profile 1", "Profile
            // 3" give 2, while "Profile", "Profile 1", "Profile 2" give 3.
            if(lowestMissingNumber.Equals(0))
            {
                lowestMissingNumber = ++biggestCount;
            }

            string newProfileName = $"Profile {lowestMissingNumber}";

            return newProfileName;
        }

        /// <summary>
        /// Fires when list of profiles has been refreshed
        /// </summary>
        /// After list of profiles has been refreshed, profiles are sorted alphabetically to display sorted data
        private void ProfilesRefreshed()
        {
            List<EmailRecipient> sortAndShowProfilesInOrder = EmailRecipientList.OrderBy(x => MixedValueComparer(x.Name)).ToList();
            // The list is refilled in place, so holders of this List instance see the new order.
            EmailRecipientList.Clear();
            EmailRecipientList.AddRange(sortAndShowProfilesInOrder);
        }

        /// <summary>
        /// Refreshes the email recipients profiles
        /// </summary>
        private void RefreshEmailRecipientProfiles()
        {
            // Cleared before the fetch, so on failure the list is empty and ProfilesLoaded is not
            // raised.
            EmailRecipientList.Clear();

            if (!GetSystemSettings())
            {
                return;
            }
            
            EmailRecipientList.AddRange(m_systemSettings.EmailRecipientList);
            ProfilesLoaded?.Invoke();
        }

        /// <summary>
        /// Validates email address
        /// </summary>
        /// <param name="email">String containing email address</param>
        /// <returns>True if email address is valid, otherwise false</returns>
        private bool ValidateEmailAddress(string email)
        {
            try
            {
                // Any exception from MailAddress, including for empty input, means invalid.
                new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates multiple email addresses separated with semicolon
        /// </summary>
        /// <param name="emailAddresses">String containing multiple or one email address</param>
        /// <returns>List with all email addresses</returns>
        private IEnumerable<string> ValidateEmailAddresses(string emailAddresses)
        {
            return emailAddresses.Replace(" ", string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
        }

        #endregion
    }
}
