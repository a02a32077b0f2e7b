/*
 * Exposes the shared options' general settings as a model that callers or subclasses can replace.
 */
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class GeneralOptionsViewModel
    {
        public virtual GeneralOptionsModel Model { get; set; } = NewApplicationOptions.Instance.General;
    }
}
