using System;
using System.Collections.Generic;

namespace SelsaRen.Trigger.Utility.CLI
{
    /// <summary>
    /// Switch data: the value(s) given to a switch on the command line
    /// </summary>
    public class SwitchData
    {
        private List<String> arguments = new List<String>();

        /// <summary>
        /// First value of the switch (empty when the switch has no value)
        /// </summary>
        public String Argument
        {
            get { return arguments.Count > 0 ? arguments[0] : String.Empty; }
        }

        /// <summary>
        /// All values of the switch (a value list is separated by ';')
        /// </summary>
        public List<String> Arguments
        {
            get { return arguments; }
        }
    }
}
