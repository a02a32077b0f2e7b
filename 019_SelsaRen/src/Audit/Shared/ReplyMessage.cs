/*
 * Carries the outcome of a request across the service contract: a typed message on success, or an
 * error text and stack trace on failure. Success depends only on FinishState, which the
 * parameterless constructor sets to Normal and SetError switches to Exception, so every failure
 * path here goes through SetError. The static Failure factories on both classes build failures,
 * and ConvertToBase and ConvertToGeneric rebuild a reply under another message type. They copy
 * either the message or the error pair. MessageId pairs a reply with the request it answers.
 */
using SelsaRen.Audit.Shared.Messages;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared
{
    [Serializable, DataContract]
    public class ReplyMessage<T> where T : CommMessageBase
    {
        #region Properties

        [DataMember]
        public string Error { get; set; }

        /// <summary>
        /// Joins Error and StackTrace, so with a null stack trace an Error of "x" gives "x - ".
        /// </summary>
        public string FailureReason
        {
            get
            {
                return string.Format("{0} - {1}", Error, StackTrace);
            }
        }

        [DataMember]
        public ProcessingFinishState FinishState { get; set; }

        [DataMember]
        public T Message { get; private set; }

        [DataMember]
        public string StackTrace { get; set; }

        public bool Success
        {
            get { return FinishState == ProcessingFinishState.Normal; }
        }

        /// <summary>
        /// Internal but still a DataMember, so the data contract serializer sends it; the server
        /// copies a request's id into it so the waiting sender can be found.
        /// </summary>
        [DataMember]
        internal Guid MessageId { get; set; }

        #endregion

        #region Public Functions

        #region Static constructors

        public static ReplyMessage<T> Failure(string error)
        {
            return new ReplyMessage<T>(error, null);
        }

        /// <summary>
        /// error is a composite format string, so literal braces in it must be doubled or
        /// string.Format throws.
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
            // E.g. error "Load failed" with ex.Message "disk full" gives Error "Load failed; (disk
            // full)" plus the exception's stack trace.
            return new ReplyMessage<T>(string.Format("{0}; ({1})", error, ex.Message), ex.StackTrace);
        }

        public static ReplyMessage<T> Failure(string error, string stackTrace)
        {
            return new ReplyMessage<T>(error, stackTrace);
        }

        #endregion

        public ReplyMessage<CommMessageBase> ConvertToBase()
        {
            if (this.Success)
            {
                return new ReplyMessage<CommMessageBase>(this.Message);
            }
            return new ReplyMessage<CommMessageBase>(this.Error, this.StackTrace);
        }

        /// <summary>
        /// On success the held message is cast to K, which throws InvalidCastException if it is not
        /// a K; on failure only Error and StackTrace are carried over.
        /// </summary>
        public ReplyMessage<K> ConvertToGeneric<K>()
            where K : T
        {
            if (this.Success)
            {
                return new ReplyMessage<K>((K)this.Message);
            }
            return new ReplyMessage<K>(this.Error, this.StackTrace);
        }

        public Exception GetFailureReasonAsException()
        {
            // Returns null when Error is null or empty even if FinishState is Exception, so a null
            // result does not by itself mean Success is true.
            if (!string.IsNullOrEmpty(this.Error))
            {
                return new Exception(this.FailureReason);
            }
            return null;
        }

        /// <summary>
        /// Gets the type of the target.
        /// </summary>
        public String GetTargetType()
        {
            if (this.Message != null)
                return this.Message.GetType().FullName;
            return "NULL";
        }

        public void SetError(Exception exc)
        {
            // A null exception leaves the reply unchanged.
            if (exc != null)
                this.SetError(exc.Message, exc.StackTrace);
        }

        /// <summary>
        /// None static function that sets object to Failure.
        /// </summary>
        public void SetError(string error, string stackTrace)
        {
            this.Error = error;
            this.StackTrace = stackTrace;
            this.FinishState = ProcessingFinishState.Exception;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the parameterless constructor first so that SetError's Exception state
        /// overwrites the default Normal.
        /// </summary>
        public ReplyMessage(string error, string stackTrace) : this()
        {
            SetError(error, stackTrace); 
        }

        public ReplyMessage(T message) : this()
        {
            this.Message = message;
        }

        public ReplyMessage(Exception ex) : 
            this(ex.Message, ex.StackTrace)
        {
        }

        public ReplyMessage()
        {
            this.FinishState = ProcessingFinishState.Normal;
        }

        #endregion
    }

    /// <summary>
    /// Non-generic shortcuts producing replies typed for CommMessageBase, for callers without a
    /// concrete message type.
    /// </summary>
    public class ReplyMessage
    {
        #region Static constructors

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

        /// <summary>
        /// A success with no message; GetTargetType on it returns "NULL".
        /// </summary>
        public static ReplyMessage<CommMessageBase> SignalSuccess()
        {
            return new ReplyMessage<CommMessageBase>();
        }

        #endregion
    }
}
