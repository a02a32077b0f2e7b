/*
 * Fetches help text for a tooltip name through the monitor communication layer; if that call
 * throws, it logs the exception message and returns an empty string.
 */
using SelsaRen.Common.Logging;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using System;

namespace SelsaRen.BusinessLayer.Managers
{
    public class TooltipManager : ITooltipManager
    {
        /// <summary>
        /// Get tooltip content based on the name
        /// </summary>
        /// <param name="name">Tooltip name</param>
        public string GetTooltipContent(string name)
        {
            string content = string.Empty;
            try
            {
                content = Communication.Invoke.GetHelpText(name);
            }
            catch (Exception ex)
            {
                // The exception is swallowed and only its message is logged, so callers cannot
                // tell a failed lookup from empty help text.
                Logger.Error("Error while getting tooltip content: {0}", ex.Message);
            }

            return content;
        }
    }
}
