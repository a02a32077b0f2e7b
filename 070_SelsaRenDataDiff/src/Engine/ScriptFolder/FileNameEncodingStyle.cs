/*
 * Chooses how file names are encoded: Default (0) or Tfs (1).
 */
namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    public enum FileNameEncodingStyle
    {
        Default,
        Tfs
    }
}
