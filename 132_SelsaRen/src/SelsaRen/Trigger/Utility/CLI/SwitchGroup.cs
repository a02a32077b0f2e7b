using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Trigger.Utility.CLI
{
    /// <summary>
    /// Switch group: the switches that may be given together
    /// </summary>
    public class SwitchGroup
    {
        private List<Int32> switchCodes = new List<Int32>();

        /// <summary>
        /// Creates a switch group
        /// </summary>
        /// <param name="code">Group code</param>
        /// <param name="description">Description shown in the help</param>
        /// <param name="switchCodes">Codes of the switches the group accepts</param>
        public SwitchGroup(Int32 code, String description, params Int32[] switchCodes)
        {
            Code = code;
            Description = description;
            this.switchCodes.AddRange(switchCodes);
        }

        public Int32 Code { get; private set; }
        public String Description { get; private set; }

        /// <summary>
        /// Fills the list with the codes of the switches this group accepts
        /// </summary>
        /// <returns>False when one of the group's switches is not registered</returns>
        public Boolean AllowSwitches(ref SortedList switches)
        {
            foreach (Int32 code in switchCodes)
            {
                if (!SwitchManager.ItemExist(code))
                {
                    return false;
                }
                switches[code] = SwitchManager.Item(code);
            }
            return true;
        }

        /// <summary>
        /// Returns the help text of the group
        /// </summary>
        public String HelpString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Description);
            foreach (Int32 code in switchCodes)
            {
                sb.Append(Environment.NewLine);
                sb.Append(SwitchManager.Item(code).HelpString());
            }
            return sb.ToString();
        }
    }
}
