/*
 * Translates between the web layer's presentation models and the monitor service's settings
 * objects for SMTP servers, email profiles, SNMP traps, the server/group tree, per-user options
 * and alert options, sending every read and write through MonitorCommunication.Invoke. Write
 * methods share one result pattern: a service Success is passed on, an Error is rebuilt from the
 * service's Result text, any other code becomes a generic unknown error, and exceptions are logged
 * and turned into error results. Some decisions read MonitorCache.Cache instead of calling the
 * service, such as whether a profile or trap is used by an alert action and the stored SMTP
 * password kept on update. Grouping changes are replayed one by one, and temporary ids of newly
 * added groups are rewritten so that later changes in the same batch can refer to them. User
 * options are one serialized UserOptions value per user, so the theme and session savers read all
 * options, change one field and write all of them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Color;
using SelsaRen.Monitor.Web.Model.PresentationModel.Emails;
using SelsaRen.Monitor.Web.Model.PresentationModel.Grouping;
using SelsaRen.Monitor.Web.Model.PresentationModel.Logs;
using SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Options;
using SelsaRen.Monitor.Web.Model.PresentationModel.Smtp;
using SelsaRen.Monitor.Web.Model.PresentationModel.SnpmTrap;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using EmailProfileModel = SelsaRen.Monitor.Web.Model.PresentationModel.Emails.EmailProfileModel;
using EmailProfilesViewModel = SelsaRen.Monitor.Web.Model.PresentationModel.Emails.EmailProfilesViewModel;
using MonitorCommunication = SelsaRen.Monitor.Communication.Communication;

namespace SelsaRen.BusinessLayer.Managers
    {
    /// <summary>
    /// Use for management administration actions. E.g. update SMTP settings, test SMTP settings, get all smtp setting 
    /// </summary>
    public class AdministrationManager : IAdministrationManager
        {
        /// <summary>
        /// Get all smtp settings
        /// </summary>
        /// <returns></returns>
        public SmtpServersViewModel GetAllSmtpSettings()
            {
            // Get all smtp servers
            SmtpServersViewModel model = new SmtpServersViewModel();

            // Entries are added to the model one by one inside the lambda, so if the service call
            // or a later mapping throws, the catch returns whatever was collected up to that point
            // rather than an empty or full list.
            try
                {
                // Mapping smtp settings model
                MonitorCommunication.Invoke.GetAllSmtpSettings().ToList().ForEach(smtp =>
                    {
                        // Password is always replaced with an empty string, so stored passwords
                        // never travel back to the view; UpdateSmtpSettings treats an empty
                        // password as "keep the existing one", which makes this round trip work.
                        model.SmtpServers.Add(new SmtpServerViewModel
                            {
                            Id = smtp.Id,
                            Host = smtp.Host,
                            UserName = smtp.UserName,
                            Port = smtp.Port,
                            EnableSsl = smtp.EnableSSL,
                            SenderAddress = smtp.SenderAddress,
                            UseUsernameAsSender = smtp.UseUsernameAsSender,
                            Password = string.Empty
                            });
                    });

                // Return result
                return model;
                }
            catch (Exception ex)
                {
                // Only the exception message is logged; the caller gets back a model that may be
                // empty or partly filled and cannot tell it apart from a successful read.
                Logger.Error("Error while getting all smtp settings: {0}", ex.Message);
                return model;
                }
            }

        /// <summary>
        /// Test SMTP server settings
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public HubActionResult TestSmtpSettings(SmtpServerViewModel settings)
            {
                // The test sends unsaved values straight from the view, so the password is
                // encrypted here; a null password stays null because of the null-conditional call,
                // and the test recipient is passed separately from the settings.
                try
                    {
                    // Mapping result
                    MonitorSmtpSettings smtpSetting = new MonitorSmtpSettings
                        {
                        SenderAddress = settings.SenderAddress,
                        UseUsernameAsSender = settings.UseUsernameAsSender,
                        Port = settings.Port,
                        EnableSSL = settings.EnableSsl,
                        UserName = settings.UserName,
                        Password = settings.Password?.EncryptPassword(),
                        Host = settings.Host,
                        Id = settings.Id
                        };

                    // Test smtp settings
                    HubActionResult result = MonitorCommunication.Invoke.TestSmtpSettings(smtpSetting, settings.TestRecipient, "");
                    // On success the service result itself is returned, after the helper has added
                    // the localized confirmation text, formatted with the recipient as the first
                    // argument and a newline as the second.
                    if (result.ResultCode == HubActionResultCode.Success)
                        {
                        HubActionResultHelper.IfStatusOkAddToResult(result, string.Format(GuiStrings.TestMessageWasSent, settings.TestRecipient, Environment.NewLine));
                        return result;
                        }

                    // The service's error text is copied into a fresh error result; if Result were
                    // null, the ToString call would throw and the catch below would return that
                    // exception's message instead.
                    if (result.ResultCode == HubActionResultCode.Error)
                        {
                        return HubActionResultHelper.ErrorAction(result.Result.ToString());
                        }

                    // Any result code other than Success or Error, for example Error2, is reported
                    // as a generic unknown error, so its original text is not passed on.
                    return HubActionResultHelper.UnknownErrorAction();
                    }
                catch (Exception ex)
                    {
                    // Exceptions from mapping, encryption or the service call all end here, are
                    // logged by message only, and go back as an error result carrying the same
                    // message.
                    Logger.Error("Error while testing smtp settings: {0}", ex.Message);
                    return HubActionResultHelper.ErrorAction(ex.Message);
                    }
            }

        /// <summary>
        /// Update SMTP server settings
        /// </summary>
        /// <param name="settings">New smtp server setting</param>
        /// <returns></returns>
        public HubActionResult UpdateSmtpSettings(SmtpServerViewModel settings)
            {
            // The empty-Guid check comes first, so no cache lookup or service call happens for a
            // setting without an Id. For the password, an empty string keeps the encrypted value
            // already cached in MonitorCache.Cache.SMTPSettings for this Id, and any other text is
            // encrypted as new; if no cached entry has this Id, FirstOrDefault yields null,
            // reading its Password throws, and the catch returns that as an error.
            try
                {
                // Check if Id exist
                if (settings.Id == Guid.Empty)
                    {
                    // The error result is built directly here instead of through
                    // HubActionResultHelper, so the message text goes to the caller unchanged.
                    return new HubActionResult(HubActionResultCode.Error, "Wrong SMTP setting Id");
                    }

                // Mapping 
                MonitorSmtpSettings smtpSetting = new MonitorSmtpSettings
                    {
                    Id = settings.Id,
                    Port = settings.Port,
                    UserName = settings.UserName,
                    UseUsernameAsSender = settings.UseUsernameAsSender,
                    Host = settings.Host,
                    SenderAddress = settings.SenderAddress,
                    EnableSSL = settings.EnableSsl,
                    Password = settings.Password != string.Empty ? settings.Password.EncryptPassword() : MonitorCache.Cache.SMTPSettings.Values.FirstOrDefault(x => x.Id == settings.Id).Password
                    };

                // Update
                HubActionResult result = MonitorCommunication.Invoke.UpdateEmailProfilesAndSmtpSettings(new List<MonitorEmailProfile>(), new List<Guid>(), new List<MonitorSmtpSettings> { smtpSetting }, new List<Guid>());
                // The combined update takes four lists, which the calls in this class use as:
                // email profiles to store, profile ids to delete, SMTP settings to store, SMTP ids
                // to delete. Here only the third list is filled, and the service is expected to
                // replace the entry with the same Id.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    // A successful update is handed to IfStatusOkAddSuccess before being returned,
                    // the same ending used by the other create, update and remove methods here.
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }

                // The service error text becomes the message of a new error result, so callers see
                // the service's own wording.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Codes other than Success and Error collapse into the unknown-error result.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged by message only; the same message is returned to the caller.
                Logger.Error("Error while updating smtp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Create new SMTP server
        /// </summary>
        /// <param name="settings">New smtp server setting</param>
        /// <returns></returns>
        public HubActionResult CreateSmtpSettings(SmtpServerViewModel settings)
            {
            // Create uses the same combined service call as update; the difference is that the Id
            // from the view is ignored and a new Guid is always generated, and a null password is
            // kept as null instead of being read from the cache.
            try
                {
                // Mapping
                MonitorSmtpSettings smtpSetting = new MonitorSmtpSettings
                    {
                    Id = Guid.NewGuid(),
                    Port = settings.Port,
                    UserName = settings.UserName,
                    UseUsernameAsSender = settings.UseUsernameAsSender,
                    Host = settings.Host,
                    SenderAddress = settings.SenderAddress,
                    EnableSSL = settings.EnableSsl,
                    Password = settings.Password?.EncryptPassword()
                    };

                // Update
                HubActionResult result = MonitorCommunication.Invoke.UpdateEmailProfilesAndSmtpSettings(new List<MonitorEmailProfile>(), new List<Guid>(), new List<MonitorSmtpSettings> { smtpSetting }, new List<Guid>());
                // Success is passed through the helper in the same way as UpdateSmtpSettings.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }

                // The service error is rewrapped with its own text.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Any other result code is reported as an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Failures while mapping, encrypting or calling the service are logged and
                // returned with their message.
                Logger.Error("Error while creating smtp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Remove smtp setting by Id
        /// </summary>
        /// <param name="settings">Model</param>
        /// <returns></returns>
        public HubActionResult RemoveSmtpSettings(SmtpServerViewModel settings)
            {
            // Removal runs two checks before anything is deleted: the Id must not be empty, and no
            // email profile may still point at this SMTP server.
            try
                {
                // Check if setting Id exist
                if (settings.Id == Guid.Empty)
                    {
                    // Rejected before any profile lookup or service call.
                    return new HubActionResult(HubActionResultCode.Error, "Wrong setting Id");
                    }

                // The usage check rebuilds the full profile list through GetAllEmailProfiles,
                // which calls the service and the cache. If that read fails it returns an empty
                // list, and then this check finds no user and the delete goes ahead.
                if (GetAllEmailProfiles().EmailProfiles.Any(x => x.SmtpSettingsId == settings.Id))
                    {
                    // Error2 is returned directly and not normalized, so callers can tell "still
                    // in use" apart from an ordinary error code.
                    return new HubActionResult(HubActionResultCode.Error2, "The selected SMTP provider could not be deleted because it is assigned to other email profiles");
                    }

                // Remove smtp server by Id
                HubActionResult result = MonitorCommunication.Invoke.UpdateEmailProfilesAndSmtpSettings(new List<MonitorEmailProfile>(), new List<Guid>(), new List<MonitorSmtpSettings>(), new List<Guid> { settings.Id });
                // The id is sent in the fourth list, SMTP ids to delete, with the other three
                // lists left empty.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Any other code becomes an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while removing smtp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Get email profiles
        /// </summary>
        /// <returns></returns>
        public EmailProfilesViewModel GetAllEmailProfiles()
            {
            // All email profiles
            EmailProfilesViewModel result = new EmailProfilesViewModel();
            // The model bundles the SMTP server list with the profiles, so a caller gets both in
            // one object; the SMTP part comes from GetAllSmtpSettings, which already blanks
            // passwords and handles its own errors.
            try
                {
                // Get all smtp servers
                SmtpServersViewModel smtps = GetAllSmtpSettings();
                // Profiles are loaded after the SMTP list; if this call throws, the catch returns
                // a model that already holds the SMTP servers but no profiles.
                List<MonitorEmailProfile> emailProfiles = MonitorCommunication.Invoke.GetAllEmailProfiles().ToList();

                // Adding smtp servers
                if (smtps.SmtpServers.Count > 0)
                    {
                    // The SMTP view models are added to the result, so each profile's
                    // SmtpSettingsId can be matched to a server in the same model.
                    result.SmtpServers.AddRange(smtps.SmtpServers);
                    }

                // EmailAlertAction is worked out here from the cache instead of being read from
                // the service object, so it reflects whether any cached alert action uses the
                // profile.
                emailProfiles.ForEach(email =>
                    {
                        // Each call scans all cached alert actions, so the work grows as the
                        // number of profiles times the number of alert actions.
                        if (CheckIfEmailIsInAlertAction(email.Id))
                        {
                            // Profile referenced by at least one alert action: flag set to true.
                            result.EmailProfiles.Add(new EmailProfileModel
                            {
                                Id = email.Id,
                                ToAddress = email.ToAddress,
                                CcAddress = email.CcAddress,
                                Name = email.Name,
                                SmtpSettingsId = email.SmtpSettingsId,
                                EmailAlertAction = true
                            });
                        }
                        else
                        {
                            // Same mapping with the flag set to false; the two branches differ
                            // only in EmailAlertAction.
                            result.EmailProfiles.Add(new EmailProfileModel
                            {
                                Id = email.Id,
                                ToAddress = email.ToAddress,
                                CcAddress = email.CcAddress,
                                Name = email.Name,
                                SmtpSettingsId = email.SmtpSettingsId,
                                EmailAlertAction = false
                            });
                        }
                    });

                // Returns the filled model; the catch returns the same object, so callers always
                // get a non-null model.
                return result;
                }
            catch (Exception ex)
                {
                // Logged only; a partly filled model is returned without any error marker.
                Logger.Error("Error while getting all email profiles: {0}", ex.Message);
                return result;
                }
            }

        /// <summary>
        /// Get all emails
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllEmailAdresses()
            {
            // Only the raw ToAddress string of each profile is returned, so one entry can hold
            // several addresses separated by commas, semicolons or spaces; Cc addresses are not
            // included, and service exceptions are not caught here.
            return MonitorCommunication.Invoke.GetAllEmailProfiles().Select(x => x.ToAddress).ToList();
            }

        /// <summary>
        /// Get server log files
        /// </summary>
        /// <returns>File as byte</returns>
        public byte[] GetServerLogFiles()
            {
            // Only the first path the service returns is read, and it is read from this process's
            // file system. With no paths, FirstOrDefault yields null and File.ReadAllBytes throws;
            // nothing here catches it.
            return File.ReadAllBytes(MonitorCommunication.Invoke.GetServerLogFiles().FirstOrDefault());
            }

        /// <summary>
        /// Update Email profile settings
        /// </summary>
        /// <param name="settings">Email profile settings</param>
        /// <returns></returns>
        public HubActionResult UpdateEmailProfileSettings(EmailProfileModel settings)
            {
            // Updating requires a non-empty Id and valid addresses, checked in that order, before
            // any service call.
            try
                {
                    // Stays null unless ValidateEmailAddresses fails, in which case it is filled
                    // through the ref parameter.
                    HubActionResult error = null;

                    // Addresses are validated only for an existing profile; an empty Id goes
                    // straight to the error branch without any address check.
                    if (settings.Id != Guid.Empty)
                    {
                        // On a failed check the ready-made error from the validator, which names
                        // the first bad address and the profile, is returned and nothing is saved.
                        if (!ValidateEmailAddresses(settings, ref error))
                        {
                            // The validator's message already says that the changes were not
                            // saved.
                            return error;
                        }
                    }
                    else
                    {
                        // Same wording as the other empty-Id checks in this class.
                        return new HubActionResult(HubActionResultCode.Error, "Wrong setting Id");
                    }

                // Unlike create, EmailAlertAction is taken from the incoming model, so an update
                // can store whatever flag the caller sends.
                MonitorEmailProfile smtpSetting = new MonitorEmailProfile
                    {
                    Id = settings.Id,
                    ToAddress = settings.ToAddress,
                    CcAddress = settings.CcAddress,
                    Name = settings.Name,
                    SmtpSettingsId = settings.SmtpSettingsId,
                    EmailAlertAction = settings.EmailAlertAction
                    };

                // Update
                HubActionResult result = MonitorCommunication.Invoke.UpdateEmailProfilesAndSmtpSettings(new List<MonitorEmailProfile> { smtpSetting }, new List<Guid>(), new List<MonitorSmtpSettings>(), new List<Guid> ());
                // The profile goes in the first list, profiles to store, with every other list
                // empty.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Other codes become an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Validation exceptions, such as a null ToAddress failing in Split, also end up
                // here and are returned as error results.
                Logger.Error("Error while updating email profiles: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Create Email profile settings
        /// </summary>
        /// <param name="settings">Email profile settings</param>
        /// <returns></returns>
        public HubActionResult CreateEmailProfileSettings(EmailProfileModel settings)
            {
            // Create validates the addresses but has no Id check, because a new Id is generated
            // below.
            try
                {
                    // Filled only when validation fails.
                    HubActionResult error = null;

                    // Stops before mapping, so nothing reaches the service if any To or Cc address
                    // is invalid.
                    if (!ValidateEmailAddresses(settings, ref error))
                    {
                        return error;
                    }

                // A new Guid is always used and EmailAlertAction starts as false, whatever the
                // incoming model holds.
                MonitorEmailProfile smtpSetting = new MonitorEmailProfile
                    {
                    Id = Guid.NewGuid(),
                    ToAddress = settings.ToAddress,
                    CcAddress = settings.CcAddress,
                    Name = settings.Name,
                    SmtpSettingsId = settings.SmtpSettingsId,
                    EmailAlertAction = false
                    };

                // Update
                HubActionResult result = MonitorCommunication.Invoke.UpdateEmailProfilesAndSmtpSettings(new List<MonitorEmailProfile> {smtpSetting}, new List<Guid>(), new List<MonitorSmtpSettings>(), new List<Guid> ());
                // Success goes through the usual helper.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }

                // The service error text is passed on.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Any other code is an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while creating email profiles: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Validate email addresses
        /// </summary>
        /// <param name="emailProfileData">Model</param>
        /// <param name="error">Return error</param>
        private bool ValidateEmailAddresses(EmailProfileModel emailProfileData, ref HubActionResult error)
            {
            string[] toAddress = emailProfileData.ToAddress.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var emails = new List<string>();
            // The To addresses form the base list; Cc addresses are merged into it below.
            emails = toAddress.ToList();

            // Cc is optional: null, empty or whitespace-only values skip the Cc check entirely.
            if (!string.IsNullOrWhiteSpace(emailProfileData.CcAddress))
                {
                string[] ccAddress = emailProfileData.CcAddress.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                emails = emails.Union(ccAddress).ToList();
                }

            // Addresses are checked in order (To first, then Cc), and checking stops at the first
            // invalid one, so only that address is named in the error.
            foreach (var email in emails)
                {
                if (!IsValidEmail(email))
                    {
                    // The message is built in two steps: the invalid-address text is formatted
                    // with the address, joined with the header and the not-saved notice, and then
                    // the whole string is formatted again with the profile name.
                    error =
                        new HubActionResult(HubActionResultCode.Error, 
                            string.Format(GuiStrings.ValidationFailedForEmailProfile + "\n  -" +
                            string.Format(GuiStrings.IsNotAValidEmailAddress, email) +
                                "\n\n" + GuiStrings.TheChangesMadeAreNotSaved,
                        emailProfileData.Name));

                    // Returns false with error set; the caller returns that error unchanged.
                    return false;
                    }
                }

                // Every address parsed, including the case where ToAddress split into no entries
                // at all.
                return true;
            }

        /// <summary>
        /// Validate if email is valid
        /// </summary>
        /// <param name="email">Email to validate</param>
        /// <returns></returns>
        private bool IsValidEmail(string email)
            {
            try
                {
                // The instance is never used; it is created only so the constructor parses the
                // address.
                var addr = new MailAddress(email);
                return true;
                }
            catch
                {
                // Any exception from parsing, including one for null or empty input, is treated as
                // "not valid".
                return false;
                }
            }


        /// <summary>
        /// Check if email is int alert action
        /// </summary>
        /// <param name="emailProfileId">Email profile id</param>
        /// <returns></returns>
        public bool CheckIfEmailIsInAlertAction(Guid emailProfileId)
            {
            // Check if email is in alert action
            if (MonitorCache.Cache.AlertActions.Values.Any(i => i.EmailProfileId == emailProfileId))
            {
                // True as soon as any cached alert action has this profile's Id as its
                // EmailProfileId.
                return true;
            }
            else
            {
                // No cached alert action references the profile.
                return false;
            }
        }
            /// <summary>
            /// Remove email profile by Id
            /// </summary>
            /// <param name="settings">Model</param>
            /// <returns></returns>
            public HubActionResult RemoveEmailProfileSettings(EmailProfileModel settings)
            {
            // Only an empty Id is rejected here; the id goes in the second list of the combined
            // call, profile ids to delete.
            try
                {
                // Check if setting Id exist
                if (settings.Id == Guid.Empty)
                    {
                    // Rejected before the service is called.
                    return new HubActionResult(HubActionResultCode.Error, "Wrong email profile Id");
                    }
                // Remove email profile by Id
                HubActionResult result = MonitorCommunication.Invoke.UpdateEmailProfilesAndSmtpSettings(new List<MonitorEmailProfile>(), new List<Guid> { settings.Id }, new List<MonitorSmtpSettings>(), new List<Guid>());
                // Success passes through the helper.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Other codes become an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while removing email profiles: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Get all SNMP settings
        /// </summary>
        /// <returns>SnmpTrapViewmodel</returns>
        public SnmpTrapViewModel GetAllSnmpSettings()
            {
            // Get all snmp
            SnmpTrapViewModel model = new SnmpTrapViewModel();

            // If the service call or a mapping throws, the catch returns the traps collected so
            // far, which may be none.
            try
                {
                // Mapping
                List<MonitorSnmpSettings> samsas = MonitorCommunication.Invoke.GetAllSnmpSettings().ToList();
                // As with email profiles, SnmpAlertAction is worked out from cached alert actions,
                // not read from the service object.
                samsas.ForEach(snmp =>
                    {
                        // Each check scans all cached alert actions for a matching SnmpSettingsId.
                        if (CheckIfSNMPIsInAlertAction(snmp.Id))
                        {
                            // Trap used by an alert action: flag set to true.
                            model.SnmpTraps.Add(new SnmpTrapModel
                            {
                                Id = snmp.Id,
                                Port = snmp.Port,
                                Name = snmp.Name,
                                Community = snmp.Community,
                                Ip = snmp.Ip,
                                Version = snmp.Version,
                                SnmpAlertAction = true
                            });
                        }
                        else
                        {
                            // Same mapping with the flag set to false.
                            model.SnmpTraps.Add(new SnmpTrapModel
                            {
                                Id = snmp.Id,
                                Port = snmp.Port,
                                Name = snmp.Name,
                                Community = snmp.Community,
                                Ip = snmp.Ip,
                                Version = snmp.Version,
                                SnmpAlertAction = false
                            });
                        }
                    });

                // The model is returned on success and in the catch alike, so callers never
                // receive null.
                return model;
                }
            catch (Exception ex)
                {
                // Logged only; the returned list may be incomplete.
                Logger.Error("Error while getting all snmp settings: {0}", ex.Message);
                return model;
                }
            }

        /// <summary>
        /// Test SNMP settings
        /// </summary>
        /// <param name="settings">SNMP settings</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult TestSnmpSettings(SnmpTrapModel settings)
            {
            // The IP address is checked before anything is mapped or sent.
            try
                {
                // Check if IP is valid
                if (!IsIpAddressValid(settings.Ip))
                    {
                    // Rejected with the localized invalid-IP text, and no test trap is sent.
                    return new HubActionResult(HubActionResultCode.Error, GuiStrings.IPAdressNotValid);
                    }
                // Mapping result
                MonitorSnmpSettings smtpSetting = new MonitorSnmpSettings
                    {
                    Id = Guid.Empty,
                    Port = settings.Port,
                    Name = settings.Name,
                    Community = settings.Community,
                    Ip = settings.Ip,
                    Version = settings.Version
                    };

                // Test snmp trap settings
                HubActionResult result = MonitorCommunication.Invoke.TestSnmpTrap(smtpSetting);
                // On success the service's Result is overwritten with the literal "Success", so
                // any detail the service put there is dropped.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    result.Result = "Success";
                    return result;
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Other codes become an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while testing snmp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Update SNMP trap settings
        /// </summary>
        /// <param name="settings">SNMP trap settings</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult UpdateSnmpTrapSettings(SnmpTrapModel settings)
            {
            // Two checks run in order, non-empty Id and then a parsable IP, before the service is
            // called.
            try
                {
                // Check if settings Id exist
                if (settings.Id == Guid.Empty)
                    {
                    // Rejected before the IP check.
                    return new HubActionResult(HubActionResultCode.Error, "Wrong SNMP trap id");
                    }
                // Check if IP is valid
                if (!IsIpAddressValid(settings.Ip))
                    {
                    // An unparsable IP stops the update.
                    return new HubActionResult(HubActionResultCode.Error, GuiStrings.IPAdressNotValid);
                    }
                // Mapping result
                MonitorSnmpSettings smtpSetting = new MonitorSnmpSettings
                    {
                    Id = settings.Id,
                    Port = settings.Port,
                    Name = settings.Name,
                    Community = settings.Community,
                    Ip = settings.Ip,
                    Version = settings.Version,
                    SnmpAlertAction = settings.SnmpAlertAction
                    };

                // Update or add snmp trap
                HubActionResult result = MonitorCommunication.Invoke.AddOrUpdateSNMPProfile(smtpSetting);
                // Update and create share AddOrUpdateSNMPProfile; the Id decides which stored trap
                // is affected, and SnmpAlertAction is taken from the model here.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    result.Result = "Success";
                    return result;
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Other codes become an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while updating snmp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Create SNMP trap settings
        /// </summary>
        /// <param name="settings">SNMP settings</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult CreateSnmpTrapSettings(SnmpTrapModel settings)
            {
            // Create checks only the IP; the Id is generated below, and SnmpAlertAction always
            // starts as false.
            try
                {
                // Check if ip address is valid
                if (!IsIpAddressValid(settings.Ip))
                    {
                    // The invalid-IP text is the same as in test and update.
                    return new HubActionResult(HubActionResultCode.Error, GuiStrings.IPAdressNotValid);
                    }

                // Mapping result
                MonitorSnmpSettings smtpSetting = new MonitorSnmpSettings
                    {
                    Id = Guid.NewGuid(),
                    Port = settings.Port,
                    Name = settings.Name,
                    Community = settings.Community,
                    Ip = settings.Ip,
                    Version = settings.Version,
                    SnmpAlertAction = false
                    };

                // Update or add snmp trap
                HubActionResult result = MonitorCommunication.Invoke.AddOrUpdateSNMPProfile(smtpSetting);
                // Same success handling as update: Result is replaced with "Success".
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    result.Result = "Success";
                    return result;
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Other codes become an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while creating snmp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Check if IP address is valid
        /// </summary>
        /// <param name="value">IP</param>
        /// <returns></returns>
        private bool IsIpAddressValid(string value)
            {
            // Needed only as the out target for TryParse; the parsed value is not used.
            IPAddress ipAddress;
            if (IPAddress.TryParse(value, out ipAddress))
                {
                return true;
                }
            else
                {
                return false;
                }
            }

        /// <summary>
        /// Check if SNMP is int alert action
        /// </summary>
        /// <param name="snmpSettingsId">SNMP Id</param>
        /// <returns></returns>
        public bool CheckIfSNMPIsInAlertAction(Guid snmpSettingsId)
            {
            // Check if snmp is in alert action
            if (MonitorCache.Cache.AlertActions.Values.Any(i => i.SnmpSettingsId == snmpSettingsId))
            {
                // True as soon as any cached alert action has this trap's Id as its
                // SnmpSettingsId.
                return true;
            }
            else
            {
                // No cached alert action references the trap.
                return false;
            }
        }
            /// <summary>
            /// Remove SNMP trap settings
            /// </summary>
            /// <param name="settings">SNMP trap settings</param>
            /// <returns>HubActionResult</returns>
            public HubActionResult RemoveSnmpTrapSettings(SnmpTrapModel settings)
            {
            // Unlike the SMTP and email removals, traps are deleted through the dedicated
            // DeleteSNMP call, with only an empty-Id check before it.
            try
                {
                // Check if settings Id exist
                if (settings.Id == Guid.Empty)
                    {
                    return new HubActionResult(HubActionResultCode.Error, "Wrong SNMP trap id");
                    }
                // remove snmp trap settings
                HubActionResult result = MonitorCommunication.Invoke.DeleteSNMP(settings.Id);
                // Success text is replaced with the literal "Success", as in the other SNMP
                // methods.
                if (result.ResultCode == HubActionResultCode.Success)
                    {
                    result.Result = "Success";
                    return result;
                    }

                // The service error text is rewrapped.
                if (result.ResultCode == HubActionResultCode.Error)
                    {
                    return HubActionResultHelper.ErrorAction(result.Result.ToString());
                    }

                // Other codes become an unknown error.
                return HubActionResultHelper.UnknownErrorAction();
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while removing snmp settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }
        /// <summary>
        /// Send logs by emails
        /// </summary>
        /// <param name="model">Addresses and comment</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult SendLogsByEmailProfile(SendLogsModel model)
            {
            // The service result is returned exactly as received; only exceptions are turned into
            // error results here.
            try
                {
                return MonitorCommunication.Invoke.SendLogsByEmailProfile(model.FromAddress, model.Message);
                }
            catch (Exception ex)
                {
                Logger.Error("Error while sending log files: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Add new group
        /// </summary>
        /// <param name="model">AddingGroupModel</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult AddGroup(AddingGroupModel model)
            {
            // Checks run in this order: the parent must exist, then the name must be non-empty,
            // then the name must be unique. Each failure throws, and the catch turns the message
            // into an error result.
            try
                {
                // Check parent group by Id
                MonitorGroup parentGroup = MonitorCommunication.Invoke.GetGroupById(model.ParentGroupId);

                // Group does not exsist.
                if (parentGroup == null)
                    {
                    // The parent group is looked up before the name is checked, so a bad parent id
                    // is reported even when the name is empty too.
                    throw new Exception($"Cannot add group to group with id {model.ParentGroupId} because it does not exist");
                    }

                // All groups are loaded once for the uniqueness check below.
                List<MonitorGroup> allgroup = MonitorCommunication.Invoke.GetAllGroups().ToList();

                // Name is null or empty
                if (string.IsNullOrEmpty(model.Name))
                    {
                    // Null or empty names are refused; whitespace-only names pass this check.
                    throw new Exception("Name cannot be empty");
                    }

                // Check if group name is unique
                if (allgroup.Any(x => x.GroupName == model.Name))
                    {
                    // The name must be unique across all groups, not just among siblings, using
                    // exact case-sensitive comparison.
                    throw new Exception("Group with the same name exist! Cannot add group with the same name");
                    }

                // New group for add
                MonitorGroup groupForAdd = new MonitorGroup
                    {
                    Id = Guid.NewGuid(),
                    GroupName = model.Name,
                    GroupId = parentGroup.Id,
                    Enabled = true
                    };

                // Add to database
                HubActionResult result = MonitorCommunication.Invoke.AddGroups(new List<MonitorGroup> { groupForAdd });
                // On success the new group's Guid is put into the result; SaveGroupingChanges
                // reads it back from Result to replace temporary ids.
                HubActionResultHelper.IfStatusOkAddToResult(result, groupForAdd.Id);

                // The service result is returned even when it is not a success; in that case the
                // id is not added.
                return result;
                }
            catch (Exception ex)
                {
                Logger.Error("Error while adding group: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Move group item (server or group)
        /// </summary>
        /// <param name="model">MoveGroupItemModel</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult MoveGroupItem(MoveGroupItemModel model)
            {
            // The target parent must exist for both kinds of item; after that, servers and groups
            // take separate paths with their own checks.
            try
                {
                // Set by whichever branch runs, and passed through IfStatusOkAddSuccess at the
                // end.
                HubActionResult result;

                // Get new parent
                MonitorGroup newParent = MonitorCommunication.Invoke.GetGroupById(model.NewParentId);
                // Checked before knowing what kind of item is moved.
                if (newParent == null)
                    {
                    // The message becomes the error text through the catch.
                    throw new Exception($"Group with id - {model.NewParentId} not exist.");
                    }

                // Server or group
                if (model.IsServer)
                    {
                    // For a server, only GroupId is changed on the loaded object before it is
                    // saved back through UpdateServer with false as its second argument.
                    MonitorServer groupForUpdate = MonitorCommunication.Invoke.GetServerById(model.Id);

                    // Server does not exist
                    if (groupForUpdate == null)
                        {
                        // Unknown server ids stop the move.
                        throw new Exception($"Server with id {model.Id} does not exist");
                        }

                    // Set new group Id
                    groupForUpdate.GroupId = newParent.Id;
                    // No default or cycle checks apply to servers; any existing group can hold
                    // them.
                    result = MonitorCommunication.Invoke.UpdateServer(groupForUpdate, false);
                    }
                else
                    {
                    // Group path: existence, default-group and cycle checks run in that order
                    // before saving.
                    MonitorGroup groupForUpdate = MonitorCommunication.Invoke.GetGroupById(model.Id);

                    // Group does not exist
                    if (groupForUpdate == null)
                        {
                        // Unknown group ids stop the move.
                        throw new Exception($"Group with id {model.Id} does not exist");
                        }

                    // Cannot move default group 
                    if (groupForUpdate.IsDefault)
                        {
                        // The default group is the root of the tree in GetGroupingTree, so it is
                        // never moved.
                        throw new Exception("Cannot move default group");
                        }

                    // Check if group can be move
                    GroupHelpers groupHelper = new GroupHelpers();
                    // GroupHelpers returns a list of groups for the moved one; if the new parent
                    // is in it, the move is refused, which by the exception text covers moving a
                    // group under itself or one of its descendants.
                    if (groupHelper.GetGroupWithChildrenGroups(groupForUpdate.Id).Any(childGroup => childGroup.Id == model.NewParentId))
                        {
                        // Refusing here keeps the parent links free of loops, so the recursive
                        // tree build cannot run forever.
                        throw new Exception("Cannot move group to self or child");
                        }

                    // Only the parent link changes; child groups and servers move along with the
                    // group because their links still point at it.
                    groupForUpdate.GroupId = newParent.Id;
                    // The group is saved through the list-based UpdateGroups call, with a single
                    // item.
                    result = MonitorCommunication.Invoke.UpdateGroups(new List<MonitorGroup> { groupForUpdate });
                    }

                // The result of either branch goes through the helper before it is returned.
                return HubActionResultHelper.IfStatusOkAddSuccess(result);
                }
            catch (Exception ex)
                {
                // Validation and service failures alike are logged and returned as error results.
                Logger.Error("Error while moving group: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Rename group
        /// </summary>
        /// <param name="model">RenameGroupModel</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult RenameGroup(RenameGroupModel model)
            {
            // The uniqueness check leaves out the group being renamed, so renaming a group to its
            // current name passes; renaming it to another group's exact name fails.
            try
                {
                // Check unique group name
                // Except if new name is the same group not unique
                if (MonitorCommunication.Invoke.GetAllGroups().ToList().Where(x => x.Id != model.Id).Any(x => x.GroupName == model.NewName))
                    {
                    // Thrown before the group is even loaded, so a duplicate name is reported
                    // first.
                    throw new Exception("Group with the same name exist! Cannot rename group");
                    }

                // Get group
                MonitorGroup groupForRename = MonitorCommunication.Invoke.GetGroupById(model.Id);
                // A missing group stops the rename.
                if (groupForRename == null)
                    {
                    // Ends up as the error text through the catch.
                    throw new Exception($"Group with id {model.Id} does not exist.");
                    }

                // Check if group is default
                if (groupForRename.IsDefault)
                    {
                    // The default group's name is fixed.
                    throw new Exception("Cannot rename default group.");
                    }

                // Update group
                groupForRename.GroupName = model.NewName;
                // The loaded object is changed in place and saved as a one-item list.
                HubActionResult result = MonitorCommunication.Invoke.UpdateGroups(new List<MonitorGroup> { groupForRename });
                // The service result goes through the helper.
                return HubActionResultHelper.IfStatusOkAddSuccess(result);
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while renaming group: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Delete group ans all group childs (Only groups not servers with other groups)
        /// </summary>
        /// <param name="id">Group Id</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult DeleteGroupWithChildrenGroups(Guid id)
            {
            // Child groups are deleted with the group, and servers anywhere in that subtree move
            // up to the deleted group's parent.
            return DeleteGroup(id, true);
            }

        /// <summary>
        /// Delete group - Move servers and groups to up level
        /// </summary>
        /// <param name="id">Group Id</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult DeleteGroup(Guid id)
            {
            // Only this group is deleted; its direct child groups are moved up one level.
            return DeleteGroup(id, false);
            }

        /// <summary>
        /// Save grouping changes
        /// </summary>
        /// <param name="groupingChanges">List of changes in grouping tree (Create group, move group....)</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult SaveGroupingChanges(List<GroupingChanges> groupingChanges)
            {
            // Changes are applied one at a time in list order, and each is saved as it goes, so
            // there is no rollback. The called methods catch their own errors, so a failed step
            // does not stop the loop; result holds only the last step's outcome, and an earlier
            // error can be replaced by a later success.
            try
                {
                // Starts as Success, so an empty list or one with only None entries reports
                // success.
                HubActionResult result = new HubActionResult(HubActionResultCode.Success);

                //All changes
                foreach (GroupingChanges groupingChange in groupingChanges)
                    {
                    // Ids and parent ids arrive as strings, because a newly added group has only a
                    // temporary id until AddGroup runs.
                    switch (groupingChange.GroupingAction)
                        {
                            // Add group
                        case GroupingChangeAction.Added:

                            // The temporary id is kept so it can be replaced in later entries once
                            // the real Guid is known.
                            string id = groupingChange.Id;

                            // The parent id must already be a Guid. If the parent was added
                            // earlier in the same batch, the loop below has already rewritten it,
                            // so a parent's Added entry must come before its children's.
                            if (!Guid.TryParse(groupingChange.ParentId, out Guid parentGroupId))
                                {
                                // A parse failure throws out of the loop; the catch returns an
                                // error, and changes already applied stay in place.
                                throw new Exception("Cannot parse id");
                                }

                            // Create new group by data
                            result = AddGroup(new AddingGroupModel
                                {
                                Name = groupingChange.Name, 
                                ParentGroupId = parentGroupId
                                });

                            // Because New add group GUID do not exist, update grouping changes with new GUID
                            foreach (GroupingChanges grouping1 in groupingChanges)
                                {
                                // Example: entries Added{Id "tmp1"} and Moved{ParentId "tmp1"};
                                // once the add returns Guid G, both fields become G's string, so
                                // the move entry parses. Entries already processed are rewritten
                                // too, which has no effect.
                                if (grouping1.Id == id)
                                    {
                                    // result.Result holds the Guid that AddGroup put there on
                                    // success.
                                    grouping1.Id = result.Result.ToString();
                                    }

                                // Children that point at the temporary id are re-pointed the same
                                // way.
                                if (grouping1.ParentId == id)
                                    {
                                    grouping1.ParentId = result.Result.ToString();
                                    }
                                }

                            // Ends the Added case.
                            break;
                            
                            // Delete group with all childs groups
                        case GroupingChangeAction.DeletedWithChildrenGroups:
                            // The group id must parse, otherwise the batch stops here.
                            if (!Guid.TryParse(groupingChange.Id, out Guid deleteGroupWithChildrenId))
                                {
                                throw new Exception("Cannot parse id");
                                }

                            // Deletes the group and its child groups; servers in them move to the
                            // group's parent.
                            result = DeleteGroupWithChildrenGroups(deleteGroupWithChildrenId);
                            // Ends the delete case.
                            break;

                            // Move group item (server or group)
                        case GroupingChangeAction.MovedGroupItem:
                            // Both the item id and the new parent id must parse; either failure
                            // stops the batch.
                            if (!Guid.TryParse(groupingChange.Id, out Guid moveGroupId) || !Guid.TryParse(groupingChange.ParentId, out Guid moveParentId))
                                {
                                throw new Exception("Cannot parse id");
                                }

                            // IsServer from the change entry decides whether a server or a group
                            // is moved.
                            result = MoveGroupItem(new MoveGroupItemModel
                                {
                                Id = moveGroupId, 
                                IsServer = groupingChange.IsServer, 
                                NewParentId = moveParentId
                                });

                            // Ends the move case.
                            break;

                            // Rename group
                        case GroupingChangeAction.RenameGroup:
                            // The group id must parse, otherwise the batch stops here.
                            if (!Guid.TryParse(groupingChange.Id, out var groupId))
                                {
                                throw new Exception("Cannot parse id");
                                }

                            // RenameGroup checks that the name is unique and refuses the default
                            // group.
                            result = RenameGroup(new RenameGroupModel
                                {
                                    Id = groupId,
                                    NewName = groupingChange.Name
                                });

                            // Ends the rename case.
                            break;

                            // Nothing to change
                        case GroupingChangeAction.None:
                            // None entries are skipped and leave result unchanged.
                            break;

                        default:
                            // An action value not listed above throws, which stops the batch at
                            // that entry.
                            throw new ArgumentOutOfRangeException();
                        }
                    }

                // Only the last step's result decides what the caller sees.
                return HubActionResultHelper.IfStatusOkAddSuccess(result);
                }
            catch (Exception ex)
                {
                // Parse failures and unknown actions are logged and returned with their message;
                // earlier changes are not undone.
                Logger.Error("Error while saving group changes: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Get group tree
        /// </summary>
        /// <returns>List of GroupingTreeItem</returns>    
        public List<GroupingTreeItem> GetGroupingTree(Guid userId)
            {
            // The tree always has one root, the default group, wrapped in a one-item list.
            try
                {
                // Find default group
                MonitorGroup defaultGroup = MonitorCommunication.Invoke.GetAllGroups().FirstOrDefault(x => x.IsDefault);
                // Without a default group there is no root to build from.
                if (defaultGroup == null)
                    {
                    // Caught below; the caller gets an empty list, not an error.
                    throw new Exception("Default group does not exist!");
                    }

                // Return group
                return new List<GroupingTreeItem> { GetServersAndGroupsInGroup(defaultGroup, userId) };
                }
            catch (Exception ex)
                {
                // Logged only; the empty list is the only sign of failure.
                Logger.Error("Error while getting group tree: {0}", ex.Message);
                return new List<GroupingTreeItem>();
                }
            }

        /// <summary>
        /// Get servers and groups in group by Id (Recursively)
        /// </summary>
        /// <param name="parentId">Parent Id</param>
        /// <param name="userId">User Id</param>
        /// <returns></returns>
        private List<GroupingTreeItem> GetServersAndGroups(Guid parentId, Guid userId)
            {
            // Works together with GetServersAndGroupsInGroup: this collects a parent's direct
            // child groups, and each child builds its own subtree, which calls back here.
            List<GroupingTreeItem> items = new List<GroupingTreeItem>();

            // Get all groups
            List<MonitorGroup> groups = MonitorCommunication.Invoke.GetAllGroups().Where(x => x.GroupId == parentId).ToList();

            // Create items
            groups.ForEach(group => items.Add(GetServersAndGroupsInGroup(group, userId)));

            // An empty list marks a group with no child groups and ends that branch of the
            // recursion.
            return items;
            }

        /// <summary>
        /// Get servers and groups in group (Recursively)
        /// </summary>
        /// <param name="group">Group</param>
        /// <param name="userId">User Id</param>
        /// <returns></returns>
        private GroupingTreeItem GetServersAndGroupsInGroup(MonitorGroup group, Guid userId)
            {
            // Find all servers (not always on clustered) in group
            var servers = MonitorCommunication.Invoke.GetServersByGroupId(group.Id, false).Where(x => !SharedHelpers.IsAlwaysOnClustered(x.IsClustered)).ToList();

            // Map to items
            List<GroupingTreeItem> serversItems = servers.Select(x => new GroupingTreeItem
                {
                Id = x.Id,
                Name = SharedHelpers.GetServerFullName(x),
                IsServer = true,
                ParentId = x.GroupId,
                IsMainItem = false,
                IsAvailabilityGroup = false,
                IsFailover = SharedHelpers.IsFailoverCluster(x.IsClustered),
                IsAzureSqlDatabase = x.IsAzureSqlDatabase,
                IsAzureManagedInstance = x.IsAzureManagedInstance,
                IsAmazonRds = x.IsAmazonRds
                }).ToList();

            // Find and add all child group
            serversItems.AddRange(GetServersAndGroups(group.Id, userId));

            // The group node holds its servers first and then its child groups; IsMainItem is true
            // only for the default group, and IsAvailabilityGroup only when AvailabilityGroupId
            // has a value.
            GroupingTreeItem newItem = new GroupingTreeItem
                {
                Id = group.Id,
                Name = group.Name,
                IsServer = false,
                ParentId = group.GroupId,
                IsMainItem = group.IsDefault,
                Items = serversItems,
                IsAvailabilityGroup = group.AvailabilityGroupId.HasValue
                };

            // Remove all deleted server from user permissions
            var userPermissions = MonitorCommunication.Invoke.GetUserById(userId).Permissions<List<Guid>>();

            // Filtering applies only when the user has a non-empty permission list; with none,
            // every server in the group stays visible. Child group nodes are never removed here,
            // only servers.
            if (userPermissions != null && !userPermissions.IsNullOrEmpty())
            {
                // The loop runs over a copy made by ToList, so removing items from newItem.Items
                // inside it does not break the enumeration.
                foreach (var childItem in newItem.Items.ToList())
                {
                    foreach (var server in servers)
                    {
                        // A child is removed when it matches a server of this group whose Id is
                        // not in the user's permissions; the user is fetched again for each pair
                        // checked.
                        if (!MonitorCommunication.Invoke.GetUserById(userId).Permissions<List<Guid>>().Contains(server.Id) &&
                            childItem.Id == server.Id)
                        {
                            // Only server children can match, since the inner loop compares
                            // against this group's servers.
                            newItem.Items.Remove(childItem);
                        }
                    }
                }
            }

            // The finished node, with its permitted servers and full subtree, goes back to the
            // parent level or to GetGroupingTree.
            return newItem;
            }

        /// <summary>
        /// Delete group
        /// </summary>
        /// <param name="id"> Group Id</param>
        /// <param name="deleteChildrenGroups">Delete group with all children group </param>
        /// <returns>HubActionResult</returns>
        private HubActionResult DeleteGroup(Guid id, bool deleteChildrenGroups)
            {
            // Both modes first check that the group exists and is not the default group; they
            // differ in what happens to child groups and servers.
            try
                {
                // Set by each service call in turn; only the last one reaches the caller.
                HubActionResult result;

                // Get group
                MonitorGroup groupForDelete = MonitorCommunication.Invoke.GetGroupById(id);
                // A missing group stops the delete.
                if (groupForDelete == null)
                    {
                    // The message becomes the error text through the catch.
                    throw new Exception($"Group with id - {id} not exist.");
                    }

                // Cannot delete default group
                if (groupForDelete.IsDefault)
                    {
                    // The default group is the tree root and is never deleted.
                    throw new Exception("Cannot delete default group");
                    }

                // Delete all group
                if (deleteChildrenGroups)
                    {
                    // Get all groups
                    GroupHelpers groupHelpers = new GroupHelpers();
                    // GroupHelpers supplies every group that will be deleted in this mode, and all
                    // of them go to DeleteGroups below.
                    List<MonitorGroup> groupsForDelete = groupHelpers.GetGroupWithChildrenGroups(groupForDelete.Id);

                    // Make servers to top level
                    foreach (MonitorGroup group in groupsForDelete)
                        {
                        // Servers in every group being deleted are rescued first, so none is left
                        // pointing at a removed group.
                        List<MonitorServer> servers = MonitorCommunication.Invoke.GetServersByGroupId(group.Id, false).ToList();
                        // Update servers level
                        if (servers.Any())
                            {
                            // Servers to top level - in group
                            foreach (MonitorServer server in servers)
                                {
                                // Every server goes to the deleted group's parent, however deep it
                                // was: with R > A > B and server S in B, deleting A with children
                                // moves S into R, then removes A and B.
                                server.GroupId = groupForDelete.GroupId;
                                }

                            // Servers are saved group by group.
                            result = MonitorCommunication.Invoke.UpdateServers(servers);
                            if (result.ResultCode != HubActionResultCode.Success)
                                {
                                // A failed server update stops before any group is deleted, but
                                // servers saved in earlier rounds of the loop stay moved.
                                throw new Exception($"Error in update servers - {result.Result}");
                                }
                            }
                        }

                    // The groups are deleted in one call after all servers have been moved.
                    result = MonitorCommunication.Invoke.DeleteGroups(groupsForDelete);

                    HubActionResultHelper.IfStatusOkAddSuccess(result);
                    // The delete result is returned after being passed to the helper.
                    return result;
                    }
                else
                    {
                    // Move all groups to up level
                    List<MonitorGroup> groups = MonitorCommunication.Invoke.GetGroupsByGroupId(groupForDelete.Id).ToList();

                    // Direct child groups are re-pointed to the deleted group's parent: with R > A
                    // > C, deleting A makes C a child of R. Servers directly in the deleted group
                    // are not moved in this branch.
                    foreach (MonitorGroup group in groups)
                        {
                        group.GroupId = groupForDelete.GroupId;
                        }

                    // A failed update of the child groups stops the delete, so no child group is
                    // left pointing at a removed parent.
                    result = MonitorCommunication.Invoke.UpdateGroups(groups);
                    // UpdateGroups is also called when there are no child groups, but its result
                    // only matters when there were groups to move.
                    if (groups.Any() && result.ResultCode != HubActionResultCode.Success)
                        {
                        throw new Exception($"Error in update groups - {result.Result}");
                        }

                    // Delete group
                    result = MonitorCommunication.Invoke.DeleteGroups(new List<MonitorGroup> { groupForDelete });

                    // The delete result goes through the helper.
                    return HubActionResultHelper.IfStatusOkAddSuccess(result);
                    }
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while deleting group: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Get all current options
        /// </summary>
        /// <param name="userId">Id user</param>
        /// <returns>All options</returns>
        public OptionsModel GetCurrentOptions(Guid userId)
            {
            // Options are read from the user record; a missing or empty options value yields
            // defaults, and any failure yields null.
            try
                {
                // Check for user
                if (userId == Guid.Empty)
                    {
                    // Thrown so that an empty id ends in the catch and returns null, not a model.
                    throw new Exception("User id should not be null or empty.");
                    }

                // Get all settings
                UserOptions settings = UserOptionsExporter.Deserialize<UserOptions>(MonitorCommunication.Invoke.GetUserById(userId).Options);
                // Deserialize can give null, for example for a user who never saved options; a new
                // UserOptions then provides the defaults.
                if (settings == null)
                    {
                    settings = new UserOptions();
                    }

                // Fields are copied one to one, and the model also carries the user id so
                // SaveOptions can find the user again.
                return new OptionsModel
                    {
                    UserId = userId,
                    Theme = settings.Theme,
                    MediumAlertsShown = settings.MediumAlertsShown,
                    LowAlertsShown = settings.LowAlertsShown,
                    NoAlertsShown = settings.NoAlertsShown,
                    DisabledServersShown = settings.DisabledServersShown,
                    OfflineServersShown = settings.OfflineServersShown,
                    SortedBySeverity = settings.SortedBySeverity,
                    IdleTimeout = settings.IdleTimeout
                    };
                }
            catch (Exception ex)
                {
                Logger.Error("Error while getting current theme model: {0}", ex.Message);
                // Null is returned here. SaveThemeSettings and SaveSessionSettings use the result
                // right away, so a null leads to an exception that their own catch turns into an
                // error.
                return null;
                }
            }

        /// <summary>
        /// Save options
        /// </summary>
        /// <param name="model">Colors and settings</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult SaveOptions(OptionsModel model)
            {
            // The whole UserOptions value is rebuilt from the model and replaces the stored one.
            // Any UserOptions member not set here takes its default from the new object.
            try
                {
                // Mapping options to user options
                UserOptions settings = new UserOptions
                    {
                    Theme = model.Theme,
                    MediumAlertsShown = model.MediumAlertsShown,
                    LowAlertsShown = model.LowAlertsShown,
                    NoAlertsShown = model.NoAlertsShown,
                    DisabledServersShown = model.DisabledServersShown,
                    OfflineServersShown = model.OfflineServersShown,
                    SortedBySeverity = model.SortedBySeverity,
                    IdleTimeout = model.IdleTimeout
                    };

                // Result
                HubActionResult result = new HubActionResult(HubActionResultCode.Success, "Success");

                // Check for user Id
                if (model.UserId == Guid.Empty)
                    {
                    // An empty user id is reported by changing the preset success result, not by
                    // throwing.
                    result.Result = "UserId is null";
                    // The code is switched to Error after the message, and nothing is sent to the
                    // service.
                    result.ResultCode = HubActionResultCode.Error;
                    // Returned before the user is loaded.
                    return result;
                    }

                // Get user data
                MonitorUser user = MonitorCommunication.Invoke.GetUserById(model.UserId);

                // Set new setting for user
                user.Options = UserOptionsExporter.Serialize(settings);                

                // Update user
                result = MonitorCommunication.Invoke.UpdateUsers(new List<MonitorUser> {user}, new List<Guid> ());

                // The UpdateUsers result is returned as received, without the Success/Error
                // normalization used elsewhere.
                return result;
                }
            catch (Exception ex)
                {
                // Failures while loading or saving the user are logged and returned with their
                // message.
                Logger.Error("Error while saving theme settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Get current theme model
        /// </summary>
        /// <param name="userId">Id user</param>
        /// <returns>All theme colors</returns>
        public ColorThemeModel GetCurrentThemeModel(Guid userId)
            {
            // Only the theme id is read from the user's options; failures return null, as in
            // GetCurrentOptions.
            try
                {
                // Check user
                if (userId == Guid.Empty)
                    {
                    // Caught below, so an empty id returns null.
                    throw new Exception("User id should not be null or empty.");
                    }

                // Get colors
                UserOptions userOption = UserOptionsExporter.Deserialize<UserOptions>(MonitorCommunication.Invoke.GetUserById(userId).Options);
                if (userOption == null)
                    {
                    // Users without saved options get the UserOptions default theme.
                    userOption = new UserOptions();
                    }

                // Result
                return new ColorThemeModel
                    {
                    UserId = userId,
                    ThemeId = userOption.Theme
                    };
                }
            catch (Exception ex)
                {
                // Logged only; the caller receives null.
                Logger.Error("Error while getting current theme model: {0}", ex.Message);
                return null;
                }
            }

        /// <summary>
        /// Save theme settings
        /// </summary>
        /// <param name="model">Colors and settings</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult SaveThemeSettings(ColorThemeModel model)
            {
            // Read-modify-write: all current options are loaded, only Theme is changed, and all of
            // them are saved, so the other settings stay as they were. If GetCurrentOptions
            // returns null, setting Theme throws and the catch returns an error.
            try
                {
                new HubActionResult(HubActionResultCode.Success, "Success");

                // Get all options
                OptionsModel options = GetCurrentOptions(model.UserId);

                // Change only theme color
                options.Theme = model.ThemeId;

                // SaveOptions writes the full options value for the same user id.
                return SaveOptions(options);
                }
            catch (Exception ex)
                {
                // Logged and returned with the exception message.
                Logger.Error("Error while saving theme settings: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Check if repository is alive
        /// </summary>
        /// <returns></returns>
        public HubActionResult CheckRepository()
            {
            // There is no try/catch, so an exception from the state check reaches the caller.
            bool repsitoryIsOk = MonitorCommunication.Invoke.CheckRepositoryState();

            // true becomes Success; false becomes Error with the localized repository-down text.
            return HubActionResult.SuccessOrError(repsitoryIsOk, GuiStrings.RepositoryDown);
            }

        /// <summary>
        /// Save alert options
        /// </summary>
        /// <param name="query">Alert options</param>
        /// <returns>HubActionresult</returns>
        public HubActionResult SaveAlertOptions(AlertOptionsViewModel query)
            {
            // Only a null model is checked; the three values are passed to the service as they
            // are.
            try
                {
                // Check if options exist
                if (query == null)
                    {
                    // Returned before any service call.
                    return new HubActionResult(HubActionResultCode.Error, "Model is null");
                    }

                // Set alert options
                MonitorCommunication.Invoke.SetAlertOptions(
                    query.ForceCommentsOnResolve,
                    query.GenerateReportOnResolve,
                    query.EmailProfile
                    );

                // SetAlertOptions returns nothing that is checked, so success is reported whenever
                // the call did not throw.
                return new HubActionResult(HubActionResultCode.Success, "Success");
                }
            catch (Exception ex)
                {
                Logger.Error("Error saving purge data info: {0}", ex.Message);
                // Exceptions from the service call are returned as error results.
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }

        /// <summary>
        /// Get alert options
        /// </summary>
        /// <returns>Alert options</returns>
        public AlertOptionsViewModel GetAlertOptions()
            {
            // Created before the try so that a failure still returns a model holding the default
            // values.
            AlertOptionsViewModel result = new AlertOptionsViewModel();
            try
                {
                // The alert options come from the service-wide options, not from the user's own
                // options.
                ServiceOptions options = MonitorCommunication.Invoke.GetServiceOptions();

                // Mapping result
                result.ForceCommentsOnResolve = options.ForceCommentsOnResolve;
                result.GenerateReportOnResolve = options.GenerateReportOnResolve;
                // The service's EmailProfileId is shown as EmailProfile.
                result.EmailProfile = options.EmailProfileId;

                // Returns the filled model.
                return result;
                }
            catch (Exception ex)
                {
                Logger.Error("Error while getting alert options: {0}", ex.Message);
                // Logged only; defaults are returned with no error marker.
                return result;
                }
            }

        /// <summary>
        /// Save session settings
        /// </summary>
        /// <param name="model">Session settings</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult SaveSessionSettings(SessionModel model)
            {
            // Same read-modify-write as SaveThemeSettings: only IdleTimeout is replaced with the
            // model's Timeout, and a null from GetCurrentOptions ends in the catch.
            try
                {
                // Get all options
                OptionsModel options = GetCurrentOptions(model.UserId);

                // Change only idle timeout
                options.IdleTimeout = model.Timeout;

                // The full options value is saved for the same user.
                return SaveOptions(options);
                }
            catch (Exception ex)
                {
                Logger.Error("Error while saving session settings: {0}", ex.Message);
                // Logged and returned with the exception message.
                return HubActionResultHelper.ErrorAction(ex.Message);
                }
            }
        }
    }
