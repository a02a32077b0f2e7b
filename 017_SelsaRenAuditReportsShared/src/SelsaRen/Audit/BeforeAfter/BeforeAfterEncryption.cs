/*
 * Holds one public string constant; because it is const, each referencing assembly copies the
 * value when it is compiled.
 */
namespace SelsaRen.Audit.BeforeAfter
{
    public static class BeforeAfterEncryption
    {
        public const string INITIALISE_STRING = "INITIALISE_STRING_PLACEHOLDER";
    }
}
