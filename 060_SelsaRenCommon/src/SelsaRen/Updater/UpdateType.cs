namespace SelsaRen.Updater
{
    // The update type
    public enum UpdateType
    {
        /// <summary>
        /// Values rise from Patch to Major, so comparing values ranks releases by scale.
        /// </summary>
        Patch,
        Minor,
        Major,
    }
}
