using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;

using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
     /// <summary>
     /// This class aligns the given terminals to one column by padding them with spaces. It uses
     /// the same rules as the smart indent task but keeps no record of the padding.
     /// </summary>
     internal class AlignTerminalPostIndentTask : PostProcessIndentTask
     {
          /// <summary>Each token is located on a new line(optimally,
          /// but not required) before this indent apllied</summary>
          private readonly List<TerminalToken> terminals;

          /// <summary>
          /// Align terminal indent constructor.
          /// </summary>
          /// <param name="tokens">Token list where each of tokens should be start from a new line</param>
          internal AlignTerminalPostIndentTask(IEnumerable<TerminalToken> tokens)
          {
               terminals = new List<TerminalToken>(tokens);
          }
          /// <summary>Post indent task executer. Do not called directly.</summary>
          /// <param name="options">options - post processing options</param>
          internal override void Execute(FormattingOptions options)
          {
               // An empty list and terminals sharing a line both leave the text unchanged.
               if(terminals.Count == 0)
                    return;

               // For case when only first declaration will be indented
               if(false == CheckTerminals())
                    return;

               List<int> lengths = new List<int>();
               int max=0;
               foreach(TerminalToken tt in terminals)
               {
                    int length = SqlFormatterHelper.GetLengthFromBeginStringWithTab(tt, options.GeneralSpaceCountInTab);
                    lengths.Add(length);
                    max = Math.Max(length,max);
               }

               for(int i=0;i<terminals.Count;i++)
               {
                    // The padding brings every terminal to the largest column. For example, 5 and
                    // 9 give 4 and 0 added spaces.
                    terminals[i].PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, max-lengths[i]));
               }
          }

          /// <summary>
          /// Internal function check if all terminals is not located in one line, in that case do not do indent.
          /// </summary>
          private bool CheckTerminals()
          {
               if(terminals.Count > 0)
               {
                    //Copy from list becouse all elements will be removed from the list, but main list still need.
                    List<TerminalToken> terminalTokens = new List<TerminalToken>(terminals);

                    terminalTokens.Sort(new TerminalComparerByPosition());

                    //each terminal consider as a previous token for other. loop to end always because of that.
                    TerminalToken terminalPrev = terminalTokens[0].NextTerminal;
                    bool onNewLine = true;

                    //Because of terminalPrev is a next from first letters in sorted list.
                    terminalTokens.RemoveAt(0);

                    for(; null != terminalPrev && terminalTokens.Count > 0; terminalPrev = terminalPrev.NextTerminal)
                    {
                         if(SqlFormatterHelper.IsTerminalOnNewLine(terminalPrev))
                              onNewLine = false;

                         if(terminalTokens.Remove(terminalPrev))
                         {
                              // A target found with no line break since the previous match shares
                              // that line, and then nothing is aligned.
                              if(onNewLine == true)
                                   return false;
                              
                              onNewLine = true;
                         }
                    }
               }
               return true;
          }

          #region IComparer<TerminalToken>
          /// <summary>
          /// Compares terminals by position.
          /// </summary>
          class TerminalComparerByPosition : IComparer<TerminalToken>
          {
               public int Compare(TerminalToken x, TerminalToken y)
               {
                    if(null == x)
                         throw new ArgumentNullException("x");
                    if(null == y)
                         throw new ArgumentNullException("y");
                    return x.Location.Position.CompareTo(y.Location.Position);
               }
          }
          #endregion
     }
}
