/*
 * Migrates the legacy XML options into the new options model. ConvertOldOptions handles the main
 * file first and then the MyDefaults file. For each, ShouldConvertOptions requires the XML file
 * and no JSON counterpart, ApplicationOptions.Instance.Load swaps the legacy singleton for the
 * file's content, the Convert helpers read that singleton, and the XML is renamed with a
 * "_converted" suffix. Because every helper reads the shared singleton, a file must be loaded
 * right before its conversion. Most helpers catch and log their own exceptions, so a broken file
 * still yields objects holding whatever was copied before the failure.
 */
using SelsaRen.Common.MergeDiff.Configuration;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;
using SelsaRen.SourceControl.Domain.Options.Enums;
using SelsaRen.SourceControl.Domain.Options.Models;
using System;
using System.IO;
using System.Linq;
using RepositoryType = SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.RepositoryType;
using ScConnectionInfo = SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.ScConnectionInfo;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions
{
    public static class OptionsConverter
    {
        /// <summary>
        /// Fills NewApplicationOptions.Instance from the currently loaded legacy singleton; links
        /// are appended, so each call adds one link per legacy connection.
        /// </summary>
        public static void ConvertAllOptions()
        {
            NewApplicationOptions.Instance.Shortcuts = ShortcutConvert();
            NewApplicationOptions.Instance.General = GeneralConvert();
            NewApplicationOptions.Instance.ActionCenter = ActionCenterConvert();
            LinkDatabaseInfoConvert();
        }

        public static void ConvertOldOptions()
        {
            // The main file is converted and saved before the MyDefaults file is loaded, since
            // that load replaces the legacy singleton the main conversion reads from.
            // SerializeMyDefaults receives null when the MyDefaults file is not converted.
            ConvertOptionsFile(ApplicationOptions.OptionsFilePath);
            OptionsSerializationHelper.SerializeOptions();
            OptionsSerializationHelper.SerializeMyDefaults(ConvertMyDefaultsOptionsFile(ApplicationOptions.OptionsMyDefaultsFilePath));
        }

        public static void MoveDataFolders()
        {
            // For each link, copies the old local project folder into the new database local path
            // unless that path already exists. Each link has its own try block, so one failure is
            // logged and the rest still run.
            foreach (var linkInfo in NewApplicationOptions.Instance.LinksCollection.Links)
            {
                try
                {
                    string sourcePath = linkInfo.SourceControlConnectionInfo.LocalProjectPath;
                    string destinationPath = linkInfo.DatabaseInfo.LocalPath;

                    // An existing destination folder is left as it is, so repeated calls copy
                    // nothing for that link.
                    if (Directory.Exists(destinationPath)) continue;

                    SourceControlDriver.Driver(linkInfo.SourceControlConnectionInfo).InvokeSafe(sc =>
                    {
                        sc.CleanLocalRootDirectory();
                    });

                    IOHelper.CopyDirectory(sourcePath, destinationPath, false, true);
                }
                catch (Exception ex)
                {
                    AddinLogger.Instance.Exception(ex);
                }
            }
        }

        private static OptionsActionCenter ActionCenterConvert()
        {
            OptionsActionCenter options = new OptionsActionCenter();

            try
            {
                // The null-conditional chain gives null when Instance or Public is null, and the
                // next line then throws. The catch below logs it and returns the
                // OptionsActionCenter, with any properties copied before the failure keeping their
                // values.
                SourceControlOptionsPublic scOptionsPublic = ApplicationOptions.Instance?.Public?.SourceControlPublic;
                options.RequireComments = scOptionsPublic.RequireComment;
                options.ShowCommentBlock = scOptionsPublic.ShowCommentBlock;
                options.ShowDifferencesAs = ShowDifferencesAsEnumConvert(scOptionsPublic.ShowDifferencesAs);
                options.ShowDifferentRowsOnly = scOptionsPublic.ShowDifferentRows;
                // This sets the global merge configuration's conflict resolution tool, outside the
                // returned object, so it also changes when MyDefaults are converted.
                Configuration.INSTANCE.DefaultConflictResolutionTool = DefaultMergingToolEnumConvert(scOptionsPublic.DefaultMergingTool);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            return options;
        }

        public static MyDefaultsOptions ConvertAllMyDefaultsOptions()
        {
            MyDefaultsOptions options = new MyDefaultsOptions();
            try
            {
                // A single try covers all four steps, so a failure leaves the later properties as
                // the constructor set them.
                options.Shortcuts = ShortcutConvert();
                options.General = GeneralConvert();
                options.ActionCenter = ActionCenterConvert();
                // Comparison defaults come only from the last stored connection; an empty list
                // passes null to the converter.
                options.ComparisonOptions = ComparisonOptionsConvert.Convert(ApplicationOptions.Instance.ScConnections.LastOrDefault());
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
            
            return options;
        }

        private static bool ConvertIsLinkedInOffline(ScInfoWrapper scInfoWrapper)
        {
            try
            {
                // A null wrapper or SCInfo throws here and is reported as not linked offline.
                return scInfoWrapper.SCInfo.LinkedDatabaseInOffline;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                return false;
            }
        }

        private static MyDefaultsOptions ConvertMyDefaultsOptionsFile(string optionsMyDefaultsFilePath)
        {
            // Returns null when the file is absent or its JSON counterpart already exists.
            if (!ShouldConvertOptions(optionsMyDefaultsFilePath))
                return null;

            ApplicationOptions.Instance.Load(optionsMyDefaultsFilePath);
            MyDefaultsOptions convertedMyDefaultsOptions = ConvertAllMyDefaultsOptions();
            // Renaming after conversion means ShouldConvertOptions finds no XML file on a later
            // run, so the conversion happens once.
            MoveOldOptionFile(optionsMyDefaultsFilePath);

            return convertedMyDefaultsOptions;
        }

        private static void ConvertOptionsFile(string optionsFilePath)
        {
            if (!ShouldConvertOptions(optionsFilePath))
                return;

            ApplicationOptions.Instance.Load(optionsFilePath);
            ConvertAllOptions();
            MoveOldOptionFile(optionsFilePath);
        }

        private static SourceControlConnectionInfo ConvertSourceControlConnectionInfo(ScInfoWrapper scInfoWrapper)
        {
            try
            {
                ScConnectionInfo oldConnectionInfo = scInfoWrapper.SCInfo.ScConnectionInfo;
                SCNativeType sourceControlType = ConvertToSourceControlEnum(oldConnectionInfo.SourceControlType);

                // Host is filled only for Perforce, and the repository, network and relative paths
                // are derived by the helpers below from the old Server, Repository and ProjectPath
                // values.
                SourceControlConnectionInfo newConnectionInfo = new SourceControlConnectionInfo
                {
                    Password = oldConnectionInfo.Password,                    
                    ActiveBranch = oldConnectionInfo.Branch,
                    CheckInPolicy = oldConnectionInfo.TfsPolicyChecked,
                    Depot = oldConnectionInfo.Depot,
                    Host = sourceControlType == SCNativeType.Perforce ? oldConnectionInfo.Server : string.Empty,
                    LocalRootPath = oldConnectionInfo.WorkingFolder,
                    Passphrase = oldConnectionInfo.Passphrase,
                    KeyPairPath = oldConnectionInfo.KeyPairPath,
                    Workspace = oldConnectionInfo.Workspace,
                    RepositoryPath = GetRepositoryPath(oldConnectionInfo),
                    NetworkRepositoryPath = GetNetworkPathIfFileOrWf(oldConnectionInfo, sourceControlType),
                    Username = oldConnectionInfo.UserName,
                    RelativeProjectPath = GetRelativeProjectPath(oldConnectionInfo),
                    Protocol = ConvertToProtocolEnum(oldConnectionInfo.RepositoryType),
                    SourceControlType = sourceControlType,
                    StoreEncryptedPassword = oldConnectionInfo.StoreEncryptedPassword
                };

                return newConnectionInfo;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            // On any failure an empty connection info is returned, so the link is still created,
            // without connection data.
            return new SourceControlConnectionInfo();
        }

        /// <summary>
        /// Returns relative project path.
        /// </summary>
        /// <param name="scConnectionInfo">Connection info object.</param>
        /// <returns> Relative project path </returns>
        private static string GetRelativeProjectPath(ScConnectionInfo scConnectionInfo)
        {
            string relativeProjectPathToReturn;

            // The raw type string is compared here, the same string ConvertToSourceControlEnum
            // maps to SVN. Subversion keeps its relative path in Repository and other systems keep
            // it in ProjectPath. Only the exact root marker "$" becomes empty, so "$" gives an
            // empty path while "$/Db" stays "$/Db".
            if (scConnectionInfo.SourceControlType == "Subversion")
            {
                relativeProjectPathToReturn = string.IsNullOrEmpty(scConnectionInfo.Repository) ||
                                              scConnectionInfo.Repository.Equals("$")
                    ? string.Empty
                    : scConnectionInfo.Repository;
            }
            else
            {
                relativeProjectPathToReturn =
                    scConnectionInfo.ProjectPath == "$" ? string.Empty : scConnectionInfo.ProjectPath;
            }

            return relativeProjectPathToReturn;
        }

        private static string GetRepositoryPath(ScConnectionInfo scConnectionInfo)
        {
            if (scConnectionInfo.SourceControlType == "Subversion")
                return scConnectionInfo.Server;

            if (string.IsNullOrEmpty(scConnectionInfo.Server))
                return scConnectionInfo.Repository;

            return scConnectionInfo.Server.Replace("file://", string.Empty) + "/" + scConnectionInfo.Repository;
        }

        private static string GetNetworkPathIfFileOrWf(ScConnectionInfo scConnectionInfo, SCNativeType scType)
        {
            if (scType == SCNativeType.WorkingFolder)
                return IOHelper.GetNetworkPath(scConnectionInfo.Repository);

            return scConnectionInfo.RepositoryType != RepositoryType.File ? 
                string.Empty : 
                IOHelper.GetNetworkPath(scConnectionInfo.Server.Replace("file://", string.Empty).Trim());
        }

        private static SourceControlConnectionProtocol ConvertToProtocolEnum(RepositoryType repositoryType)
        {
            // Web and any unlisted repository type both map to HTTP.
            switch (repositoryType)
            {
                case RepositoryType.File:
                    return SourceControlConnectionProtocol.File;
                case RepositoryType.Ssh:
                    return SourceControlConnectionProtocol.Ssh;
                case RepositoryType.Web:
                    return SourceControlConnectionProtocol.Http;
                default:
                    return SourceControlConnectionProtocol.Http;
            }
        }

        private static SCNativeType ConvertToSourceControlEnum(string sourceControlType)
        {
            // Matching is exact and case-sensitive; null or any other name falls back to
            // WorkingFolder, so a value such as "git" becomes a working folder link.
            switch (sourceControlType)
            {
                case "Git": 
                    return SCNativeType.GIT;
                case "Subversion": 
                    return SCNativeType.SVN;                
                case "Team Foundation Server": 
                    return SCNativeType.TFS;
                case "Perforce": 
                    return SCNativeType.Perforce;
                case "Mercurial": 
                    return SCNativeType.Mercurial;
                default: 
                    return SCNativeType.WorkingFolder;
            }
        }

        private static MergeTool DefaultMergingToolEnumConvert(string mergingTool)
        {
            // Any tool name not listed, including null, falls back to the integrated merge tool.
            switch (mergingTool)
            {
                case "Beyond Compare": return MergeTool.BeyComp;
                case "ExamDiff Pro": return MergeTool.ExamDiff;
                case "KDiff3": return MergeTool.KDiff;
            }

            return MergeTool.Integrated;
        }

        private static GeneralOptionsModel GeneralConvert()
        {
            GeneralOptionsModel options = new GeneralOptionsModel();

            try
            {
                // Same null handling as ActionCenterConvert: a missing options group is logged,
                // and the general options built so far are returned.
                SourceControlOptionsPublic scOptionsPublic = ApplicationOptions.Instance?.Public?.SourceControlPublic;
                options.WorkingRepositoryCopy = scOptionsPublic.RepoWorkingCopy;
                options.AdminTabMessageShow = scOptionsPublic.AdminTabMessageShow;
                options.HistoryChangeSetsNumber = scOptionsPublic.HistoryChangesetsNumber;
                options.LabelsNumber = scOptionsPublic.LabelsNumber;
                options.ListenerTickIntervalInSec = scOptionsPublic.SourceControlToSchemaExplorerUpdateInterval;
                options.WarnAboutPendChanges = scOptionsPublic.WarnAboutPendChanges;
                options.DontShowRenewal = scOptionsPublic.DontShowRenewal;
                // Always set to false for converted options instead of being read from the old
                // file.
                options.IsTfsUpgraded = false;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            return options;
        }

        private static void LinkDatabaseInfoConvert()
        {
            try
            {
                // The outer try catches failures in reaching ScConnections itself. The inner one
                // isolates each connection, so a bad entry is logged and skipped while the rest
                // are added.
                foreach (ScInfoWrapper scInfoWrapper in ApplicationOptions.Instance.ScConnections)
                {
                    try
                    {
                        LinkDatabaseInfo newInfo = new LinkDatabaseInfo
                        {
                            DatabaseInfo = DatabaseInfoConvert.Convert(scInfoWrapper),
                            ComparisonOptions = ComparisonOptionsConvert.Convert(scInfoWrapper),
                            SourceControlConnectionInfo = ConvertSourceControlConnectionInfo(scInfoWrapper),
                            CustomScriptsPath = scInfoWrapper.CustomScriptsFolderLocation,
                            IsLinkedInOffline = ConvertIsLinkedInOffline(scInfoWrapper)
                        };
                        // Every converted database is marked not upgraded.
                        newInfo.DatabaseInfo.IsUpgraded = false;
                        NewApplicationOptions.Instance.LinksCollection.Links.Add(newInfo);
                    }
                    catch (Exception ex)
                    {
                        AddinLogger.Instance.Exception(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }

        private static void MoveOldOptionFile(string optionsFilePath)
        {
            // "Options.xml" becomes "Options.xml_converted", overwriting any earlier file of that
            // name.
            IO.RenameWithOverwrite(optionsFilePath, optionsFilePath + "_converted");
        }

        private static ShortcutsModel ShortcutConvert()
        {
            ShortcutsModel options = new ShortcutsModel();

            try
            {
                // As in the other converters, a null Instance or Public makes the next line throw,
                // which is logged and leaves the remaining shortcuts at their defaults.
                SourceControlOptionsPublic scOptionsPublic = ApplicationOptions.Instance?.Public?.SourceControlPublic;
                options.ActionCenterShortcut = scOptionsPublic.ActionCenterShortcut;
                options.HistoryShortcut = scOptionsPublic.HistoryShortcut;
                options.ObjectStatusShortcut = scOptionsPublic.ObjectStatusShortcut;
                options.StaticDataShortcut = scOptionsPublic.StaticDataShortcut;
                options.EnabledActionCenterShort = scOptionsPublic.EnabledActionCenterShort;
                options.EnabledHistoryShort = scOptionsPublic.EnabledHistroyShort;
                options.EnabledObjectStatusShort = scOptionsPublic.EnabledObjectStatusShort;
                options.EnabledStaticDataShort = scOptionsPublic.EnabledStaticDataShort;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            return options;
        }

        private static bool ShouldConvertOptions(string optionsFilePath)
        {
            // Replace changes every ".xml" in the path, so "Options.xml" is checked against
            // "Options.json". Conversion happens only when the XML file exists and that JSON file
            // does not.
            return !File.Exists(optionsFilePath.Replace(".xml", ".json")) && File.Exists(optionsFilePath);
        }

        private static MergingDifferencesTypes ShowDifferencesAsEnumConvert(string oldOptionsShowDifferencesAs)
        {
            // Only the exact text "Single lines" selects single lines; any other value, including
            // null, gives blocks.
            return oldOptionsShowDifferencesAs == "Single lines" 
                ? MergingDifferencesTypes.SingleLines 
                : MergingDifferencesTypes.Blocks;
        }
    }
}
