using System.IO;
using SelsaRen.Common.MergeDiff.Utils;
using Xunit;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace MergeDiff.Tests
{
    public class MergeToolHelperTests
    {
        [Fact]
        public void ResolveMergeToolPath_StoredPathWinsWhileTheFileExists()
        {
            var tool = Path.GetTempFileName();
            try
            {
                MergeToolSettings.KDiffPath = tool;
                Assert.Equal(tool, MergeToolHelper.ResolveMergeToolPath(MergeTool.KDiff));

                File.Delete(tool);
                Assert.Equal(string.Empty, MergeToolHelper.ResolveMergeToolPath(MergeTool.KDiff));
                Assert.Equal(string.Empty, MergeToolHelper.ResolveMergeToolPath(MergeTool.Integrated));
            }
            finally
            {
                MergeToolSettings.KDiffPath = null;
                File.Delete(tool);
            }
        }
    }
}
