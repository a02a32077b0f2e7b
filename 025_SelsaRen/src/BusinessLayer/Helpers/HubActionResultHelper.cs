/*
 * Small extensions for HubActionResult replies: they fill in Result only when the code is OK, and
 * they create error results from a message or from a fixed unknown-error text.
 */
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.BusinessLayer.Helpers
{
    public static class HubActionResultHelper
    {
        /// <summary>
        /// Mutates and returns the same instance, so calls can be chained; a non-OK result keeps
        /// its Result.
        /// </summary>
        public static HubActionResult IfStatusOkAddSuccess(this HubActionResult actionResult)
        {
            if (actionResult.ResultCode == HubActionResultCode.OK)
            {
                actionResult.Result = PublicConsts.Success;
            }
            return actionResult;
        }

        /// <summary>
        /// This one returns nothing, and a non-OK result keeps its existing Result.
        /// </summary>
        public static void IfStatusOkAddToResult(this HubActionResult actionResult, object obj)
        {
            if (actionResult.ResultCode == HubActionResultCode.OK)
            {
                actionResult.Result = obj;
            }
        }

        public static HubActionResult ErrorAction(this string message)
        {
            return new HubActionResult(HubActionResultCode.Error, message);
        }

        public static HubActionResult UnknownErrorAction()
        {
            return new HubActionResult(HubActionResultCode.UnknownError, "Unknown server error.");
        }
    }
}
