/*
 * Carries the outcome of a hub action as a result code plus an optional payload object. Static
 * helpers pair a code with a message text, and the Serializable mark lets instances be serialized.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
	[Serializable]
	public class HubActionResult
	{
		private HubActionResultCode m_actionResultCode;
		private object m_actionResultObject;

		/// <summary>
		/// A result built with no arguments reports UnknownError and has a null Result until the
		/// setters change them.
		/// </summary>
		public HubActionResult()
		{
			this.m_actionResultCode = HubActionResultCode.UnknownError;
		}

		public HubActionResult(HubActionResultCode code, object result)
		{
			this.m_actionResultCode = code;
			this.m_actionResultObject = result;
		}

		/// <summary>
		/// The cast to object sends the call to the (code, object) constructor; without it, the
		/// string overload would resolve to itself.
		/// </summary>
		public HubActionResult(HubActionResultCode code, string Message) : this(code, (object)Message)
		{
		}

		public HubActionResult(HubActionResultCode code)
		{
			this.m_actionResultCode = code;
			this.m_actionResultObject = null;
		}

		public HubActionResultCode ResultCode {
			get { return m_actionResultCode; }
			set { m_actionResultCode = value; }
		}

		public object Result {
			get { return m_actionResultObject; }
			set { m_actionResultObject = value; }
		}

		public static HubActionResult Error(string errorText)
		{
            return new HubActionResult(HubActionResultCode.Error, errorText);
		}

		public static HubActionResult Success(string text = "Success")
		{
			return new HubActionResult(HubActionResultCode.OK);
		}

		public static HubActionResult SendingSuccess(string text)
		{
			return new HubActionResult(HubActionResultCode.OK, text);
		}


		public static HubActionResult SuccessOrError(bool condition, string error)
		{
			if (condition) return Success();
			return Error(error);
		}

		public static HubActionResult UnknownError(string errorText)
		{
            return new HubActionResult(HubActionResultCode.UnknownError, errorText);
		}
	}
}
