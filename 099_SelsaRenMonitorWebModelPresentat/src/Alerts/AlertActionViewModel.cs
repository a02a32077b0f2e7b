/*
 * Wraps the dropdown choices for alert actions; the constructor creates the list empty so items
 * can be added without a null check.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertActionViewModel
    {
        public AlertActionViewModel()
        {
            ActionList = new List<BaseDropdownModel>();
        }

        public List<BaseDropdownModel> ActionList { get; set; }
    }
}
