/*
 * Decides, for each exception, whether a failure is dropped silently, logged and reported, or also
 * rethrown, based on two static switches that all callers share. When the first switch is on, SMO
 * exceptions of the listed compatibility-related kinds return early. Every other exception is
 * logged, passed to the root Loader of the sender's object tree, and rethrown only when
 * suppression is off. With both switches at their defaults, callers such as the script generator
 * never see an exception from here.
 */
using SelsaRen.Common.Logging;
using System;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Controls enchanced exception handling
    /// </summary>
    public class ExceptionHandler
    {
        public static bool IgnoreSMOInternalCompatabilityExceptions { get; set; } = true; 
        public static bool SupressExceptions { get; set; } = true;
        /// <summary>
        /// Sender must have a top-level parent that is a Loader, because every exception that is
        /// not filtered out is reported to it before the suppression check.
        /// </summary>
        public static void Handle(Exception Ex, SqlObjectBase Sender)
        {
            if (Ex is Microsoft.SqlServer.Management.Smo.SmoException)
            {
                Microsoft.SqlServer.Management.Smo.SmoExceptionType type = (Ex as Microsoft.SqlServer.Management.Smo.SmoException).SmoExceptionType;
                // Ignored SMO kinds also skip logging and notification, so nothing records them
                // anywhere.
                if (IgnoreSMOInternalCompatabilityExceptions == true)
                {
                    switch (type)
                    {
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.PropertyNotSetException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.UnknownPropertyException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.InvalidVersionSmoOperationException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.PropertyCannotBeRetrievedException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.InternalSmoErrorException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.FailedOperationException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.UnsupportedVersionException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.PropertyWriteException:
                        case Microsoft.SqlServer.Management.Smo.SmoExceptionType.UnsupportedEngineEditionException:
                            {
                                //SMO programattically test for exceptions and take action, should be handled further up by the owner
                                return;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            SelsaRen.Common.Logging.Logger.Exception(Ex);
            (Sender.GetTopLevelParent() as Loader).NotifyException(Ex, Sender);
            if (SupressExceptions == false)
            {
                throw Ex;
            }
        }
    }
}
