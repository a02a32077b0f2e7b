using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Archive
{
    public class ArchivingViewModel : BaseViewModel<ArchivingViewModel>
    {
        /// <summary>
        /// Starts the archiving.
        /// </summary>
        /// <returns></returns>
        public string StartArchiving()
        {
            ArchivingInProgess = true;
            // Blocks the calling thread until the backend replies or the wait ends; 300000
            // milliseconds is five minutes.
            var reply = SendMessage(new CommStartArchiving(), 300000);
            // The flag is reset only after a reply is returned; it never raises a change
            // notification here, so bound views are not updated by it.
            ArchivingInProgess = false;
            // Returns null on success and the backend error text on failure.
            if (reply.Success == false)
            {
                return reply.Error;
            }
            return null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [archiving in progess].
        /// </summary>
        /// <value>
        /// <c>true</c> if [archiving in progess]; otherwise, <c>false</c>.
        /// </value>
        public bool ArchivingInProgess { get; set; }
    }
}
