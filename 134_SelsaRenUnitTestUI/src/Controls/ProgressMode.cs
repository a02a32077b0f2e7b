namespace SelsaRen.UnitTest.UI.Controls
{
    /// <summary>
    /// How the progress panel shows progress
    /// </summary>
    public enum ProgressMode
    {
        Infinite,
        Percent
    }
}
