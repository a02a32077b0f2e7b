/*
 * Moves the repository working copy to a new root folder. The source's "Data" subfolder is copied
 * to the target, and the old one can later be deleted. The saved options are rewritten so each
 * link's paths use the new root. Links whose driver supports removing mappings are remapped
 * (remove mapping, rewrite paths, recreate the project folder), and earlier steps are undone when
 * a later one fails; other links only get their paths rewritten. Failures are reported as false,
 * except in DeleteOldWorkingDirectories and the revert helpers.
 */
using System;
using System.IO;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation
{
    public class WorkingCopyOfRepository
    {
        /// <summary>
        /// Returns false if the source is missing or any copy fails. Returns true even when the
        /// source has no exactly named "Data" subfolder, and then nothing is copied.
        /// </summary>
        public static bool CopyToNewWorkingDirectory(string source, string target)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(source);
                if (!di.Exists)
                {
                    // This throw only reaches the catch below, so the caller gets false, not the
                    // exception.
                    throw new DirectoryNotFoundException(GUIStrings.SOURCE_DIR_DOESNT_EXIST + source);
                }

                var repositories = di.GetDirectories();
                foreach (var repository in repositories)
                {
                    if (repository.Name == "Data")
                    {
                        IOHelper.CopyDirectory(repository.FullName, Path.Combine(target, "Data"));
                        break;
                    }
                }

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// There is no try here, so a missing or unreadable folder makes GetDirectories throw to
        /// the caller. Only the "Data" subfolder is deleted; everything else stays.
        /// </summary>
        public static void DeleteOldWorkingDirectories(string oldWorkingCopyLocation)
        {
            DirectoryInfo di = new DirectoryInfo(oldWorkingCopyLocation);
            var repositories = di.GetDirectories();
            foreach (var repository in repositories)
            {
                if (repository.Name == "Data")
                {
                    IOHelper.DeleteDirectory(repository.FullName);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false with nothing changed when the options file does not exist. If
        /// deserialization gives null, the shared instance itself is edited in place. The first
        /// failing link stops the loop and returns false.
        /// </summary>
        public static bool UpdatePathsAndWorkspaces(string oldWorkingCopyLocation, string newWorkingCopyLocation)
        {
            try
            {
                var optionsLocation = FilePathHelper.OptionsPath;
                if (!File.Exists(optionsLocation))
                {
                    return false;
                }

                var options = optionsLocation.Read().Deserialize<NewApplicationOptions>() ?? NewApplicationOptions.Instance;

                options.General.WorkingRepositoryCopy = newWorkingCopyLocation;

                foreach (var link in options.LinksCollection.Links)
                {
                    var linkDatabaseInfo = link;

                    // The lambda's bool decides the path: drivers that support removing mappings
                    // get a full workspace move, others only get their stored paths rewritten.
                    if (SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc =>
                    {
                        return sc.SupportRemoveMapping();
                    }))
                    {
                        if (!UpdateWorkspaces(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo))
                        {
                            return false;
                        }
                    }

                    else
                    {
                        if (!UpdatePathsFromOptions(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo))
                        {
                            return false;
                        }
                    }
                }

                // Reached only after every link succeeded; this is where the edited options are
                // handed to the shared instance.
                NewApplicationOptions.Instance.UpdateInstance(options);

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs after the paths are rewritten, so LocalProjectPath is expected under the new root.
        /// The target folder is deleted first, then the driver logs in, then the old contents are
        /// copied in.
        /// </summary>
        private static bool CreateWorkspace(string oldWorkingCopyLocation, string newWorkingCopyLocation, LinkDatabaseInfo linkDatabaseInfo)
        {
            try
            {
                IOHelper.DeleteDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath);

                SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc =>
                {
                    sc.Login();
                });

                // Replacing the new root with the old one gives the source folder: with old
                // "C:\WC", new "D:\WC" and project "D:\WC\Db1", this copies "C:\WC\Db1" into
                // "D:\WC\Db1".
                IOHelper.CopyDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath.Replace(newWorkingCopyLocation, oldWorkingCopyLocation),
                    linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath);

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false only when an exception escapes InvokeSafe.
        /// </summary>
        private static bool DeleteOldWorkspace(LinkDatabaseInfo linkDatabaseInfo)
        {
            try
            {
                SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc =>
                {
                    sc.RemoveMapping();
                });

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Restores the old paths first. Then the folder at the restored LocalProjectPath with the
        /// new prefix substituted is deleted, and the folder at the old location is kept.
        /// </summary>
        private static void RevertOptionsAndWorkspace(string oldWorkingCopyLocation, string newWorkingCopyLocation, LinkDatabaseInfo linkDatabaseInfo)
        {
            RevertUpdatedPathsFromOptions(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo);

            // After the revert, LocalProjectPath is back under the old root, so this Replace
            // rebuilds the new-root path: "C:\WC\Db1" becomes "D:\WC\Db1", and that folder is
            // deleted.
            IOHelper.DeleteDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath.Replace(oldWorkingCopyLocation, newWorkingCopyLocation));

            SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc =>
            {
                sc.Login();
            });
        }

        /// <summary>
        /// The inverse of UpdatePathsFromOptions, with the same four fields and the roots swapped.
        /// It restores the originals only if the new root did not already occur in those paths
        /// before the update.
        /// </summary>
        private static void RevertUpdatedPathsFromOptions(string oldWorkingCopyLocation, string newWorkingCopyLocation, LinkDatabaseInfo linkDatabaseInfo)
        {
            linkDatabaseInfo.DatabaseInfo.LocalPath =
                    linkDatabaseInfo.DatabaseInfo.LocalPath.Replace(newWorkingCopyLocation, oldWorkingCopyLocation);
            linkDatabaseInfo.SourceControlConnectionInfo.LocalRootPath =
                linkDatabaseInfo.SourceControlConnectionInfo.LocalRootPath.Replace(newWorkingCopyLocation,
                    oldWorkingCopyLocation);
            linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath = linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath.Replace(newWorkingCopyLocation,
                oldWorkingCopyLocation);
            linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath = linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath.Replace(newWorkingCopyLocation,
                oldWorkingCopyLocation);
        }

        /// <summary>
        /// String.Replace rewrites every case-sensitive occurrence of the old root, and paths that
        /// lack it stay as they are. If a field is null, the exception leads to false, and any
        /// fields already rewritten stay changed.
        /// </summary>
        private static bool UpdatePathsFromOptions(string oldWorkingCopyLocation, string newWorkingCopyLocation, LinkDatabaseInfo linkDatabaseInfo)
        {
            try
            {
                linkDatabaseInfo.DatabaseInfo.LocalPath =
                    linkDatabaseInfo.DatabaseInfo.LocalPath.Replace(oldWorkingCopyLocation, newWorkingCopyLocation);
                linkDatabaseInfo.SourceControlConnectionInfo.LocalRootPath =
                    linkDatabaseInfo.SourceControlConnectionInfo.LocalRootPath.Replace(oldWorkingCopyLocation,
                        newWorkingCopyLocation);
                linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath = linkDatabaseInfo.DatabaseInfo.LocalStaticDataPath.Replace(oldWorkingCopyLocation,
                    newWorkingCopyLocation);
                linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath = linkDatabaseInfo.DatabaseInfo.LocalMigrationScriptsPath.Replace(oldWorkingCopyLocation,
                    newWorkingCopyLocation);

                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// If removing the mapping fails, nothing has changed yet, so the method simply returns
        /// false. Later failures first restore the paths and delete the new project folder.
        /// </summary>
        private static bool UpdateWorkspaces(string oldWorkingCopyLocation, string newWorkingCopyLocation, LinkDatabaseInfo linkDatabaseInfo)
        {
            if (!DeleteOldWorkspace(linkDatabaseInfo))
            {
                return false;
            }

            if (!UpdatePathsFromOptions(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo))
            {
                RevertOptionsAndWorkspace(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo);

                return false;
            }

            if (!CreateWorkspace(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo))
            {
                RevertOptionsAndWorkspace(oldWorkingCopyLocation, newWorkingCopyLocation, linkDatabaseInfo);

                return false;
            }

            return true;
        }
    }
}
