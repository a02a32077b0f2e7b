/*
 * Turns a System.Net.Mail SmtpStatusCode into a fixed English sentence for display. The sentences
 * are public string constants, and StatusCodeToMessage picks one through a switch in which each
 * case returns at once. Most codes map to the constant of the same name. GeneralFailure shares the
 * MustIssueStartTlsFirst text, and any code without its own case ends in the default branch, which
 * returns RETCODE_OK.
 */
using System.Net.Mail;

namespace SelsaRen.Audit.Shared.E_mail
{
    /// <summary>
    /// SMTP server status codes description values
    /// </summary>
    public static class SmtpStatusCodes
    {
        /// <summary>
        /// Because these strings are const, their values are copied into each assembly that reads
        /// them at compile time, so an edit here reaches another assembly only after that assembly
        /// is rebuilt.
        /// </summary>
        public const string RETCODE_SERVICE_READY = "The SMTP service is ready.";
		public const string RETCODE_SERVICE_CLOSING_TRANSMISSION_CHANNEL = "The SMTP service is closing the transmission channel.";
		/// <summary>
		/// Besides describing a successful send, this text is what StatusCodeToMessage returns from
		/// its default branch, so it is also the answer for any code the switch does not list.
		/// </summary>
		public const string RETCODE_OK = "The email was successfully sent to the SMTP service.";
		public const string RETCODE_USER_NOT_LOCAL_WILL_FORWARD = "The user mailbox is not located on the receiving server; the server forwards the e-mail.";
		public const string RETCODE_CANNOT_VERIFY_USER_WILL_ATTEMPT_DELIVERY = "The commands were sent in the incorrect sequence.";
		public const string RETCODE_START_MAIL_INPUT = "The SMTP service is ready to receive the e-mail content.";
		public const string RETCODE_SERVICE_NOT_AVAILABLE = "The SMTP service is not available; the server is closing the transmission channel.";
		public const string RETCODE_MAILBOX_BUSY = "The destination mailbox is in use.";
		/// <summary>
		/// Returned for LocalErrorInProcessing; it names possible causes, a failed reverse lookup
		/// of the client address or the client domain being flagged as an open relay or spam
		/// source.
		/// </summary>
		public const string RETCODE_LOCAL_ERROR_IN_PROCESSING = "The SMTP service cannot complete the request. This error can occur if the client's IP address cannot be resolved (that is, a reverse lookup failed). You can also receive this error if the client domain has been identified as an open relay or source for unsolicited e-mail (spam). For details, see RFC 2505, which is available at http://www.ietf.org.";
		public const string RETCODE_INSUFFICIENT_STORAGE = "The SMTP service does not have sufficient storage to complete the request.";
		public const string RETCODE_COMMAND_UNRECOGNIZED = "The SMTP service does not recognize the specified command.";
		public const string RETCODE_COMMAND_PARAMETER_NOT_IMPLEMENTED = "The SMTP service does not implement the specified command parameter.";
		public const string RETCODE_COMMAND_NOT_IMPLEMENTED = "The SMTP service does not implement the specified command.";
		public const string RETCODE_BAD_COMMAND_SEQUENCE = "The commands were sent in the incorrect sequence.";
		/// <summary>
		/// Shown for both MustIssueStartTlsFirst and GeneralFailure, because the switch stacks
		/// those two labels on one return; it gives the user a hint rather than a description of
		/// the code.
		/// </summary>
		public const string RETCODE_MUST_ISSUE_START_TLS_FIRST = "Please check SMTP settings.";
		public const string RETCODE_CLIENT_NOT_PERMITTED = "The client was not authenticated or is not allowed to send mail using the specified SMTP host.";
		public const string RETCODE_MAILBOX_UNAVAILABLE = "The destination mailbox was not found or could not be accessed.";
		public const string RETCODE_USER_NOT_LOCAL_TRY_ALTERNATE_PATH = "The user mailbox is not located on the receiving server. You should resend using the supplied address information.";
		public const string RETCODE_EXCEEDED_STORAGE_ALLOCATION = "The message is too large to be stored in the destination mailbox.";
		public const string RETCODE_MAILBOX_NAME_NOT_ALLOWED = "The syntax used to specify the destination mailbox is incorrect.";
		public const string RETCODE_TRANSACTION_FAILED = "The transaction failed.";
		public const string RETCODE_HELP_MESSAGE = "A Help message was returned by the service.";
		public const string RETCODE_SYSTEM_STATUS = "A system status or system Help reply.";
		public const string RETCODE_SYNTAX_ERROR = "The syntax used to specify a command or parameter is incorrect.";

