// Missing from the first commit: the action center's event data naming one of its rows, written from its callers
// (the action center, the migration scripts it opens).
using System;
using SelsaRen.SourceControl.Domain.ActionCenter;

namespace SelsaRen.SourceControl.Presentation.ActionCenter
{
    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(ActionCenterObject actionCenterObject)
        {
            ActionCenterObject = actionCenterObject;
        }

        public ActionCenterObject ActionCenterObject { get; }
    }
}
