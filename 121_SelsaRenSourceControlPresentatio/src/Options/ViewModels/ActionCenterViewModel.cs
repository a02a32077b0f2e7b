/*
 * Exposes the shared options' action center settings as a model that callers or subclasses can
 * replace.
 */
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
    public class ActionCenterViewModel
    {
        public virtual OptionsActionCenter Model { get; set; } = NewApplicationOptions.Instance.ActionCenter;
    }
}
