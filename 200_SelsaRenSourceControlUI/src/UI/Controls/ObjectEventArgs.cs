// Missing from the first commit: the arguments of the action center's "open in a new query window" event, written from its handler (the commit-page object the user picked).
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
