/*
 * Declares a callback type that takes a message string and returns a string.
 */
namespace SelsaRen.Common.Documenter
{
    public delegate string GetConnectionOptions(string message);
}
