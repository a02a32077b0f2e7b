/*
 * Produces split data as a single string, taking no arguments.
 */
namespace SelsaRen.DataDiff.Engine.Data
{
    internal delegate string ScriptSplittedData();
}
