/*
 * Base tail analyzer. It holds a sub context, answers AreMatched with a plain definition when
 * CheckStack accepts the stack, and serializes the sub context as an int. The derived analyzers
 * that store extra data call the base LoadData and SaveData first and then append their own
 * fields, so the stream holds the sub context before any extra field.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using static SelsaRen.Common.Formatting.Helpers.GrammarLoader;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers
{
    internal class TailStackAnalyzer : ITailStackAnalyzer, ICustomSerializable
    {
        #region Fields

        protected ParserSubContext subContext;

        #endregion

        #region Constructors

        internal TailStackAnalyzer(ParserSubContext subContext)
        {
            this.subContext = subContext;
        }

        #endregion

        #region ICustomSerializable

        public virtual void LoadData(SerializationReader reader)
        {
            subContext = (ParserSubContext)reader.ReadInt32();
        }

        /// <summary>
        /// Type tag for the serializer; derived classes can override it so they are written with
        /// their own DataType.
        /// </summary>
        public virtual DataType ObjectType => DataType.TailStackAnalyzer;

        public virtual void SaveData(SerializationWriter writer)
        {
            writer.Write((int)subContext);
        }

        #endregion


        #region ITailStackAnalyzer

        public virtual SubContextDefinition AreMatched(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            if (CheckStack(stack, tail, out matchedStatesCount))
            {
                return new SubContextDefinition(subContext);
            }

            return null;
        }

        public ParserSubContext SubContext => subContext;

        #endregion

        #region IDescription

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} <{1}>", GetType(), SubContext);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reports a match when IntArrayHelper.EndWith accepts the state ids against the tail, and
        /// then counts tail.Length states as matched. Otherwise it sets the count to 0.
        /// </summary>
        protected static bool CheckStack(ParserStack stack, int[] tail, out int matchedStatesCount)
        {
            if (IntArrayHelper.EndWith(stack.GetStateIds(), tail))
            {
                matchedStatesCount = tail.Length;
                return true;
            }

            matchedStatesCount = 0;
            return false;
        }

        #endregion
    }
}
