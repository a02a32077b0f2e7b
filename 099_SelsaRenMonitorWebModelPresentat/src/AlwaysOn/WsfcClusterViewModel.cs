/*
 * Describes a cluster by Guid and name; its quorum type and state are display strings that start
 * at GuiStrings.NA rather than null.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Properties;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class WsfcClusterViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string QuorumType { get; set; } = GuiStrings.NA;
        public string QuorumState { get; set; } = GuiStrings.NA;
    }
}
