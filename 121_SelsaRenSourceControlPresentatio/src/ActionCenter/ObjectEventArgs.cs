// The action center's event data naming one of its rows.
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
