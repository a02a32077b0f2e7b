using System.Collections.Concurrent;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Interface to produce output formating
	/// </summary>
	public interface IScriptFormatProvider
	{
		/// <summary>
		/// Returns string representation of object
		/// </summary>
		string GetSummaryForObject(ScriptActionType action, ISqlObject obj);
		/// <summary>
		/// Returns summary string for object
		/// </summary>
		string ProcessSummary(ScriptActionType action, ISqlObject obj);
		/// <summary>
		/// Converts object action to comment text.
		/// Example: CREATE TABLE mds.dbo.mds_table;
		/// </summary>
		string GetPrintAndComment(ScriptActionType action, ISqlObject obj);
		/// <summary>
		/// Returns string representation of object
		/// </summary>
		string GetSummaryForObject(ScriptActionType action, ISqlSubObject obj);
		/// <summary>
		/// Returns summary string for object
		/// </summary>
		string ProcessSummary(ScriptActionType action, ISqlSubObject obj);
		/// <summary>
		/// Converts object action to comment text.
		/// Example: CREATE TABLE mds.dbo.mds_table;
		/// </summary>
		string GetPrintAndComment(ScriptActionType action, ISqlSubObject obj);

		/// <summary>
		/// Returns text as comment.
		/// </summary>
		string GetComment(string text);
		/// <summary>
		/// Returns text as print statement.
		/// </summary>
		string GetPrint(string text);
		/// <summary>
		/// Returns text as print statement and as comment.
		/// </summary>
		string GetPrintAndComment(string text);

		//Quotations
		string SqlQuoted(string name);
		/// <summary>
		/// Brackets a name for T-SQL, as opposed to SqlQuoted, which gives a quoted string literal.
		/// </summary>
		string SquareQuoted(string name);
		//build statements
		string BuildTypeStatement(string typeName, int precision, int scale);
		/// <summary>
		/// The overloads differ only in whether the type name is bracketed and whether a zero scale
		/// is still written out.
		/// </summary>
		string BuildTypeStatement(string typeName, int precision, int scale, bool quoteTypeName);
		string BuildTypeStatement(string typeName, int precision, int scale, bool assignZeroScale, bool quoteTypeName);
		/// <summary>
		/// Joins owner and name into one qualified name; the single-argument overload takes the
		/// name alone.
		/// </summary>
		string BuildQualifiedName(string owner, string name);
		string BuildQualifiedName(string name);

		/// <summary>
		/// Returns a sign the way string comparison does, so callers can sort as well as test for
		/// equality.
		/// </summary>
		int CompareStrings(string string1, string string2, bool ignoreCase);
		/// <summary>
		/// Equality here follows the case options held in Options, so one name pair can match under
		/// one option set and differ under another.
		/// </summary>
		bool CaseOptedEqualNames(string name1, string name2);
		bool CaseOptedEqualBodies(string body1, string body2);
		/// <summary>
		/// Compares bodies after NormalizeExpression, so the result depends on whichever handler is
		/// attached to OnNormalizeExpression.
		/// </summary>
		bool CaseOptedEqualNormalizedBodies(string body1, string body2);
		//cache value security
		string SimpleHashOf(string source);

		/// <summary>
		/// Tests for database null as well as a C# null, so a formatted value can become a SQL NULL
		/// literal.
		/// </summary>
		bool IsNull(object obj);
		string GetFormatedValue(object obj);
		string Bytes2HEX(byte[] data);
		/// <summary>
		/// Splits the hex text into chunks of blockSize bytes so long binary literals stay readable
		/// in scripts.
		/// </summary>
		string Bytes2HEXByBlocks(byte[] data, int blockSize);

		//formatting heplers
		string Tab { get; }
		/// <summary>
		/// These strings are spliced straight into generated scripts, so changing one changes every
		/// script written.
		/// </summary>
		string Delimiter { get; }
		string Cr { get; }
		string Cr2 { get; }
		string Go { get; }

		//exception handling
		string ErrorHandlingHeader { get; }
		/// <summary>
		/// Header, footer and block are meant to wrap a statement together;
		/// Options.UseComplexErrorHandlingBlock chooses the block's form.
		/// </summary>
		string ErrorHandlingFooter { get; }		
		string ErrorHandlingBlock { get; }

		//dependences
		IScriptingOptions Options { get; set; }
		/// <summary>
		/// Options and Summaries are set from outside, so a provider used before they are assigned
		/// has nothing to read case or summary settings from.
		/// </summary>
		ISummaryCollection Summaries { get; set; }

		//name qualification support events
		event QualifyObjectNames QualifyObjectNames;
		/// <summary>
		/// These events let a host rewrite object names in a script as they are qualified or
		/// unqualified.
		/// </summary>
		event UnqualifyObjectNames UnqualifyObjectNames;

		//qualify server names from xml
		string GetQualifiedScript(ISqlObject obj);
		/// <summary>
		/// Reverses GetQualifiedScript, so the two should stay symmetric for a round trip.
		/// </summary>
		string GetUnqualifiedScript(ISqlObject obj);

		//raising parsing support result events
		event ParseBody OnParseBody;
		event NormalizeExpression OnNormalizeExpression;
		event CompareExpressions OnCompareExpressions;

		//raising parsing support result events
		bool ParseBody(string source, out string header, out string body);
		/// <summary>
		/// Returns false when parsing fails; the out values are not meaningful then.
		/// </summary>
		bool NormalizeExpression(string source, out string normalized);

		// this event is rised when encription produceing logic needs 
		// to be redefined in scripts
	    event AddWithEncryption OnAddWithEncryption; 
		/// <summary>
		/// Uses the OnAddWithEncryption handler so hosts can replace how WITH ENCRYPTION is added.
		/// </summary>
		string AddWithEncryption(string script);		

		//current user support
		string CurrentUser{get;set;}

		//logging
		void AddSummary(string summary, ScriptActionType action, 
			SqlObject topObject);
		/// <summary>
		/// Writes into Summaries, one overload for a top object and one for a subobject.
		/// </summary>
		void AddSummary(string summary, ScriptActionType action, 
			SqlSubObject subObject);

		/// <summary>
		/// Strips characters that would break a generated name or script.
		/// </summary>
		string RemoveWrongCharchters(string inputString);

		/// <summary>
		/// Wraps a script in a dynamic execution call so it can run where a plain batch cannot.
		/// </summary>
		string EncloseInExecuteSql(string script);
	}
}
