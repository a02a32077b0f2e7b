/*
 * Holds a list of SnmpTrapModel entries, created empty by the constructor.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.SnpmTrap
{
    public class SnmpTrapViewModel
    {
        public List<SnmpTrapModel> SnmpTraps { get; set; }

        public SnmpTrapViewModel()
        {
            SnmpTraps = new List<SnmpTrapModel>();
        }
    }
}
