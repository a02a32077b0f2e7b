using System;
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
     ///<summary>This class is used to perform "smart" indent tag where connnection of the tag
     ///with nested tags could be specified.For example:</summary>
     ///<remarks>[indetTag1 [indentTag2]] - if tags applied in such combination as tag1 and tag2
     ///are bounded (if tag2 will be removed tag1 will also be removed) the idnent wll
     ///first applied for tag2 then for tag1 and how result we will have space placed between
     ///classes part and attributes part. If tags will be applied [indetTag1 [indentTag2] ] that tags 
     ///are not bounded and space between class substriptions will be included.</remarks>
     internal class SamrtIndentPostIndentTask : PostProcessIndentTask
     {
          /// <summary>
          /// A collection of tokens that identifes the lines on which indents should be applied.
          /// The source token is the parent token which have a child tokens that should be indented.
          /// Example:
          /// var <token1>Val1, <token2>Val2
          /// </summary>
          private readonly List<Token> m_tokens;
          
          /// <summary>
          /// A terminal collection that must be alligned.[out]
          /// </summary>
          private readonly List<TerminalToken> m_terminals;

          /// <summary>
          /// A token which holds the token collection.
          /// </summary>
          private readonly Token m_parentToken;

          /// <summary>
          /// Cache the last terminal from the parent.
          /// </summary>
          private readonly TerminalToken m_lastTerminalInParent;

          /// <summary>
          ///Contains an applied alignment for each relevant terminal on a separated line.
          /// </summary>
          private List<int>m_appliedIndents;

          /// <summary>
          /// Smart indent constructor.
          /// </summary>
          /// <param name="parentToken">This is used to determines whether the size of the code
          /// will be signed as a valid "indented line".If the size of the line is smaller than this token,
          /// that line will not be considered as "indent line"</param>
          /// <param name="tokens">Token list where each of tokens should be start from a new line</param>
          internal SamrtIndentPostIndentTask(Token parentToken,IEnumerable<Token> tokens)
          {
               // The token sequence is copied once, so later changes to the caller's collection do
               // not affect this task.
               m_tokens = new List<Token>(tokens);
               m_parentToken = parentToken;
               // The rightmost non-comment terminal is cached for a nonterminal parent, and the
               // parent itself is used when it is a terminal.
               m_lastTerminalInParent = m_parentToken.IsNonterminal ?
                    m_parentToken.AsNonterminal.RightmostTerminalNonComment :
                    m_parentToken.AsTerminal;

               m_terminals = new List<TerminalToken>();
               foreach(Token token in tokens)
               {
                    // A nonterminal is aligned by its leftmost non-comment terminal. That terminal
                    // may be null if the nonterminal has no terminals.
                    TerminalToken terminal = token as TerminalToken;
                    if(null != terminal)
                         m_terminals.Add(terminal);
                    else
                         m_terminals.Add(token.AsNonterminal.LeftmostTerminalNonComment);
               }
          }
          /// <summary>Post indent task executer. Do not called directly.</summary>
          /// <remarks>Implementation</remarks>
          /// <param name="options">options - post processing options</param>
          internal override void Execute(FormattingOptions options)
          {
               // AppliedIndents stays null when the task returns early here or at the check below.
               if(m_tokens.Count == 0)
                    return;

               // For case when only first declaration will be indented
               if(false == CheckTerminals(m_terminals))
                    return;

               m_appliedIndents = new List<int>();

               List<int> lengths = new List<int>();
               int max = 0;
               foreach(TerminalToken tt in m_terminals)
               {
                    // This is the column of the terminal from the start of its line, with a tab
                    // counted as GeneralSpaceCountInTab spaces.
                    int length = SqlFormatterHelper.GetLengthFromBeginStringWithTab(tt, options.GeneralSpaceCountInTab);
                    lengths.Add(length);
                    max = Math.Max(length, max);
               }

               for(int i=0; i < m_terminals.Count; i++)
               {
                    // Spaces are added in front of each terminal to reach the widest column. With
                    // columns 4, 10 and 7 the padding is 6, 0 and 3. The garbage is appended, so
                    // running the task twice pads twice.
                    m_terminals[i].PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, max-lengths[i]));
                    // Each entry matches m_terminals by position and records the padding added to
                    // that terminal.
                    m_appliedIndents.Add(max - lengths[i]);
               }
          }

          /// <summary>
          /// Internal function check if all terminals is not located in one line, in that case do not do indent.
          /// </summary>
          private bool CheckTerminals(List<TerminalToken> terminalTokens)
          {
               if(terminalTokens.Count > 0)
               {
                    //Copy from list becouse all elements will be removed from the list, but main list still need.
                    List<TerminalToken> terminalTokensForCheck = new List<TerminalToken>(terminalTokens);

                    // Sorting by source position lets one forward walk over NextTerminal meet the
                    // terminals in text order.
                    terminalTokensForCheck.Sort(new TerminalComparerByPosition());

                    //each terminal consider as a previous token for other. loop to end always because of that.
                    TerminalToken terminalPrev = terminalTokensForCheck[0].NextTerminal;
                    // This flag is true until a line break is found after the last matched
                    // terminal. A second match while it is still true means two terminals share a
                    // line.
                    bool onNewLine = true;

                    //Because of terminalPrev is a next from first letters in sorted list.
                    terminalTokensForCheck.RemoveAt(0);

                    for(; null != terminalPrev && terminalTokensForCheck.Count > 0; terminalPrev = terminalPrev.NextTerminal)
                    {
                         if(SqlFormatterHelper.IsTerminalOnNewLine(terminalPrev))
                              onNewLine = false;

                         if(terminalTokensForCheck.Remove(terminalPrev))
                         {
                              if(onNewLine == true)
                                   return false;

                              onNewLine = true;
                         }
                    }
               }
               return true;
          }

          internal List<int> AppliedIndents
          {
               get
               {
                    return m_appliedIndents;
               }
          }

          #region IComparer<TerminalToken>
          /// <summary>
          /// Compares terminals by position.
          /// </summary>
          class TerminalComparerByPosition : IComparer<TerminalToken>
          {
               /// <summary>
               /// Nulls throw, so every entry in the list must resolve to a terminal before it is
               /// sorted.
               /// </summary>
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
