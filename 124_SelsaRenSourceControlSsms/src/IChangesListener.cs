namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// Represents an interface for the class for listening changes from the Visual 
    /// Studio shell change manager.
    /// </summary>
    public interface IChangesListener
    {
        /// <summary>
        /// Enables or disables listening for the changes.
        /// </summary>
        /// <param name="listenForChanges">Flag whether to listen for changes or not.</param>
        void SetChangesListenerState(bool listenForChanges);
    }
}
