/*
 * Keeps one process-wide activation level in a static property, which reads as Community until
 * something sets it.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public static class ActivationVersionDoc
    {
        public enum DocActivationVersion
        {
            Community,
            Standard,
            Professional
        }

        public static DocActivationVersion DocVersion { get; set; }   
    }
}