        /// <summary>
        /// Convert system defined <see cref="SmtpStatusCode"/> enumeration to user friendly description message.
        /// </summary>
        /// <param name="statusCode">The status code <see cref="SmtpStatusCode"/> </param>
        /// <returns>System description message.</returns>
        public static string StatusCodeToMessage(SmtpStatusCode statusCode)
        {
            // Switching on the enum value means an integer cast to SmtpStatusCode that matches no
            // named member still reaches the default branch instead of throwing. Example:
            // StatusCodeToMessage(SmtpStatusCode.MailboxBusy) matches its case and returns "The
            // destination mailbox is in use."
            switch (statusCode)
            {
                case SmtpStatusCode.CannotVerifyUserWillAttemptDelivery:
                    return RETCODE_BAD_COMMAND_SEQUENCE;
                    
                case SmtpStatusCode.HelpMessage:
                    return RETCODE_HELP_MESSAGE;
                   
                case SmtpStatusCode.ServiceClosingTransmissionChannel:
                    return RETCODE_SERVICE_CLOSING_TRANSMISSION_CHANNEL;
                    
                case SmtpStatusCode.UserNotLocalWillForward:
                    return RETCODE_USER_NOT_LOCAL_WILL_FORWARD;
                    
                    case SmtpStatusCode.BadCommandSequence:
                    return RETCODE_BAD_COMMAND_SEQUENCE;
                    
                case SmtpStatusCode.ClientNotPermitted:
                    return RETCODE_CLIENT_NOT_PERMITTED;
                    
                case SmtpStatusCode.CommandNotImplemented:
                    return RETCODE_COMMAND_NOT_IMPLEMENTED;
                    
                case SmtpStatusCode.CommandParameterNotImplemented:
                    return RETCODE_COMMAND_PARAMETER_NOT_IMPLEMENTED;
                    
                case SmtpStatusCode.CommandUnrecognized:
                    return RETCODE_COMMAND_UNRECOGNIZED;
                    
                case SmtpStatusCode.ExceededStorageAllocation:
                    return RETCODE_EXCEEDED_STORAGE_ALLOCATION;
                    
                // GeneralFailure has no return of its own and falls into the next label, so it
                // yields the same settings hint as MustIssueStartTlsFirst.
                case SmtpStatusCode.GeneralFailure:
                case SmtpStatusCode.MustIssueStartTlsFirst:
                    return RETCODE_MUST_ISSUE_START_TLS_FIRST;
                    
                case SmtpStatusCode.InsufficientStorage:
                    return RETCODE_INSUFFICIENT_STORAGE;
                    
                case SmtpStatusCode.LocalErrorInProcessing:
                    return RETCODE_LOCAL_ERROR_IN_PROCESSING;
                    
                case SmtpStatusCode.MailboxBusy:
                    return RETCODE_MAILBOX_BUSY;
                    
                case SmtpStatusCode.MailboxNameNotAllowed:
                    return RETCODE_MAILBOX_NAME_NOT_ALLOWED;
                    
                case SmtpStatusCode.MailboxUnavailable:
                    return RETCODE_MAILBOX_UNAVAILABLE;
                    
                case SmtpStatusCode.ServiceNotAvailable:
                    return RETCODE_SERVICE_NOT_AVAILABLE;
                    
                // SyntaxError and CommandUnrecognized get separate texts, so a caller can tell a
                // badly formed command or parameter from a command the server does not know.
                case SmtpStatusCode.SyntaxError:
                    return RETCODE_SYNTAX_ERROR;
                    
                case SmtpStatusCode.TransactionFailed:
                    return RETCODE_TRANSACTION_FAILED;
                    
                case SmtpStatusCode.UserNotLocalTryAlternatePath:
                    return RETCODE_USER_NOT_LOCAL_TRY_ALTERNATE_PATH;
                    
                // Reached by SmtpStatusCode.Ok and by every other value with no case above, for
                // example ServiceReady or StartMailInput, all of which return RETCODE_OK.
                default:
                    return RETCODE_OK;
            }
        }
                
    }
}
