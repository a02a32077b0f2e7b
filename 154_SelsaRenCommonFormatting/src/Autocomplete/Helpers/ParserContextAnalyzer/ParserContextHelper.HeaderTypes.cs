/*
 * Holds the stored lookup tables that parser context analysis reads, plus a temporary record built
 * during matching. A HeadersHash maps a state-id array to a HeaderItem. Each HeaderItem pairs a
 * header stack analyzer with a TailsHash, which maps further state-id arrays to tail analyzers.
 * Both tables use IntArrayComparer.Instance for their keys. The whole table is written by
 * SaveInStream and read back by LoadFromStream, and the nested items save and load their parts in
 * a fixed order. MatchTail runs one tail analyzer against a parser stack and stamps that
 * analyzer's sub context on the result.
 */
using SelsaRen.Common.Formatting.Autocomplete.Extensions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextReferenceProviders;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;
using SelsaRen.Common.Formatting.Extensions;
using static SelsaRen.Common.Formatting.Helpers.GrammarLoader;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    public static partial class ParserContextHelper
    {
        #region Methods

        /// <summary>
        /// Formats with the invariant culture, so the output does not depend on the current
        /// thread's culture; for example, 1.5 always renders with a period.
        /// </summary>
        static string InvariantFormat(string format, params object[] args)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Asks the tail analyzer whether the stack matches the tail, and returns true only when
        /// the analyzer produced a definition. On success, the definition's SubContext is
        /// overwritten with the analyzer's own SubContext, replacing any value that AreMatched
        /// assigned. On failure, subContextDefinition is null and matchedStatesCount holds whatever
        /// the analyzer set.
        /// </summary>
        private static bool MatchTail(ITailStackAnalyzer stackAnalyzer, int[] tail, ParserStack stack, out SubContextDefinition subContextDefinition, out int  matchedStatesCount)
        {
            subContextDefinition = stackAnalyzer.AreMatched(stack, tail, out matchedStatesCount);

            if (subContextDefinition != null)
            {
                subContextDefinition.SubContext = stackAnalyzer.SubContext;
                return true;
            }

            return false;
        }

        #endregion

        #region fields

        private static readonly string[] s_executeOptionSqlBasesForExecuteStackAnalyzer ={"dbo.p WITH ",
                                                                                          "dbo.p 1 WITH ",
                                                                                          "@return_status = dbo.p WITH ",
                                                                                          "@return_status = dbo.p 1 WITH ",
                                                                                          "dbo.p ;1 WITH ",
                                                                                          "dbo.p ;1 1 WITH ",
                                                                                          "@return_status = dbo.p ;1 WITH ",
                                                                                          "@return_status = dbo.p ;1 1 WITH " };

        private static readonly string[] s_executeOptionSqlBasesForSimpleStackAnalyzer ={ "@var WITH ",
                                                                                          "@var 1 WITH ",
                                                                                          "@return_status = @var WITH ",
                                                                                          "@return_status = @var 1 WITH " };

        /// <summary>
        /// Created unsignaled, so any wait on it blocks until some code calls Set.
        /// </summary>
        private static readonly System.Threading.ManualResetEvent s_headerLoadingEvent = new System.Threading.ManualResetEvent(false);

        #endregion

        #region Classes

        /// <summary>
        /// One entry per header: the header analyzer plus the tails that can follow it, with each
        /// tail key mapped to the analyzer that checks it.
        /// </summary>
        internal class HeaderItem : ICustomSerializable
        {
            #region Enums

            #endregion

            #region Fields

            /// <summary>
            /// Backing store for Tails; LoadData replaces it wholesale.
            /// </summary>
            private TailsHash m_tails;

            #endregion

            #region Constructors

            /// <summary>
            /// Starts with an empty tail table, so Tails is not null right after construction.
            /// </summary>
            public HeaderItem(IHeaderStackAnalyzer headerStackAnalyzer)
            {
                HeaderAnalyzer = headerStackAnalyzer;
                m_tails = new TailsHash();
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets the header analyzer.
            /// </summary>
            /// <value>The header analyzer.</value>
            public IHeaderStackAnalyzer HeaderAnalyzer { get; private set; }

            /// <summary>
            /// Typed as the base Dictionary, but the instance is a TailsHash, so lookups still go
            /// through IntArrayComparer.Instance.
            /// </summary>
            public Dictionary<int[], ITailStackAnalyzer> Tails => m_tails;

            #endregion

            #region  Private

            #endregion

            #region ICustomSerializable

            /// <summary>
            /// Reads the analyzer first and then the tail table, the same order SaveData writes
            /// them. The as casts leave a property null if the stored object is of another type.
            /// </summary>
            public void LoadData(SerializationReader reader)
            {
                HeaderAnalyzer = reader.ReadData() as IHeaderStackAnalyzer;
                m_tails = reader.ReadData() as TailsHash;
            }

            public DataType ObjectType => DataType.HeaderItem;


            /// <summary>
            /// The write order here must stay in step with LoadData.
            /// </summary>
            public void SaveData(SerializationWriter writer)
            {
                writer.WriteData(HeaderAnalyzer);
                writer.WriteData(m_tails);
            }

            #endregion

            #region IDescription

            /// <summary>
            /// Shows the header analyzer's context, or the literal Null when no analyzer is set.
            /// </summary>
            public override string ToString()
            {
                if (HeaderAnalyzer == null)
                {
                    return "Null";
                }

                return HeaderAnalyzer.Context.ToString();
            }

            #endregion
        }

        /// <summary>
        /// Dictionary wrapper for HeaderItems list.
        /// </summary>
        internal class HeadersHash : Dictionary<int[], HeaderItem>
        {
            #region Constructors

            /// <summary>
            /// Passing IntArrayComparer.Instance replaces the default reference equality for int[]
            /// keys.
            /// </summary>
            public HeadersHash() : base(IntArrayComparer.Instance)
            {

            }

            #endregion

            #region Methods

            /// <summary>
            /// Fills this table from the stream through a reader created for that stream.
            /// </summary>
            internal void LoadFromStream(Stream stream)
            {
                var reader = SerializationReader.CreateSerializationReader(stream);

                reader.ReadDictionary(this);
            }

            /// <summary>
            /// Serializes the whole dictionary into a writer first, and only then copies the result
            /// to the stream.
            /// </summary>
            internal void SaveInStream(Stream stream)
            {
                var writer = new SerializationWriter();

                writer.Write(this);

                writer.SaveData(stream);
            }

            #endregion
        }

        /// <summary>
        /// Dictionary wrapper for ITailStackAnalyzer list.
        /// </summary>
        internal class TailsHash : Dictionary<int[], ITailStackAnalyzer>, ICustomSerializable
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="TailsHash"/> class.
            /// </summary>
            public TailsHash() : base(IntArrayComparer.Instance)
            {
            }

            #endregion

            #region ICustomSerializable

            /// <summary>
            /// Reads entries straight into this instance; this is the counterpart of SaveData.
            /// </summary>
            public void LoadData(SerializationReader reader)
            {
                reader.ReadDictionary(this);
            }

            public DataType ObjectType => DataType.TailsHash;

            public void SaveData(SerializationWriter writer)
            {
                writer.Write(this);
            }

            #endregion
        }

        /// <summary>
        /// Working record for one match: the header analyzer found, the state ids involved and the
        /// tail analyzer chosen. Context and SubContext fall back to None while the matching
        /// analyzer is unset.
        /// </summary>
        private class TempItem
        {
            #region Properties


            public ParserContext Context
            {
                get
                {
                    if (HeaderAnalyzer == null)
                    {
                        return ParserContext.None;
                    }

                    return HeaderAnalyzer.Context;
                }
            }

            /// <summary>
            /// Gets the header analyzer.
            /// </summary>
            /// <value>The header analyzer.</value>
            public IHeaderStackAnalyzer HeaderAnalyzer { get; set; }

            /// <summary>
            /// Gets the states.
            /// </summary>
            /// <value>The states.</value>
            public int[] States { get; set; }

            /// <summary>
            /// Gets the sub context.
            /// </summary>
            /// <value>The sub context.</value>
            public ParserSubContext SubContext
            {
                get
                {
                    if (TailAnalyzer == null)
                    {
                        return ParserSubContext.None;
                    }

                    return TailAnalyzer.SubContext;
                }
            }

            /// <summary>
            /// Gets the qualified tail.
            /// </summary>
            /// <value>The qualified tail.</value>
            public ITailStackAnalyzer TailAnalyzer { get; set; }

            #endregion
        }



        #endregion
    }

}
