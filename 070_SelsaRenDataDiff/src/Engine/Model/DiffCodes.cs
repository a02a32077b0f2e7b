/*
 * Outcome codes for a comparison; the default, Undefined, is 0.
 */
namespace SelsaRen.DataDiff.Engine.Model
{
    public enum DiffCodes
    {
        Undefined = 0,
        NotEqual,
        InTargetOnly,
        InMasterOnly,
        Equal,
        NotCompared		
    }
}
