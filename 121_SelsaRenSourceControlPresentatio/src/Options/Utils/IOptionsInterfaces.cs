/*
 * Interfaces that options pages implement to react to cancel or to explicit save.
 */
namespace SelsaRen.SourceControl.Presentation.Options.Utils
{
    public interface ICancelOptions
    {
        void OnCancel();
    }
    
    public interface IManualUpdateOptions
    {
        void Save();
    }
}
