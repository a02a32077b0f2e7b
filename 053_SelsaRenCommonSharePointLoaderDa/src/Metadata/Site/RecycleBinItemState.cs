/*
 * Recycle stages: InvalidStage is 0 and the default, then the first stage is 1 and the second is
 * 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum RecycleBinItemState
    {
        InvalidStage = 0,

        FirstStageRecycleBin = 1,

        SecondStageRecycleBin = 2
    }

}
