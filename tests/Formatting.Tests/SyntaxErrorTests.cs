using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using Xunit;

namespace Formatting.Tests
{
    public class SyntaxErrorTests
    {
        [Fact]
        public void ParserErrors_BecomeSyntaxErrorsOverTheBadWord()
        {
            string code = "SELECT 1" + Environment.NewLine + "FORM dbo.T";
            var errors = new List<ParserError> { new ParserError("Incorrect syntax near FORM", new SelsaRen.Common.GrammarParser.Location(0, 1, 0)) };

            IList<SyntaxError> result = SqlHelper.ParseToSyntaxErrors(errors, code);

            SyntaxError error = Assert.Single(result);
            Assert.Equal("Incorrect syntax near FORM", error.Message);
            Assert.Equal(1, error.BeginLocation.Line);
            Assert.Equal(0, error.BeginLocation.Column);
            Assert.Equal(1, error.EndLocation.Line);
            Assert.Equal(4, error.EndLocation.Column);
        }

        [Fact]
        public void ParserError_OnTheLastWordOfALine_EndsAtTheLineEnd()
        {
            var errors = new List<ParserError> { new ParserError("Incorrect syntax near WHER", new SelsaRen.Common.GrammarParser.Location(0, 0, 20)) };

            SyntaxError error = Assert.Single(SqlHelper.ParseToSyntaxErrors(errors, "SELECT * FROM dbo.T WHER"));

            Assert.Equal(20, error.BeginLocation.Column);
            Assert.Equal(24, error.EndLocation.Column);
        }
    }
}
