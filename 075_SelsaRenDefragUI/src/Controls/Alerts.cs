/*
 * A named list of alert view models, which can start empty or be filled from an existing sequence.
 */
using System.Collections.Generic;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Collection of <see cref="AlertViewModel"/> items
    /// </summary>
    internal class Alerts : List<AlertViewModel>
    {
        /// <summary>
        /// Copies the given items in their order; a null collection throws.
        /// </summary>
        public Alerts(IEnumerable<AlertViewModel> collection) : base(collection)
        {
        }

        public Alerts()
        {
        }
    }
}
