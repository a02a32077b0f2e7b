/*
 * Holds an alert action profile with its actions. They are split into the displayed grid and the
 * pending add, update and delete sets.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertActionProfileViewModel
    {
        public AlertActionProfileViewModel()
        {
            // Only the grid list is created here; the add, update and delete lists stay null until
            // a caller assigns them.
            AlertActionGridList = new List<AlertActionModel>();
        }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<AlertActionModel> AlertActionGridList { get; set; }
        public List<AlertActionModel> AddActionList { get; set; }
        public List<AlertActionModel> UpdateActionList { get; set; }
        public List<Guid> DeleteActionList { get; set; }
    }
}
