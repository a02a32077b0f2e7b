/*
 * Finds the running SQL Server, Analysis Services, Reporting Services and Integration Services
 * services on the local machine or a remote one, and turns each into a ServiceInstance. Remote
 * scans need a user, password and domain. The scan impersonates that account while it runs and
 * reverts in the finally block. Cancellation stops the scan and returns whatever has been
 * collected so far. Other failures are logged as a warning rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Discovery.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Discovery.Properties;
using Resources = SelsaRen.Common.Discovery.Properties.Resources;

namespace SelsaRen.Common.Discovery.SCM
{
    internal class SCMCore
    {
        public static List<ServiceInstance> GetServiceList(CancellationToken cancel, string machineName, string user,
            string password, string domain)
        {
            List<ServiceInstance> bList = new List<ServiceInstance>();

            try
            {
                ServiceController[] allIns;
                // An empty machine name means the local machine, which needs no credentials.
                if (string.IsNullOrEmpty(machineName))
                {
                    allIns = ServiceController.GetServices();
                }
                else
                {
                    // A remote scan needs all three credential parts. If any is missing, the
                    // method returns an empty list without querying the remote machine.
                    if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password) &&
                        !string.IsNullOrEmpty(domain))
                    {
                        if (!LogonHelper.Impersonate(user, password, domain))
                        {
                            // The password is masked as "***" so it never reaches the log.
                            Logger.Warning(Properties.Resources.WARN_ACCOUNTLOGIN_ERR, user, "***", domain);
                            return bList;
                        }
                    }
                    else
                    {
                        return bList;
                    }

                    allIns = ServiceController.GetServices(machineName);
                }

                cancel.ThrowIfCancellationRequested();
                foreach (ServiceController svc in allIns)
                {
                    cancel.ThrowIfCancellationRequested();
                    // A failure reading one service's status or names is logged, and that service
                    // is skipped. The rest of the list is still scanned.
                    try
                    {
                        if (svc.Status == ServiceControllerStatus.Running)
                        {
                            // The named-instance prefix "MSSQL$" also has to have "SQL Server" in
                            // its display name. The default instance "MSSQLSERVER" is matched by
                            // its prefix alone.
                            if ((svc.ServiceName.StartsWith("MSSQL$") &&
                                 svc.DisplayName.Contains("SQL Server")) ||
                                svc.ServiceName.StartsWith("MSSQLSERVER"))
                            {
                                ServiceInstance inst = new ServiceInstance();
                                inst.Type = InstanceType.SqlServer;
                                inst.ComputerName = svc.MachineName;
                                // Only named instances carry a '$' suffix. For example,
                                // "MSSQL$SQLEXPRESS" gives Name "SQLEXPRESS", while for
                                // "MSSQLSERVER" Name is left unset here.
                                if (svc.ServiceName.Split('$').Length > 1)
                                    inst.Name = svc.ServiceName.Split('$')[1];
                                inst.ServiceName = svc.ServiceName;
                                bList.Add(inst);
                            }

                            if (svc.ServiceName.StartsWith("MSOLAP$") && svc.DisplayName.Contains("Analysis"))
                            {
                                ServiceInstance inst = new ServiceInstance();
                                inst.Type = InstanceType.SSAS;
                                inst.ComputerName = svc.MachineName;
                                // Indexing [1] cannot fail here, because the "MSOLAP$" prefix
                                // guarantees a '$' is present.
                                inst.Name = svc.ServiceName.Split('$')[1];
                                bList.Add(inst);
                            }

                            if (svc.ServiceName.StartsWith("ReportServer$") &&
                                svc.DisplayName.Contains("Reporting"))
                            {
                                ServiceInstance inst = new ServiceInstance();
                                inst.Type = InstanceType.SSRS;
                                inst.ComputerName = svc.MachineName;
                                inst.Name = svc.ServiceName.Split('$')[1];
                                bList.Add(inst);
                            }

                            // Integration Services is recorded without an instance name.
                            if (svc.ServiceName.StartsWith("MsDtsServer") && svc.DisplayName.Contains("Integration"))
                            {
                                ServiceInstance inst = new ServiceInstance();
                                inst.Type = InstanceType.SSIS;
                                inst.ComputerName = svc.MachineName;
                                bList.Add(inst);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                        continue;
                    }
                }

                foreach (ServiceInstance inst in bList)
                {
                    inst.MethodFlag = DiscoveryMethod.SCM;
                }

                // For a local scan, the computer name is replaced with the real host name, because
                // the controller's machine name for a local service is not necessarily the host
                // name.
                if (string.IsNullOrEmpty(machineName))
                {
                    foreach (ServiceInstance inst in bList)
                    {
                        inst.ComputerName = Environment.MachineName;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //just return what was found.
                return bList;
            }
            catch (Exception e)
            {
                Logger.Warning(Resources.WARN_SCMSCAN_ERR, e);
            }
            finally
            {
                // This checks the same conditions as the remote-credential branch, so it reverts
                // impersonation only on runs that went down that branch.
                if (!string.IsNullOrEmpty(machineName) && !string.IsNullOrEmpty(user) &&
                    !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(domain))
                {
                    LogonHelper.UnImpersonate();
                }
            }

            return bList;
        }
    }
}
