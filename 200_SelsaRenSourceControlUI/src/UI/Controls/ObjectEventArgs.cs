// The arguments of the action center's "open in a new query window" event (the commit-page object the user picked).
using System;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(CommitPageObject commitPageObject)
        {
            CommitPageObject = commitPageObject;
        }

        public CommitPageObject CommitPageObject { get; }
    }
}
