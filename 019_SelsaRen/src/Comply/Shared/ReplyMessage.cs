/*
 * Carries the result of processing a request: either a typed payload or an error text with a stack
 * trace. Success is read only from FinishState. Every constructor chains to the parameterless one,
 * which sets Normal, and SetError switches the state to Exception. The generic class and the
 * non-generic ReplyMessage both offer static Failure factories, the latter fixed to
 * CommMessageBase, and the conversion methods rebuild a reply under another type parameter.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared
{
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    [DataContract]
    public class ReplyMessage<T> where T : CommMessageBase
    {
        /// <summary>
        /// this() first sets Normal, then SetError overwrites it, so the finished object always
        /// reports failure.
        /// </summary>
        public ReplyMessage(string error, string stackTrace)
            : this()
        {
            SetError(error, stackTrace);
        }

        public ReplyMessage(T message)
            : this()
        {
            Message = message;
        }

        /// <summary>
        /// ex must not be null, since its Message is read before the body runs.
        /// </summary>
        public ReplyMessage(Exception ex)
            :this(ex.Message, ex.StackTrace)
        {
        }
        
        public ReplyMessage()
        {
            FinishState = ProcessingFinishState.Normal;
        }

        /// <summary>
        /// Only the payload or the error pair is copied. MessageId is not carried over, and any
        /// non-Normal FinishState comes out as Exception.
        /// </summary>
        public ReplyMessage<CommMessageBase> ConvertToBase()
        {
            return Success 
                ? new ReplyMessage<CommMessageBase>((CommMessageBase)Message)
                : new ReplyMessage<CommMessageBase>(Error, StackTrace);
        }

        /// <summary>
        /// The cast throws InvalidCastException when a non-null payload is not a K. A null payload
        /// passes through as null.
        /// </summary>
        public ReplyMessage<K> ConvertToGeneric<K>() where K : T
        {
            return Success
                ? new ReplyMessage<K>((K)(object)Message)
                : new ReplyMessage<K>(Error, StackTrace);
        }

        [DataMember]
        internal Guid MessageId { get; set; }

        public bool Success
        {
            get
            {
                return FinishState == ProcessingFinishState.Normal;
            }
        }

        [DataMember]
        public ProcessingFinishState FinishState { get; set; }

        [DataMember]
        public string Error { get; set; }

        [DataMember]
        public string StackTrace { get; set; }

        public string FailureReason
        {
            get
            {
                // Null parts format as empty, so Error "Timeout" with no stack trace gives
                // "Timeout - ".
                return string.Format("{0} - {1}", Error, StackTrace);
            }
        }

        [DataMember]
        public T Message { get; private set; }

        public static ReplyMessage<T> Failure(string error)
        {
            return new ReplyMessage<T>(error, null);
        }

        /// <summary>
        /// error is a composite format string, so literal braces in it must be doubled or Format
        /// throws.
        /// </summary>
        public static ReplyMessage<T> Failure(string error, params object[] args)
        {
            return new ReplyMessage<T>(string.Format(error, args), null);
        }

        public static ReplyMessage<T> Failure(Exception ex)
        {
            return new ReplyMessage<T>(ex.Message, ex.StackTrace);
        }

        public static ReplyMessage<T> Failure(string error, Exception ex)
        {
            // An error of "Save failed" with exception message "Disk full" becomes "Save failed;
            // (Disk full)".
            return new ReplyMessage<T>(string.Format("{0}; ({1})", error, ex.Message), ex.StackTrace);
        }

        public static ReplyMessage<T> Failure(string error, string stackTrace)
        {
            return new ReplyMessage<T>(error, stackTrace);
        }

        public Exception GetFailureReasonAsException()
        {
            // The test is on Error, not FinishState, so a failure with an empty error text yields
            // null here.
            if (!string.IsNullOrEmpty(Error))
            {
                return new Exception(FailureReason);
            }
            return null;
        }

        public void SetError(Exception exc)
        {
            // A null exception is ignored and leaves the state unchanged.
            if (exc != null)
            {
                SetError(exc.Message, exc.StackTrace);
            }
        }

        public void SetError(string error, string stackTrace)
        {
            Error = error;
            StackTrace = stackTrace;
            FinishState = ProcessingFinishState.Exception;
        }

        public string GetTargetType()
        {
            // Failure replies usually have no payload and return the literal "NULL".
            return (this.Message != null)
                ? Message.GetType().FullName
                : "NULL";
        }
    }
 
    public class ReplyMessage
    {
        /// <summary>
        /// The reply has no payload and FinishState Normal, so Success is true.
        /// </summary>
        public static ReplyMessage<CommMessageBase> SignalSuccess()
        {
            return new ReplyMessage<CommMessageBase>();
        }

        public static ReplyMessage<CommMessageBase> Failure(string error)
        {
            return new ReplyMessage<CommMessageBase>(error, null);
        }

        public static ReplyMessage<CommMessageBase> Failure(string error, params object[] args)
        {
            return new ReplyMessage<CommMessageBase>(string.Format(error, args), null);
        }

        public static ReplyMessage<CommMessageBase> Failure(Exception ex)
        {
            return new ReplyMessage<CommMessageBase>(ex.Message, ex.StackTrace);
        }

        public static ReplyMessage<CommMessageBase> Failure(string error, Exception ex)
        {
            return new ReplyMessage<CommMessageBase>(string.Format("{0}; ({1})", error, ex.Message), ex.StackTrace);
        }

        public static ReplyMessage<CommMessageBase> Failure(string error, string stackTrace)
        {
            return new ReplyMessage<CommMessageBase>(error, stackTrace);
        }
    }
}
