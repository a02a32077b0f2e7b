/*
 * Runs a scheduled discovery scan from the command line: when the command switch is "s" or "scan",
 * it loads the saved schedulers, scans with the one whose ID matches the scheduler switch, stores
 * the found servers on it and saves it. InitializeAndValidateOptions and Process both read the
 * switch collection that CreateSwitches stores, so CreateSwitches must run first. Process turns
 * errors into an exit code and a printed message.
 */
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Discover.ConsoleScheduler.CLI
{
    public class ManageConsole : CliProcessor, IDisposable
    {
        /// <summary>
        /// Null until CreateSwitches assigns it.
        /// </summary>
        private ManageSwitchCollection m_cliSwitches;

        protected override string AppOptionsAsString => string.Empty;

        protected override string ProductSupportForum => string.Empty;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        protected override CliSwitchCollection CreateSwitches()
        {
            m_cliSwitches = new ManageSwitchCollection();
            return m_cliSwitches;
        }

        protected override void InitializeAndValidateOptions(CliSwitchCollection switches)
        {
            if (!m_cliSwitches.CommandName.IsApplied)
                return;

            // Only the first value is used, and it is lowercased, so "SCAN" also matches.
            var commandName = m_cliSwitches.CommandName.StringArray[0].ToLower();

            if (commandName == "s" || commandName == "scan")
            {
                ValidateScanCommand();
            }
        }

        protected override int Process()
        {
            // Stays 1 for an unrecognised command or a general exception; a CliException replaces
            // it with its own code.
            var exitCode = 1;
            try
            {
                if (!m_cliSwitches.CommandName.IsApplied)
                    return 0;

                var commandName = m_cliSwitches.CommandName.StringArray[0].ToLower();

                if (commandName == "s" || commandName == "scan")
                {
                    // Result waits for the scan, and a failure inside it arrives as an
                    // AggregateException, reaching the general catch.
                    return ExecuteScanCommandAsync().Result; //block main thread
                }
            }
            catch (CliException ex)
            {
                exitCode = ex.CliErrorCode;
                Logger.Exception(ex);
                WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                WriteLine(ex.Message);
            }
            return exitCode;
        }

        private async Task<int> ExecuteScanCommandAsync()
        {
            SchedulerList.Instance.Load();
            // The first schedule whose ID equals the switch value exactly is chosen.
            var schedule = SchedulerList.Instance.RegisteredSchedulers
                .FirstOrDefault(i => i.ID == m_cliSwitches.SchedulerID.StringValue);

            DiscoveryController.Instance.SetDiscoveryScanOptions(schedule.DiscoveryOptions);

            await DiscoveryController.Instance.ScheduledScan(schedule);
            // Set before Save so the stored schedule keeps this scan's servers.
            schedule.FoundServers = DiscoveryController.Instance.FoundServers;

            SchedulerList.Instance.Save(schedule);

            return 0;
        }

        private void ValidateScanCommand()
        {
        }
    }
}
