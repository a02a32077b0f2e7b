/*
 * Compares the argument count at a call site with the parameter count stored in metadata for the
 * matching function, procedure or aggregate. On a mismatch, it adds a wrong-argument-count error
 * naming the object and the expected count. If the object is not found or its stored count is
 * negative, nothing is reported, and the result is successful in every case.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using Common.Formatting.Properties;
    using Common.Refactoring.Enums;
    using GrammarParser.Tokens;
    using Helpers;
    using Refactoring.Helpers;
    using Refactoring.Types;

    class FunctionParametersCountCheck : TokenCheck
    {
        private readonly int m_parameterCount;

        public FunctionParametersCountCheck(Token token, Location baseLocation, int parameterCount)
            : base(token, baseLocation)
        {
            m_parameterCount = parameterCount;
        }

        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            ObjectName name = ObjectName.GetObjectName(Token);
            ObjectItem objectItem = metadataHelper.FindObject(name, SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate);

            // Example: a call passing 2 arguments to an object with ParametersCount 3 adds an
            // error carrying the long name and 3. With a ParametersCount of -1, the comparison is
            // skipped.
            if (objectItem != null && objectItem.ParametersCount >= 0 && m_parameterCount != objectItem.ParametersCount)
            {
                SyntaxError syntaxError = new SyntaxError(Resource.ERRORWRONGARGUMENTCOUNT, ParsedTreeHelper.GetLongObjectName(Token),
                                                          objectItem.ParametersCount, Token);
                AddError(syntaxError);
            }

            return CheckResult.CreateSucceededResult();
        }
    }
}
