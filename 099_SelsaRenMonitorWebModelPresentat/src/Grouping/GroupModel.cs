/*
 * Bundles a list of grouping changes with an options model; neither is created by default.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Options;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public class GroupModel
    {
        public List<GroupingChanges> Changes { get; set; }
        public OptionsModel OptionsModel { get; set; }
    }
}
