using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Nodes;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Text;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
    /// <summary>
    /// Holds the mapping between a token and a formatter.
    /// Use the Add method to add new entries.
    /// Currently we amp an array of formatters per token. Ther could be any number of formatters for as single token.
    /// </summary>
    internal class FormatterEntryList
    {
        /// <summary>
        /// Holds a mapping from single token to an array of formatters.
        /// One token can map to several formatters.
        /// </summary>
        protected readonly Dictionary<int, List<IFormatter>> data = new Dictionary<int, List<IFormatter>>();

        /// <summary>
        /// Holds mapping from single SymbolType to an array of formatters.
        /// One SymbolType can map to several formatters.
        /// </summary>
        protected readonly Dictionary<SymbolType, List<IFormatter>> data2 = new Dictionary<SymbolType, List<IFormatter>>();

        /// <summary>
        /// Clear both data and data2.
        /// </summary>
        internal void Clear()
        {
            data.Clear();
            data2.Clear();
        }      

        /// <summary>
        /// Adds to the list for the type, creating the list on first use; the same formatter may be
        /// added twice and would then run twice.
        /// </summary>
        internal void Add(SymbolType symbolType, IFormatter formatter)
        {
            List<IFormatter> formatters;
            if (data2.TryGetValue(symbolType, out formatters))
            {
                formatters.Add(formatter);
            }
            else
            {
                formatters = new List<IFormatter>();
                formatters.Add(formatter);
                data2.Add(symbolType, formatters);
            }
        }       

        internal void Add(int tokenId, IFormatter formatter, Grammar grammar)
        {
            Add(new FormatterEntry(tokenId, formatter, grammar));
        }
       
        /// <summary>
        /// Only TokenIndex and Formatter are kept; the grammar of the entry is dropped here.
        /// </summary>
        internal void Add(FormatterEntry entry)
        {
            List<IFormatter> formatters;
            if (data.TryGetValue(entry.TokenIndex, out formatters))
            {
                formatters.Add(entry.Formatter);
            }
            else
            {
                formatters = new List<IFormatter>();
                formatters.Add(entry.Formatter);
                data.Add(entry.TokenIndex, formatters);
            }
        }

        /// <summary>
        /// Run all the formatters for a given token.
        /// </summary>
        /// <param name="token">The token to format</param>
        /// <param name="formattingContext">The formatting context</param>
        internal virtual void RunFormatters(Token token, FormattingContext formattingContext)
        {
            List<IFormatter> tokenFormatters;

            // Formatters for the symbol index run first, then those for the symbol type; a token
            // can match both and go through both sets.
            if (data.Count > 0 && data.TryGetValue(token.Symbol.Index, out tokenFormatters))
            {
                foreach (IFormatter formatter in tokenFormatters)
                {
                    formatter.RunFormat(token, formattingContext);
                }
            }

            if (data2.Count > 0 && data2.TryGetValue(token.Symbol.SymbolType, out tokenFormatters))
            {
                foreach (IFormatter formatter in tokenFormatters)
                {
                    formatter.RunFormat(token, formattingContext);
                }
            }            
        }

        /// <summary>
        /// Returns a string representation of formatters held by this object.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            StringBuilder answer = new StringBuilder();
            // Empty only when neither map holds an entry.
            if (IsEmpty)
            {
                answer.Append("Empty");
            }
            else
            {
                foreach (KeyValuePair<int, List<IFormatter>> de in data)
                {
                    answer.AppendFormat("Token [{0}]:", de.Key);
                    answer.Append(Environment.NewLine);
                    foreach (IFormatter formatter in de.Value)
                    {
                        answer.AppendFormat("\t[{0}]\r\n", formatter);
                    }
                }
                answer.AppendLine();

                foreach (var de in data2)
                {
                    answer.AppendFormat("SymbolType [{0}]:", de.Key);
                    answer.Append(Environment.NewLine);
                    foreach (IFormatter formatter in de.Value)
                    {
                        answer.AppendFormat("\t[{0}]\r\n", formatter);
                    }
                }
            }

            return answer.ToString();
        }

        internal bool IsEmpty
        {
            get
            {
                return data.Count == 0 && data2.Count == 0;
            }
        }        
    }
}
