/*
 * Request to add a group by name under a parent group Guid.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public class AddingGroupModel
    {
        public string Name { get; set; }
        public Guid ParentGroupId { get; set; }
    }
}
