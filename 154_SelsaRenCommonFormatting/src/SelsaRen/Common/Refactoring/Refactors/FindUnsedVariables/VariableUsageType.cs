/*
 * Kinds of variable usage event, numbered from 1 with no zero member: end markers for statements,
 * branches, loops and blocks take 1 to 6, begin markers 7 to 12, then declare, get, set and return
 * uses.
 */
namespace SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables
{
  internal enum VariableUsageType
  {
    EndComplexStatement = 1,
    EndThen             = 2,
    EndElse             = 3,
    EndIf               = 4,
    EndWhile            = 5,
    EndBlock            = 6,
    BeginComplexStatement = 7,
    /// <summary>
    /// The begin markers run in a different order from the end markers, so EndX is not always
    /// BeginX minus 6: EndIf is 4 but BeginIf is 8.
    /// </summary>
    BeginIf               = 8,
    BeginThen             = 9,
    BeginElse             = 10,
    BeginWhile            = 11,
    BeginBlock            = 12,
    Declare               = 13,
    Get                   = 14,
    Set                   = 15,
    Return                = 16,
    GetSetOrGet           = 17
  }
}
