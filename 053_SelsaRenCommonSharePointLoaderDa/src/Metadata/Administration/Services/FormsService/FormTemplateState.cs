/*
 * Ten template states with implicit values 0 to 9, Normal first. Adding a member mid-list shifts
 * every later value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService
{
    public enum FormTemplateState
    {
        Normal,
        Uploading,
        Quiescing,
        Quiesced,
        PendingConversion,
        Converting,
        Error,
        UploadFailed,
        Removing,
        Upgrading
    }
}
