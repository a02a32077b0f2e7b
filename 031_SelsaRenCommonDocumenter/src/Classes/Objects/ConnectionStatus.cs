/*
 * Gives a three-way connection outcome; Success is zero and is therefore the default value.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public enum ConnectionStatus
    {
        Success = 0,
        Fail = 1,
        Incompatible = 2
    }
}
