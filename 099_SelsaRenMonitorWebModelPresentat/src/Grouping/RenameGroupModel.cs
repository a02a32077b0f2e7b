/*
 * Request to rename an item, found by Guid, to a new name.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public class RenameGroupModel
    {
        public Guid Id { get; set; }
        public string NewName { get; set; }
    }
}
