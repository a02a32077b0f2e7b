/*
 * Declares an assembly-internal delegate type that receives one string tag and returns nothing.
 */
namespace SelsaRen.DataDiff.Engine
{
    delegate void TagsEventHandler(string tag);
}
