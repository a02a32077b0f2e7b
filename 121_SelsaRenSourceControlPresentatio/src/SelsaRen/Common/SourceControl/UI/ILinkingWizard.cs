// A page the linking wizard adds as a tab (the object filter, the script options), told of the development model
// chosen and saved when the wizard finishes.
using System;
using SelsaRen.Common.SC.Enums;

namespace SelsaRen.Common.SourceControl.UI
{
    public interface ILinkingWizard
    {
        EventHandler<DatabaseModel> DatabaseModelChanged { get; set; }

        void Save();
    }
}
