/*
 * Three modes numbered 0 to 2. Quiescing is 1 here but 2 in FormTemplateState.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService
{
    public enum QuiesceMode
    {
        Normal,
        Quiescing,
        Quiesced
    }
}
