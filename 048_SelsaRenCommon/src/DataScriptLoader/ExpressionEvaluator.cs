/*
 * Turns a single SQL literal or value expression into a .NET value. Handled forms are number,
 * money, binary and string constants, NULL, TRUE and FALSE, CAST, CONVERT, and the geography,
 * geometry and hierarchyid text constructors. Evaluate resets the per-call fields, then the
 * parsing loop splits the text into tags and feeds each tag to a state machine that the
 * constructor builds once. A tag moves the machine either by keyword or through a resolver
 * delegate. Every state change calls the handler, which builds m_Value using the shared recorder
 * buffer and evaluation queue. CAST and CONVERT evaluate their inner expression with a fresh
 * evaluator and then convert the result.
 */
using SelsaRen.Common.ScriptData.Parser;
using Microsoft.SqlServer.Types;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Text;
using D = SelsaRen.Common.DataScriptLoader.Parser;

namespace SelsaRen.Common.DataScriptLoader
{
  /// <summary>
  /// Expression evaluator
  /// </summary>
  public class ExpressionEvaluator
  {
    /* Negative constant values */
    public const string LONG_MIN_ABS = "9223372036854775808";
    /// <summary>
    /// These magnitudes are compared with the text of a number or money digit tag that follows a
    /// "-" tag. LONG_MIN_ABS is one above Int64.MaxValue and cannot be parsed as Int64, so the
    /// handler maps it straight to Int64.MinValue. This one equals the magnitude of
    /// Decimal.MinValue and is mapped to Decimal.MinValue the same way.
    /// </summary>
    public const string DECIMAL_MIN_ABS = "79228162514264337593543950335";
    /// <summary>
    /// Magnitude of Double.MinValue, written in round-trip exponent form, and listed with the other
    /// two sign-aware checks.
    /// </summary>
    public const string DOUBLE_MIN_ABS = "1.7976931348623157E+308";

    /* State machine for the Expression */
    #region Expression State Machine
    /// <summary>
    /// State machine in use
    /// </summary>
    private StateMachine m_StateMachine;

    /// <summary>
    /// Absolute column index of the current tag
    /// </summary>
    private int m_column;

    /// <summary>
    /// Current line number (Row)
    /// </summary>
    private int m_row;

    /// <summary>
    /// Incremented each time a tag cannot drive a transition, just before the error is raised and
    /// the exception thrown; Evaluate does not reset it.
    /// </summary>
    private int m_ErrorCount;

    #endregion

    /* Value evaluation recording */
    #region Value recording
    /// <summary>
    /// The expression list
    /// </summary>
    private List<string> m_Keywords = new List<string>();

    /// <summary>
    /// Marker of the value recording
    /// </summary>
    private D.Marker m_RecordingState;

    /// <summary>
    /// Recording for string value
    /// </summary>
    private StringBuilder m_Recorder = new StringBuilder();

    /// <summary>
    /// Currently evaluated and extracted expression current tag
    /// </summary>
    /// <remarks>Behaving as SysTag</remarks>
    private string m_CurrentExpression = "";

    /// <summary>
    /// Value being built for the current expression. The state handler rewrites it tag by tag, and
    /// Evaluate returns whatever it holds when the tag loop ends, so a half-built number or string
    /// comes back as it stands.
    /// </summary>
    private object m_Value;
    /// <summary>
    /// Set to -1 when a number or money tag starts with "-", then applied to the digit tags that
    /// follow. Only Evaluate sets it back to 1, so within one expression it stays negative once
    /// set.
    /// </summary>
    private int m_sign = 1;
    /// <summary>
    /// Null until a number tag starting with E is seen. From then on it holds the concatenated text
    /// of the later tags; for example "+" followed by "3" gives "+3".
    /// </summary>
    private string m_Exponent;
    /// <summary>
    /// Mantissa captured when the E tag arrives. Each later exponent tag recomputes m_Value from
    /// this stored mantissa, so the mantissa is never multiplied twice when the exponent text
    /// grows.
    /// </summary>
    private Double m_ValueScientific = Double.NaN;
    /// <summary>
    /// Replaced in the constructor by a clone of the current culture whose decimal separator is
    /// ".". This makes "0.5" parse the same way whatever the host culture.
    /// </summary>
    private CultureInfo m_GeneralCulture = CultureInfo.CurrentCulture;
    /// <summary>
    /// Only a leading sign and a decimal point are allowed: no thousands separators, no whitespace
    /// and no exponent. So Double.TryParse("1e5") with these styles fails, and exponents are built
    /// through the E-tag path instead.
    /// </summary>
    private NumberStyles m_GeneralNumberStyles = NumberStyles.AllowLeadingSign |
                                          NumberStyles.AllowDecimalPoint;

    #endregion

    #region Nested Expression

    /// <summary>
    /// Queue for expressions during evaluation
    /// </summary>
    private Queue<string> m_EvaluationQueue = new Queue<string>();

    /// <summary>
    /// Table or view name used as the column context while in nested expression
    /// </summary>
    private Stack<string> m_TableOrView = new Stack<string>();
    #endregion

    /// <summary>
    /// Current state of the state machine, represent tag type
    /// </summary>
    public D.SQLState State
    {
      // Set each time the handler processes a marked state, so after Evaluate it holds the last
      // such state reached.
      get;
      private set;
    }

    #region Public methods
    /// <summary>
    /// Initialize the expression evaluator class
    /// </summary>
    public ExpressionEvaluator()
    {
      // Row and column only feed error and debug messages; they do not affect how tags are
      // matched.
      m_row = 0;
      m_column = 0;
      // Operator and keyword texts together form the token list that ExtractTags uses to split
      // every expression.
      m_Keywords.AddRange(SQLParserHelpers.OperatorsLookup.Keys.ToList());
      m_Keywords.AddRange(SQLParserHelpers.KeywordsLookup.Keys.ToList());

      // The machine is built and started once per instance and reused by every Evaluate call,
      // which resets it first.
      m_StateMachine = BuildSQLExpressionStateMachine("SQL Expression");
      // Every transition reports here, and the handler is where values are computed; the parsing
      // loop only sets m_Value itself for blank input.
      m_StateMachine.StateChanged += StateChangedHandler;
      // Cloning is needed because CurrentCulture can be read-only. Changing the separator on the
      // clone leaves the thread's culture untouched.
      m_GeneralCulture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
      m_GeneralCulture.NumberFormat.NumberDecimalSeparator = ".";
    }

    /// <summary>
    /// Evaluates the expression
    /// </summary>
    /// <param name="expression">The expression to evaluate</param>
    /// <returns></returns>
    /// <exception cref="Exception">
    /// if the state machine internal error happens
    /// if the expression is not supported
    /// </exception>
    /// <exception cref="Exception">Expression Parser Error</exception>
    public object Evaluate(string expression)
    {
      // Every per-expression field is reset because one instance and one machine are reused across
      // calls. Without this, leftovers would bleed into the next expression; for example, a stale
      // m_sign of -1 would negate a positive number, and a stale m_Exponent would treat digits as
      // an exponent.
      m_Value = null;
      m_RecordingState = D.Marker.None;
      // A new recorder is created here, so text recorded by an earlier call cannot leak into this
      // one even if no marked state is reached.
      m_Recorder = new StringBuilder();

      m_StateMachine.Reset();
      // Kept so that error messages can quote the whole expression being evaluated.
      m_CurrentExpression = expression;
      m_sign = 1;
      // A null exponent means no E tag has been seen, which routes number tags to mantissa
      // parsing.
      m_Exponent = null;
      m_ValueScientific = Double.NaN;
      ExecuteParsingLoop(expression, m_StateMachine);

      // Null for a NULL literal and for digits that could not be parsed; the unchanged text for
      // blank input.
      return m_Value;
    }

    /// <summary>
    /// Evaluates the expression, one by one
    /// </summary>
    /// <param name="expressions">The list of expression to evaluate</param>
    /// <exception cref="Exception">
    /// if the state machine internal error happens
    /// if the expression is not supported
    /// </exception>
    /// <exception cref="Exception">Expression Parser Error</exception>
    public IList<object> Evaluate(string[] expressions)
    {
      // Each expression is evaluated on this same instance in order, so the results line up with
      // the input array. The first exception stops the batch, and no partial list is returned.
      List<object> result = new List<object>();
      foreach (string expression in expressions)
      {
        result.Add(Evaluate(expression));
      }
      return result;
    }

    /// <summary>
    /// The event is private, so only this class can attach handlers. RaiseError invokes it with the
    /// formatted position and message.
    /// </summary>
    private event OnParseError m_OnParseError;

    #endregion

    #region State Machine Builder

    /// <summary>
    /// Executes the state machine of expression
    /// </summary>
    /// <param name="text">The expression</param>
    /// <param name="sm">The state machine that can parse the expression</param>
    /// <exception cref="Exception">
    /// if the state machine internal error happens
    /// if the expression is not supported
    /// </exception>
    /// <exception cref="ParserException">Expression Parser Error</exception>
    private void ExecuteParsingLoop(string text, StateMachine sm)
    {
      //loop through text and make transition on each tag from the set
      Helpers.LogInfo(string.Format("Parsing Expression: {0}", text));
      // Blank or null input skips tokenizing and is returned unchanged as the value. For example,
      // Evaluate("  ") returns "  " rather than null.
      if (string.IsNullOrWhiteSpace(text))
      {
        m_Value = text;
        return;
      }

      // ExtractTags receives the text by ref and may replace it. The copy taken next is the text
      // that column positions are measured against.
      List<string> tags = SQLParserHelpers.ExtractTags(ref text, m_Keywords);
      string orgText = text;
      foreach (string tag in tags)
      {


        // Null tags are skipped without moving the column position.
        if (tag != null)
        {
          //Calculate for the row & column number for recording purpose
          m_column = orgText.IndexOf(tag);
          // IndexOf searches only the part after the previous tag, so a repeated tag such as a
          // second "'" is found at its own place rather than at the first one. The column reported
          // is the offset within that remainder, and the remainder is then cut just after the tag.
          orgText = orgText.Substring(m_column + tag.Length);

          Helpers.LogDebug(string.Format("Parsing Ln: {0}, Col: {1}, Tag: {2}", m_row + 1, m_column + 1, tag));

          D.SQLKeyword keyType = D.SQLKeyword.None;
          // Whole-word keywords such as NULL, CAST or CONVERT are looked up case-insensitively by
          // upper-casing the tag first.
          string tagUp = tag.ToUpper();
          if (SQLParserHelpers.KeywordsLookupUpper.ContainsKey(tagUp))
          {
            keyType = SQLParserHelpers.KeywordsLookupUpper[tagUp];
          }
          else
          {
            // Otherwise every operator whose text begins the upper-cased tag becomes a candidate;
            // the longest candidate wins below.
            List<KeyValuePair<string, D.SQLKeyword>> kv = SQLParserHelpers.OperatorsLookup.Where(w => tagUp.StartsWith(w.Key)).ToList();

            if (kv.Count > 0)
            {
              // When the first candidate is the apostrophe and the tag starts with two
              // apostrophes, the tag is an escaped quote and the apostrophe match is dropped. If
              // that was the only candidate, no keyword remains, and the tag goes to the resolver
              // path, which keeps it inside the open string constant.
              if (kv[0].Value == D.SQLKeyword.APOSTROPHE
                  && tagUp.StartsWith("''"))
              {
                kv.RemoveAt(0);
              }
            }

            // The longest operator text wins, so a two-character operator beats its one-character
            // prefix. With no candidates, FirstOrDefault yields a default pair, and its Value is
            // the enum's zero value.
            keyType = kv.OrderByDescending(o => o.Key.Length).FirstOrDefault().Value;
          }

          // A keyword tag must match a keyword link leaving the current state. Any other tag is
          // offered to the resolver links, such as digits in the number state or any text inside a
          // string.
          if (keyType != D.SQLKeyword.None)
          {
            if (!sm.MakeTransition(tag, keyType))
            {
              // The error goes through the event and the log before the throw, so listeners get
              // the line and column even though the exception message carries no position.
              m_ErrorCount++;
              RaiseError(m_row + 1, m_column + 1, "SQL syntax error.");
              throw new Exception("SQL syntax error.");
            }
          }
          else
          {
            // Resolver links from the current state decide whether the plain tag fits. A tag that
            // no resolver accepts ends the evaluation as unrecognized.
            if (!sm.MakeTransitionByResolver(tag, tag))
            {
              m_ErrorCount++;
              RaiseError(m_row + 1, m_column + 1, string.Format("Unrecognized tag {0}.", tag));
              throw new Exception(string.Format("Unrecognized tag {0}.", tag));
            }
          }

          // An accepting state other than Ready, such as NULL, TRUE, FALSE or the end of CAST or
          // CONVERT, completes one value, so the machine is reset to wait for another. Ready
          // itself is accepting but is left alone, so closing a string does not trigger a reset.
          // m_Value is kept across the reset.
          if (sm.IsInAccepted)
          {
            if (sm.Current != sm.StartState)
              sm.Reset();
          }
        }
      }

      Helpers.LogInfo(string.Format("Parsing completed for Expression: {0}", text));
    }

    /// <summary>
    /// Creates a state machine for the SQL expression
    /// </summary>
    /// <param name="stateMachineName">Name of the state machine</param>
    /// <returns>
    /// Return a state machine based on the input parameters
    /// </returns>
    private StateMachine BuildSQLExpressionStateMachine(string stateMachineName)
    {
      // Each element pairs a numeric id, a display name, the SQLState value the handler switches
      // on, and a Marker in userData. The marker decides whether the handler computes anything
      // when that element is entered.
      StateMachine sm = new StateMachine(stateMachineName);

      // Ready is both the initial and an accepting state, so an expression that closes back into
      // it, like a finished string, ends without a reset.
      StateMachineElement waitForExpression
          = new StateMachineElement(1, "Ready", D.SQLState.READY, isInitialState: true, isAcceptState: true);

      /* KEYWORD Start */
      // Null
      StateMachineElement beginNull
          = new StateMachineElement(10, "NULL", D.SQLState.BEGIN_NULL, isInitialState: false, isAcceptState: true, userData: D.Marker.BeginRecording);

      // Begin TRUE constant
      StateMachineElement beginTrue
          = new StateMachineElement(11, "BeginTRUEConstant", D.SQLState.TRUE, isInitialState: false, isAcceptState: true, userData: D.Marker.BeginRecording);

      // Begin FALSE constant
      StateMachineElement beginFalse
          = new StateMachineElement(12, "BeginFALSEConstant", D.SQLState.FALSE, isInitialState: false, isAcceptState: true, userData: D.Marker.BeginRecording);

      // Binary Constant
      StateMachineElement beginBinaryConstant
          = new StateMachineElement(20, "BeginBinaryConstant", D.SQLState.BINARY_CONSTANT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Money Constant
      StateMachineElement beginMoneyConstant
          = new StateMachineElement(30, "BeginMoneyConstant", D.SQLState.MONEY_CONSTANT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // String Constant
      StateMachineElement beginStringConst
          = new StateMachineElement(40, "BeginStringConst", D.SQLState.STRING_CONSTANT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Unicode String Constant
      StateMachineElement beginUnicodeStringConst
          = new StateMachineElement(50, "BeginUnicodeStringConst", D.SQLState.UNICODE_STRING_CONSTANT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Number Constant (Base 10)
      StateMachineElement beginNumberConstant
          = new StateMachineElement(60, "BeginNumberConstant", D.SQLState.NUMBER_CONSTANT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // SQL Server CLR geography Methods

      // Begin Geography StGeomFromText statement
      StateMachineElement beginGeoStGeomFromText
          = new StateMachineElement(61, "BeginGeographyGeomFromText", D.SQLState.GEOGRAPHY_STATEMENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Open Geography content
      StateMachineElement beginGeoContent
          = new StateMachineElement(62, "OpenGeographyContent", D.SQLState.BEGIN_GEOGRAPHY_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Geography content
      StateMachineElement geoContent
          = new StateMachineElement(63, "GeographyContent", D.SQLState.GEOGRAPHY_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Begin Geography StPointFromText statement
      StateMachineElement beginGeoPointFromText
          = new StateMachineElement(64, "BeginGeographyPointFromText", D.SQLState.GEOGRAPHY_STATEMENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Close Geography content
      StateMachineElement endGeoContent
          = new StateMachineElement(65, "EndGeographyContent", D.SQLState.END_GEOGRAPHY_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.EndRecording);

      // SQL Server CLR geometry Methods

      // Begin Geometry StGeomFromText statement
      StateMachineElement beginGeomStGeomFromText
          = new StateMachineElement(66, "BeginGeometryGeomFromText", D.SQLState.GEOMETRY_STATEMENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Open Geometry content
      StateMachineElement beginGeomContent
          = new StateMachineElement(67, "OpenGeometryContent", D.SQLState.BEGIN_GEOMETRY_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Geometry content
      StateMachineElement geomContent
          = new StateMachineElement(68, "GeometryContent", D.SQLState.GEOMETRY_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Begin Geometry StPointFromText statement
      StateMachineElement beginGeomPointFromText
          = new StateMachineElement(69, "BeginGeometryPointFromText", D.SQLState.GEOMETRY_STATEMENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Close Geometry content
      StateMachineElement endGeomContent
          = new StateMachineElement(70, "EndGeographyContent", D.SQLState.END_GEOMETRY_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.EndRecording);


      // CLR SQL Server Hierarchyid methods

      // Begin HierarchyId::Parse statement
      StateMachineElement beginHierarchyId_Parse
          = new StateMachineElement(80, "BeginHierarchyId_Parse", D.SQLState.HIERARCHYID_STATEMENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Opening HierarchyId string
      StateMachineElement beginHierarchyId
          = new StateMachineElement(81, "OpenHierarchyIdContent", D.SQLState.BEGIN_HIERARCHYID_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // HierarchyId string
      StateMachineElement hierarchyIdContent
          = new StateMachineElement(82, "HierarchyIdContent", D.SQLState.HIERARCHYID_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Closing HierarchyId string
      StateMachineElement endHierarchyId
          = new StateMachineElement(83, "EndHierarchyIdContent", D.SQLState.END_HIERARCHYID_CONTENT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // CAST (SQL Server Function)
      StateMachineElement HandleCAST
          = new StateMachineElement(90, "CAST", D.SQLState.BEGIN_CAST, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Collects the tags between the opening parenthesis and AS; these are later evaluated as a
      // separate expression by a fresh evaluator.
      StateMachineElement CAST_Expression
          = new StateMachineElement(91, "CAST Expression", D.SQLState.CAST_EXPRESSION, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Holds the target type name after AS; its tags are checked by AnyDataType.
      StateMachineElement CAST_DataType
          = new StateMachineElement(92, "DataType", D.SQLState.CAST_DATA_TYPE, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Receives the opening parenthesis and digits of an optional length, such as the 10 in
      // varchar(10), appended to the recorded type text.
      StateMachineElement CAST_DataType_Length_Begin
          = new StateMachineElement(93, "Begin DataType Length", D.SQLState.BEGIN_LENGTH_MODIFIER, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Receives the parenthesis that closes the length, so the recorded type keeps its full
      // modifier.
      StateMachineElement CAST_DataType_Length_End
          = new StateMachineElement(94, "End DataType Length", D.SQLState.END_LENGTH_MODIFIER, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Carries the EndRecording marker, but recording is already on by the time it is reached, so
      // the handler still appends its text in the value switch.
      StateMachineElement CAST_DataType_XML_Begin
          = new StateMachineElement(95, "Begin CAST XML Schema", D.SQLState.BEGIN_CAST_XML_SCHEMA, isInitialState: false, isAcceptState: false, userData: D.Marker.EndRecording);


      // Accepting, so the parsing loop resets the machine right after the CAST value has been
      // computed.
      StateMachineElement EndCAST
          = new StateMachineElement(94, "End CAST", D.SQLState.END_CAST, isInitialState: false, isAcceptState: true, userData: D.Marker.EndRecording);


      // CONVERT (SQL Server Function)
      StateMachineElement HandleCONVERT
          = new StateMachineElement(100, "CONVERT", D.SQLState.BEGIN_CONVERT, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Receives the target type first, because CONVERT puts the type before the expression.
      StateMachineElement CONVERT_DataType
          = new StateMachineElement(101, "Begin CONVERT DataType", D.SQLState.CONVERT_DATATYPE, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Length digits of the CONVERT type are recorded here, next to the type name.
      StateMachineElement CONVERT_DataType_Length_Begin
          = new StateMachineElement(102, "Begin CONVERT length", D.SQLState.BEGIN_CONVERT_LENGTH, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // When the length closes, the handler queues type plus length as one entry.
      StateMachineElement CONVERT_DataType_Length_End
          = new StateMachineElement(103, "End CONVERT length", D.SQLState.END_CONVERT_LENGTH, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Collects the expression tags after the comma. The recorded text is queued when a style
      // comma or the closing parenthesis arrives.
      StateMachineElement CONVERT_Expression
          = new StateMachineElement(104, "CONVERT Expression", D.SQLState.CONVERT_EXPRESSION, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Optional third argument; each style tag is queued in upper case.
      StateMachineElement CONVERT_Style
          = new StateMachineElement(105, "Begin CONVERT Style", D.SQLState.CONVERT_STYLE, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      // Accepting, so the parsing loop resets the machine after the converted value is stored.
      StateMachineElement EndCONVERT
          = new StateMachineElement(106, "End CONVERT", D.SQLState.END_CONVERT, isInitialState: false, isAcceptState: true, userData: D.Marker.EndRecording);


      // xml type modifiers CONTENT, DOCUMENT or a schema name inside the type's parentheses are
      // appended to the type text here.
      StateMachineElement DataType_XML_Schema_Begin
          = new StateMachineElement(107, "Begin XML Schema", D.SQLState.BEGIN_CONVERT_XML_SCHEMA, isInitialState: false, isAcceptState: false, userData: D.Marker.EndRecording);

      // Element for the end of an xml schema name, marked EndRecording like the schema start.
      StateMachineElement DataType_XML_Schema_End
          = new StateMachineElement(108, "Begin XML Schema", D.SQLState.END_XML_SCHEMA, isInitialState: false, isAcceptState: false, userData: D.Marker.EndRecording);


      // Nested expression
      StateMachineElement beginNested
          = new StateMachineElement(200, "NestedExpression", D.SQLState.BEGIN_NESTED_EXPRESSION, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);

      StateMachineElement nextExpression = new StateMachineElement(201, "NextExpression", D.SQLState.NEXT_EXPRESSION, isInitialState: false, isAcceptState: false, userData: D.Marker.BeginRecording);
      /* KEYWORD End */


      sm.Clear();

      // Registers the elements that the Link calls below connect.
      sm.AddNewElement(waitForExpression);

      sm.AddNewElement(beginNull);

      sm.AddNewElement(beginTrue);

      sm.AddNewElement(beginFalse);

      sm.AddNewElement(beginBinaryConstant);

      sm.AddNewElement(beginMoneyConstant);

      sm.AddNewElement(beginStringConst);

      sm.AddNewElement(beginUnicodeStringConst);

      sm.AddNewElement(beginNumberConstant);

      sm.AddNewElement(beginGeoStGeomFromText);
      sm.AddNewElement(beginGeoContent);
      sm.AddNewElement(geoContent);
      sm.AddNewElement(beginGeoPointFromText);
      sm.AddNewElement(endGeoContent);

      sm.AddNewElement(beginGeomStGeomFromText);
      sm.AddNewElement(beginGeomContent);
      sm.AddNewElement(geomContent);
      sm.AddNewElement(beginGeomPointFromText);
      sm.AddNewElement(endGeomContent);

      sm.AddNewElement(beginHierarchyId_Parse);
      sm.AddNewElement(beginHierarchyId);
      sm.AddNewElement(hierarchyIdContent);

      sm.AddNewElement(HandleCAST);
      sm.AddNewElement(CAST_Expression);
      sm.AddNewElement(EndCAST);

      sm.AddNewElement(HandleCONVERT);
      sm.AddNewElement(CONVERT_Expression);
      sm.AddNewElement(CONVERT_DataType_Length_End);
      sm.AddNewElement(CONVERT_Style);

      sm.AddNewElement(EndCONVERT);

      sm.AddNewElement(beginNested);
      sm.AddNewElement(nextExpression);

      // NULL, TRUE and FALSE each lead to an accepting state, and a comma leads from there back to
      // Ready.
      sm.Link(waitForExpression, beginNull, "Begin NULL", D.SQLKeyword.NULL);

      sm.Link(beginNull, waitForExpression, "End NULL", D.SQLKeyword.COMMA);

      sm.Link(waitForExpression, beginTrue, "Begin TRUE", D.SQLKeyword.TRUE);

      sm.Link(beginTrue, waitForExpression, "End FALSE", D.SQLKeyword.COMMA);

      sm.Link(waitForExpression, beginFalse, "Begin FALSE", D.SQLKeyword.FALSE);

      sm.Link(beginFalse, waitForExpression, "End FALSE", D.SQLKeyword.COMMA);

      // A 0x prefix starts a binary constant, and the self-link keeps the machine there for each
      // hex tag.
      sm.Link(waitForExpression, beginBinaryConstant, "Beginning of Binary constant", D.SQLKeyword.PREFIX_BINARY_CONSTANT); // 0x

      sm.Link(beginBinaryConstant, beginBinaryConstant, "Binary constant", AnyHexCharacterResolver);

      sm.Link(beginBinaryConstant, waitForExpression, "End of Binary constant ", D.SQLKeyword.COMMA);

      // A $ prefix starts a money constant; its digits are judged by the same resolver as plain
      // numbers.
      sm.Link(waitForExpression, beginMoneyConstant, "Beginning of Money constant", D.SQLKeyword.PREFIX_MONEY_CONSTANT); // $

      sm.Link(beginMoneyConstant, beginMoneyConstant, "Money constant", AnyNumberCharacterResolver);

      sm.Link(beginMoneyConstant, waitForExpression, "End of Money constant ", D.SQLKeyword.COMMA);

      // An apostrophe opens a string. AnyResolver then accepts any tag inside it, and the next tag
      // matched as a lone apostrophe closes it back to Ready.
      sm.Link(waitForExpression, beginStringConst, "Beginning of String constant", D.SQLKeyword.APOSTROPHE); // '

      sm.Link(beginStringConst, beginStringConst, "String constant", AnyResolver);

      sm.Link(beginStringConst, waitForExpression, "End of String constant ", D.SQLKeyword.APOSTROPHE); // '

      // The unicode prefix opens a string that is closed by an apostrophe, just like a plain
      // string.
      sm.Link(waitForExpression, beginUnicodeStringConst, "Beginning of Unicode String constant", D.SQLKeyword.PREFIX_UNICODE_STRING); // N'blah'

      sm.Link(beginUnicodeStringConst, beginUnicodeStringConst, "Unicode String constant", AnyResolver);

      sm.Link(beginUnicodeStringConst, waitForExpression, "End of Unicode String constant ", D.SQLKeyword.APOSTROPHE); // '

      // Any tag the number resolver accepts starts a number from Ready, and further accepted tags
      // stay in the number state.
      sm.Link(waitForExpression, beginNumberConstant, "Beginning of Number constant", AnyNumberCharacterResolver);

      sm.Link(beginNumberConstant, beginNumberConstant, "Number constant", AnyNumberCharacterResolver);

      sm.Link(beginNumberConstant, waitForExpression, "End of Number constant ", D.SQLKeyword.COMMA);

      // A $ after number tags moves to the money state. The handler skips the "$" tag, so the
      // value already built carries over.
      sm.Link(beginNumberConstant, beginMoneyConstant, "Money constant", D.SQLKeyword.PREFIX_MONEY_CONSTANT);
      //Geography methods STGeomFromText
      sm.Link(waitForExpression, beginGeoStGeomFromText, "Beginning of geography::STGeomFromText statement",
              D.SQLKeyword.GEOG_STGeomFromText);

      // After the geography function keyword, an opening parenthesis enters the content states,
      // where AnyGeoCommandResolver queues each tag it is consulted on.
      sm.Link(beginGeoStGeomFromText, beginGeoContent, "Open Geography content",
              D.SQLKeyword.LEFT_PARENTHESIS);

      // Content tags are accepted by the geo resolver both on entry and in the self-loop below.
      sm.Link(beginGeoContent, geoContent, "Geography content", AnyGeoCommandResolver);

      sm.Link(geoContent, geoContent, "Geography content ", AnyGeoCommandResolver);

      // The closing parenthesis triggers construction of the SqlGeography from the queued
      // statement name, text and SRID.
      sm.Link(geoContent, endGeoContent, "Close Geography content ", D.SQLKeyword.RIGHT_PARENTHESIS);

      //Geography methods STPointFromText
      sm.Link(waitForExpression, beginGeoPointFromText, "Beginning of geography::STGeomFromText statement",
              D.SQLKeyword.GEOG_STPointFromText);

      // STPointFromText shares the content and closing states of STGeomFromText; the queued
      // statement name tells them apart.
      sm.Link(beginGeoPointFromText, beginGeoContent, "Open Geography content",
              D.SQLKeyword.LEFT_PARENTHESIS);

      //Geometry methods STGeomFromText
      sm.Link(waitForExpression, beginGeomStGeomFromText, "Beginning of geomerty::STGeomFromText statement",
              D.SQLKeyword.GEOM_STGeomFromText);

      // Geometry mirrors geography with its own states, so the handler builds SqlGeometry instead.
      sm.Link(beginGeomStGeomFromText, beginGeomContent, "Open Geometry content",
              D.SQLKeyword.LEFT_PARENTHESIS);

      sm.Link(beginGeomContent, geomContent, "Geometry content", AnyGeoCommandResolver);

      sm.Link(geomContent, geomContent, "Geometry content ", AnyGeoCommandResolver);

      // Closing the geometry content hands the queue to END_GEOMETRY_CONTENT.
      sm.Link(geomContent, endGeomContent, "Close Geometry content ", D.SQLKeyword.RIGHT_PARENTHESIS);

      //Geometry methods STPointFromText
      sm.Link(waitForExpression, beginGeomPointFromText, "Beginning of geometry::STPointFromText statement",
              D.SQLKeyword.GEOM_STPointFromText);

      // Geometry STPointFromText reuses the geometry content states, just as on the geography
      // side.
      sm.Link(beginGeomPointFromText, beginGeomContent, "Open Geometry content",
              D.SQLKeyword.LEFT_PARENTHESIS);

      //HierarchyId::Parse method
      sm.Link(waitForExpression, beginHierarchyId_Parse, "Beginning of hierarchyid::Parse statement",
              D.SQLKeyword.HIERARCHYID_Parse);

      // hierarchyid::Parse needs an opening parenthesis first, then an apostrophe before the path
      // text.
      sm.Link(beginHierarchyId_Parse, beginHierarchyId, "Open HierarchyId content",
              D.SQLKeyword.LEFT_PARENTHESIS);

      // Inside the content, path tags and apostrophes loop in place, and
      // AnyHierarchyCommandResolver queues the path tags.
      sm.Link(beginHierarchyId, hierarchyIdContent, "HierarchyId content", D.SQLKeyword.APOSTROPHE);

      sm.Link(hierarchyIdContent, hierarchyIdContent, "HierarchyId content", AnyHierarchyCommandResolver);

      sm.Link(hierarchyIdContent, hierarchyIdContent, "HierarchyId content", D.SQLKeyword.APOSTROPHE);

      // The closing parenthesis leads to the state that parses the queued path.
      sm.Link(hierarchyIdContent, endHierarchyId, "Close HierarchyId content ", D.SQLKeyword.RIGHT_PARENTHESIS);

      // CAST ( expression AS type [ ( length ) ] ) is walked through the links that follow.
      sm.Link(waitForExpression, HandleCAST, "Beginning of CAST", D.SQLKeyword.CAST);

      sm.Link(HandleCAST, CAST_Expression, "Beginning of CAST Expression", D.SQLKeyword.LEFT_PARENTHESIS);

      sm.Link(CAST_Expression, CAST_Expression, "CAST Expression", AnyResolver);

      // AS separates the expression from the type; the first type tag after it makes the handler
      // queue the recorded expression.
      sm.Link(CAST_Expression, CAST_DataType, "Beginning of CAST DataType", D.SQLKeyword.AS);

      // Type names are accepted by AnyDataType, which checks them against the DT_ keywords.
      sm.Link(CAST_DataType, CAST_DataType, "CAST DataType", AnyDataType);

      sm.Link(CAST_DataType, CAST_DataType_Length_Begin, "Beginning of CAST Length", D.SQLKeyword.LEFT_PARENTHESIS);

      sm.Link(CAST_DataType_Length_Begin, CAST_DataType_Length_Begin, "CAST Length", AnyDecimalDigitResolver);

      // With a length, two closing parentheses are needed: one for the length and one for CAST
      // itself.
      sm.Link(CAST_DataType_Length_Begin, CAST_DataType_Length_End, "End of CAST Length", D.SQLKeyword.RIGHT_PARENTHESIS);

      sm.Link(CAST_DataType_Length_End, EndCAST, "End of CAST Length", D.SQLKeyword.RIGHT_PARENTHESIS);

      // Without a length, the type state closes CAST directly.
      sm.Link(CAST_DataType, EndCAST, "End of CAST", D.SQLKeyword.RIGHT_PARENTHESIS);

      // CONVERT ( type [ ( length ) ], expression [, style ] ) is walked through the links that
      // follow.
      sm.Link(waitForExpression, HandleCONVERT, "Beginning of CONVERT", D.SQLKeyword.CONVERT);

      sm.Link(HandleCONVERT, CONVERT_DataType, "Beginning of CONVERT DataType", D.SQLKeyword.LEFT_PARENTHESIS);

      sm.Link(CONVERT_DataType, CONVERT_DataType, "CONVERT DataType", AnyDataType);

      // A comma after a bare type moves to the expression.
      sm.Link(CONVERT_DataType, CONVERT_Expression, "Begin of CONVERT Expression", D.SQLKeyword.COMMA);

      sm.Link(CONVERT_DataType, CONVERT_DataType_Length_Begin, "Beginning of Length", D.SQLKeyword.LEFT_PARENTHESIS);

      sm.Link(CONVERT_DataType_Length_Begin, CONVERT_DataType_Length_Begin, "Length", AnyDecimalDigitResolver);

      // Inside the length parentheses, CONTENT, DOCUMENT or any other tag, such as a schema name,
      // switches to the xml schema state.
      sm.Link(CONVERT_DataType_Length_Begin, DataType_XML_Schema_Begin, "CONTENT", D.SQLKeyword.CONTENT);

      sm.Link(CONVERT_DataType_Length_Begin, DataType_XML_Schema_Begin, "DOCUMENT", D.SQLKeyword.DOCUMENT);

      sm.Link(CONVERT_DataType_Length_Begin, DataType_XML_Schema_Begin, "XML Schema Name", AnyResolver);

      // Schema name parts, including the dots and square brackets of a bracketed two-part name,
      // loop in place.
      sm.Link(DataType_XML_Schema_Begin, DataType_XML_Schema_Begin, "XML Schema Name", AnyResolver);

      sm.Link(DataType_XML_Schema_Begin, DataType_XML_Schema_Begin, "XML Schema Name", D.SQLKeyword.FULL_STOP);

      sm.Link(DataType_XML_Schema_Begin, DataType_XML_Schema_Begin, "XML Schema Name", D.SQLKeyword.LEFT_SQUARE_BRACKET);

      sm.Link(DataType_XML_Schema_Begin, DataType_XML_Schema_Begin, "XML Schema Name", D.SQLKeyword.RIGHT_SQUARE_BRACKET);

      // Both the schema state and the plain length state close through the same end-of-length
      // state.
      sm.Link(DataType_XML_Schema_Begin, CONVERT_DataType_Length_End, "End of CONVERT Length", D.SQLKeyword.RIGHT_PARENTHESIS);

      sm.Link(CONVERT_DataType_Length_Begin, CONVERT_DataType_Length_End, "End of CONVERT Length", D.SQLKeyword.RIGHT_PARENTHESIS);

      // After the length closes, a comma moves on to the expression.
      sm.Link(CONVERT_DataType_Length_End, CONVERT_Expression, "Begin of CONVERT Expression", D.SQLKeyword.COMMA);

      // Tags stay in the expression until a comma or closing parenthesis is matched as a keyword.
      sm.Link(CONVERT_Expression, CONVERT_Expression, "CAST Expression", AnyResolver);

      sm.Link(CONVERT_Expression, EndCONVERT, "End of CONVERT", D.SQLKeyword.RIGHT_PARENTHESIS);

      // A second comma starts the optional style, which runs until the closing parenthesis.
      sm.Link(CONVERT_Expression, CONVERT_Style, "Begin of CONVERT Style", D.SQLKeyword.COMMA);

      sm.Link(CONVERT_Style, CONVERT_Style, "Begin of CONVERT Style", AnyResolver);

      sm.Link(CONVERT_Style, EndCONVERT, "End of CONVERT", D.SQLKeyword.RIGHT_PARENTHESIS);

      // Start is called only after every element and link exists; the built machine is then kept
      // for the evaluator's lifetime.
      sm.Start();
      return sm;
    }

    /// <summary>
    /// Expression state machine element state changed handler
    /// </summary>
    /// <param name="sender">Sender state machine object</param>
    /// <param name="e">State changed event parameters</param>
    /// <exception cref="Exception">Expression evaluation error</exception>
    /// <exception cref="Exception">Expression evaluation is null</exception>
    private void StateChangedHandler(object sender, StateChangedEventArgs e)
    {
      try
      {
        // SourceText is the tag that caused the transition, and each case below decides how that
        // tag changes the value.
        string text = e.SourceText;

        StateMachine stateMachine = sender as StateMachine;

        // A null current element means the transition left the machine in its error state. This is
        // reported with the whole expression and thrown.
        if (stateMachine.Current == null)
        {
          RaiseError(m_row + 1, m_column + 1, string.Format("Expression evaluation failed. Expression: '{0}', Error: The State machine is in the ERROR state.", m_CurrentExpression));
          throw new Exception(string.Format("Expression evaluation failed. Expression: '{0}', Error: The State machine is in the ERROR state.", m_CurrentExpression));
        }

        // Elements without a Marker in userData, such as Ready, skip value handling and only reach
        // the status logging below.
        if (stateMachine.Current.UserData != null
            && stateMachine.Current.UserData is D.Marker)
        {
          D.Marker newState = (D.Marker)stateMachine.Current.UserData;

          // m_RecordingState is only ever set to BeginRecording here and back to None by Evaluate.
          // As a result, the recorder is cleared only once per Evaluate call, on the first marked
          // state; later states clear it themselves when needed.
          if (m_RecordingState != D.Marker.BeginRecording
              && ((newState & D.Marker.BeginRecording) == D.Marker.BeginRecording))
          {
            m_RecordingState = D.Marker.BeginRecording;
            m_Recorder.Clear();
          }

          if (m_RecordingState == D.Marker.EndRecording)
          {
            switch ((D.SQLState)stateMachine.Current.Value)
            {
              case D.SQLState.STRING_CONSTANT:
              {
                m_Value = m_Recorder.ToString();
                break;
              }
              case D.SQLState.UNICODE_STRING_CONSTANT:
              {
                m_Value = m_Recorder.ToString();
                break;
              }
              default: //Not able to recognize this state, throw exception
              {
                throw new NotSupportedException("Recorder value is not matched.");
              }
            }
          }

          // Once recording has begun, every marked state runs this switch, including those marked
          // EndRecording.
          if (m_RecordingState == D.Marker.BeginRecording)
          {
            // State is published before the case runs, so it holds this state even if the case
            // throws.
            State = (D.SQLState)stateMachine.Current.Value;

            switch ((D.SQLState)stateMachine.Current.Value)
            {
              // Geography and geometry content tags are queued by AnyGeoCommandResolver during the
              // transition, so these states add nothing here.
              case D.SQLState.BEGIN_GEOGRAPHY_CONTENT:
              {
                break;
              }
              case D.SQLState.GEOGRAPHY_CONTENT:
              {
                break;
              }
              case D.SQLState.BEGIN_GEOMETRY_CONTENT:
              {
                break;
              }
              case D.SQLState.GEOMETRY_CONTENT:
              {
                break;
              }
              // NULL, TRUE and FALSE set the value at once, and the loop then resets the machine
              // because these states are accepting.
              case D.SQLState.BEGIN_NULL:
              {
                m_Value = null;
                break;
              }
              case D.SQLState.TRUE:
              {
                m_Value = true;
                break;
              }
              case D.SQLState.FALSE:
              {
                m_Value = false;
                break;
              }
              // The opening apostrophe itself is skipped, and every other tag is appended with
              // doubled quotes collapsed. For example, an inner tag it''s yields it's. m_Value is
              // refreshed after each tag, so it holds the text so far even if no closing quote
              // follows.
              case D.SQLState.STRING_CONSTANT:
              {
                if (text != SQLParserHelpers.GetStringValue(new object[] { D.SQLKeyword.APOSTROPHE }, true))
                {
                  m_Recorder.Append(text.Replace("''", "'"));
                  m_Value = m_Recorder.ToString();
                }
                break;
              }

              // Both the unicode prefix and a lone apostrophe are skipped; the rest is recorded
              // like a plain string.
              case D.SQLState.UNICODE_STRING_CONSTANT:
              {
                if (text != SQLParserHelpers.GetStringValue(new object[] { D.SQLKeyword.PREFIX_UNICODE_STRING }, true)
                    && text != SQLParserHelpers.GetStringValue(new object[] { D.SQLKeyword.APOSTROPHE }, true))
                {
                  m_Recorder.Append(text.Replace("''", "'"));
                  m_Value = m_Recorder.ToString();
                }
                break;
              }
              // Tags holding "." or "$" carry no digits and are skipped. The first digit tag sets
              // the whole part, and a later one adds the fraction. For example, "$", "12", "." and
              // "50" give 12L and then 12 + 50/100 = 12.5 as a decimal.
              case D.SQLState.MONEY_CONSTANT:
              {
                if (!text.Contains('.')
                    && !text.Contains('$'))
                {
                  // A tag starting with "-" sets the sign for the digits that follow. A lone "-"
                  // fails the parse below and leaves m_Value null, so the next digit tag takes the
                  // sign.
                  if (text.StartsWith("-"))
                  {
                    m_sign = -1;
                  }

                  if (m_Value == null)
                  {
                    // With a pending minus, the magnitude of Int64.MinValue is mapped straight to
                    // the minimum. For example, "-" then "9223372036854775808" gives
                    // -9223372036854775808, which Int64.TryParse could not produce from the
                    // unsigned digits.
                    if (text == LONG_MIN_ABS && m_sign == -1)
                    {
                      m_Value = Int64.MinValue;
                    }
                    else if (text == DECIMAL_MIN_ABS && m_sign == -1)
                    {
                      // All three 32-bit parts set to -1 (every bit on) with the negative flag and
                      // scale 0 give Decimal.MinValue.
                      m_Value = new Decimal(-1, -1, -1, true, 0);
                    }
                    else if (text == DOUBLE_MIN_ABS && m_sign == -1)
                    {
                      m_Value = Double.MinValue;
                    }
                    else
                    {
                      Int64 iv = 0;
                      // Digits that do not fit in Int64 leave the money value null.
                      if (Int64.TryParse(text, out iv))
                      {
                        m_Value = iv * m_sign;
                      }
                      else
                      {
                        m_Value = null;
                      }
                    }
                  }
                  else
                  {
                    // A value already exists, so this tag is read as the fraction part.
                    Decimal res = 0;

                    if (m_Value is Int64)
                    {
                      decimal integerPart = Convert.ToDecimal(m_Value);
                      Int64 fractionDigits = 0;

                      // The fraction is divided by 10 once per character, so leading zeros count:
                      // "05" gives 0.05 while "5" gives 0.5. The sign is applied to the fraction
                      // too, so "-", "12", "." and "50" give -12 + (-0.5) = -12.5.
                      if (Int64.TryParse(text, out fractionDigits))
                      {
                        double dblRes = fractionDigits;
                        double dblVal = fractionDigits;
                        double factor = 1;
                        for (int i = 0; i < text.Length; i++)
                        {
                          dblVal /= 10;
                          factor *= 10;
                        }
                        dblRes = dblRes / factor;
                        // The fraction is computed in double and cast to decimal before being
                        // added to the decimal whole part.
                        m_Value = integerPart + (decimal)(dblRes * m_sign);
                      }
                      else
                      {
                        m_Value = null;
                      }
                    }
                    else if (Decimal.TryParse(text, m_GeneralNumberStyles, m_GeneralCulture, out res))
                    {
                      // When the existing value is not Int64, this tag's signed decimal value
                      // replaces it.
                      m_Value = res * m_sign;
                    }
                    else
                    {
                      m_Value = null;
                    }
                  }
                }

                break;
              }
              case D.SQLState.NUMBER_CONSTANT:
              {
                // Tags containing "." are skipped, so "12", "." and "5" are read as whole part
                // then fraction; a single tag such as "1.5" contributes nothing.
                if (!text.Contains('.'))
                {
                  // A tag starting with E begins the exponent. The current value becomes the
                  // mantissa, and the tags after it build the exponent text.
                  if (text.ToUpper().StartsWith("E"))
                  {
                    m_Exponent = "";
                    m_ValueScientific = Convert.ToDouble(m_Value);
                  }
                  else if (m_Exponent == null)
                  {
                    // Same sign handling as money: a lone "-" fails every parse, leaves m_Value
                    // null, and the next digit tag is negated.
                    if (text.StartsWith("-"))
                    {
                      m_sign = -1;
                    }

                    Int64 iv = 0;
                    Decimal dv = 0;
                    Double dblVal = 0;
                    // The first digit tag tries Int64, then decimal, then double, after the
                    // minimum-value magnitudes are checked. For example, "12345678901234567890" is
                    // too big for Int64 and becomes a decimal.
                    if (m_Value == null)
                    {
                      if (text == LONG_MIN_ABS && m_sign == -1)
                      {
                        m_Value = Int64.MinValue;
                      }
                      else if (text == DECIMAL_MIN_ABS && m_sign == -1)
                      {
                        m_Value = new Decimal(-1, -1, -1, true, 0);
                      }
                      else if (text == DOUBLE_MIN_ABS && m_sign == -1)
                      {
                        m_Value = Double.MinValue;
                      }
                      else if (Int64.TryParse(text, out iv))
                      {
                        m_Value = iv * m_sign;
                      }
                      else if (Decimal.TryParse(text, m_GeneralNumberStyles, m_GeneralCulture, out dv))
                      {
                        m_Value = dv * m_sign;
                      }
                      else if (Double.TryParse(text, m_GeneralNumberStyles, m_GeneralCulture, out dblVal))
                      {
                        m_Value = dblVal * m_sign;
                      }
                      else
                      {
                        m_Value = null;
                      }
                    }
                    else
                    {
                      if (m_Value is Int64)
                      {
                        // An existing Int64 value means this tag is the fraction, and the result
                        // becomes a double. For example, 3 followed by "25" gives 3 + 25/100 =
                        // 3.25, and with a pending minus -3 + (-0.25) = -3.25.
                        double integerPart = Convert.ToDouble(m_Value);
                        Int64 fractionDigits = 0;
                        if (Int64.TryParse(text, out fractionDigits))
                        {
                          double dblRes = fractionDigits;
                          double dblVal1 = fractionDigits;
                          double factor = 1;
                          for (int i = 0; i < text.Length; i++)
                          {
                            dblVal1 /= 10;
                            factor *= 10;
                          }
                          dblRes = dblRes / factor;
                          m_Value = integerPart + dblRes * m_sign;
                        }
                        else
                        {
                          m_Value = null;
                        }
                      }
                      else if (Decimal.TryParse(text, m_GeneralNumberStyles, m_GeneralCulture, out dv))
                      {
                        // A decimal whole part gets its fraction as a decimal, divided by 10 once
                        // per character. For example, "5" after 12345678901234567890 adds 0.5
                        // without leaving decimal precision.
                        if (m_Value is Decimal)
                        {
                          for (int i = 0; i < text.Length; i++)
                          {
                            dv /= 10;
                          }
                          m_Value = (Decimal)m_Value + dv * m_sign;
                        }
                        else
                        {
                          // Any other existing value, such as a double, is replaced by this tag's
                          // signed value.
                          m_Value = dv * m_sign;
                        }
                      }
                      else if (Double.TryParse(text, m_GeneralNumberStyles, m_GeneralCulture, out dblVal))
                      {
                        m_Value = dblVal * m_sign;
                      }
                      else
                      {
                        m_Value = null;
                      }
                    }
                  }
                  else
                  {
                    // Exponent tags are concatenated and reparsed each time, and the value updates
                    // whenever the text is a valid int. For example, mantissa 1.5 with tags "+"
                    // then "3" gives "+3" and 1.5 × 10^3 = 1500. A lone "+" does not parse and
                    // leaves the value as it was.
                    m_Exponent = string.Format("{0}{1}", m_Exponent, text);
                    int iValue = 0;
                    if (int.TryParse(m_Exponent.Trim().TrimStart('E').TrimStart('e'), out iValue))
                    {
                      m_Value = m_ValueScientific * Math.Pow(10, iValue);
                    }
                  }
                }
                break;
              }
              case D.SQLState.BINARY_CONSTANT:
              {
                // Each hex tag other than the bare 0x prefix replaces the value with its own text,
                // so the result is the hex string rather than a byte array.
                if (Helpers.IsStringHex(text) && text.ToLower() != "0x")
                {
                  m_Value = text;
                }
                break;
              }
              case D.SQLState.BEGIN_CAST:
              {
                // Starting a CAST discards any earlier value, queued entries and recorded text,
                // because CAST reuses the shared queue and recorder.
                m_Value = null;
                m_EvaluationQueue.Clear();
                m_Recorder.Clear();
                break;
              }
              case D.SQLState.CAST_EXPRESSION:
              {
                // The opening parenthesis is left out while the recorder is empty. After that,
                // every tag, parentheses included, is recorded as part of the inner expression.
                if (!text.StartsWith("(") || !string.IsNullOrEmpty(m_Recorder.ToString()))
                {
                  m_Recorder.Append(text);
                }
                break;
              }
              case D.SQLState.CAST_DATA_TYPE:
              {
                // The AS tag itself is ignored. The first tag after it finds the inner expression
                // still recorded and queues it; a tag that arrives with an empty recorder is
                // recorded as the type text.
                if (!text.ToUpper().StartsWith("AS"))
                {
                  if (!string.IsNullOrWhiteSpace(m_Recorder.ToString()))
                  {
                    string expression = m_Recorder.ToString().Trim();
                    m_EvaluationQueue.Enqueue(expression);
                    m_Recorder.Clear();
                  }
                  else
                  {
                    m_Recorder.Append(text);
                  }
                }
                break;
              }

              case D.SQLState.BEGIN_LENGTH_MODIFIER:
              {
                // Length parentheses and digits are appended to the recorded type text.
                m_Recorder.Append(text);
                break;
              }

              case D.SQLState.END_LENGTH_MODIFIER:
              {
                m_Recorder.Append(text);
                break;
              }

              case D.SQLState.END_CAST:
              {
                // Whatever is still recorded, normally the type, is queued last, so the queue
                // holds the expression first and the type second.
                if (!string.IsNullOrWhiteSpace(m_Recorder.ToString()))
                {
                  string toBeCasted = m_Recorder.ToString();
                  m_EvaluationQueue.Enqueue(toBeCasted);
                  m_Recorder.Clear();
                }

                if (m_EvaluationQueue.Count > 0)
                {
                  // The inner expression is evaluated by a separate evaluator, so its tags cannot
                  // disturb this machine, queue or recorder. GetDataType then turns the type text
                  // into a keyword plus options, and ConvertValue applies them with no style.
                  string expression = m_EvaluationQueue.Dequeue();
                  ExpressionEvaluator ee = new ExpressionEvaluator();
                  object val = ee.Evaluate(expression);
                  if (m_EvaluationQueue.Count > 0)
                  {
                    string p1 = m_EvaluationQueue.Dequeue();
                    string convertOptions = string.Format("{0}", 30);
                    D.SQLKeyword dataType = SQLParserHelpers.GetDataType(p1, out convertOptions);
                    m_Value = SQLParserHelpers.ConvertValue(val, dataType, convertOptions, null);
                  }
                  else
                  {
                    // A CAST with no queued type fails here rather than returning the unconverted
                    // value.
                    throw new Exception(string.Format("The evaluation queue is empty. It is not possible to evaluate the CAST command."));
                  }
                }
                else
                {
                  throw new Exception(string.Format("The evaluation queue is empty. It is not possible to evaluate the CAST command."));
                }

                break;
              }
              case D.SQLState.BEGIN_CONVERT:
              {
                // CONVERT starts from an empty value, queue and recorder for the same reason as
                // CAST.
                m_Value = null;
                m_EvaluationQueue.Clear();
                m_Recorder.Clear();
                break;
              }

              case D.SQLState.CONVERT_DATATYPE:
              {
                // The opening parenthesis is skipped while nothing is recorded, and type tags are
                // appended after it. The comma that ends a bare type is handled by the expression
                // state, which queues the recorded type.
                if (!text.StartsWith("(") || !string.IsNullOrEmpty(m_Recorder.ToString()))
                {
                  m_Recorder.Append(text);
                }
                else
                {
                  if (text.StartsWith(",")
                      || !string.IsNullOrEmpty(m_Recorder.ToString()))
                  {
                    m_Recorder.Append(text);
                    m_EvaluationQueue.Enqueue(m_Recorder.ToString().Trim());
                    m_Recorder.Clear();
                  }
                }
                break;
              }
              case D.SQLState.BEGIN_CONVERT_LENGTH:
              {
                // Length parentheses and digits follow the type name in the recorder.
                m_Recorder.Append(text);
                break;
              }

              case D.SQLState.END_CONVERT_LENGTH:
              {
                // Closing the length queues type plus length as one entry, such as "varchar(10)".
                // The recorder is then cleared, so the following comma queues nothing more.
                m_Recorder.Append(text);
                m_EvaluationQueue.Enqueue(m_Recorder.ToString().Trim());
                m_Recorder.Clear();
                break;
              }
              case D.SQLState.CONVERT_EXPRESSION:
              {
                // Check for the context
                if (!text.StartsWith(",")
                    && (D.SQLState)stateMachine.Previous.Value != D.SQLState.END_CONVERT_LENGTH
                    && (D.SQLState)stateMachine.Previous.Value != D.SQLState.CONVERT_DATATYPE)
                {
                  m_Recorder.Append(text);
                }
                else if (text.StartsWith(","))
                {
                  string expression = m_Recorder.ToString().Trim();
                  if (!string.IsNullOrWhiteSpace(expression))
                  {
                    m_EvaluationQueue.Enqueue(expression);
                  }
                  m_Recorder.Clear();
                }
                break;
              }
              case D.SQLState.CONVERT_STYLE:
              {
                // Entering the style state queues the recorded expression, and each later
                // non-comma tag is queued upper-cased as the style.
                if (!string.IsNullOrEmpty(m_Recorder.ToString()))
                {
                  m_EvaluationQueue.Enqueue(m_Recorder.ToString().Trim());
                  m_Recorder.Clear();
                }

                text = text.ToUpper();
                if (!text.StartsWith(",")
                    && !string.IsNullOrWhiteSpace(text))
                {
                  m_EvaluationQueue.Enqueue(text);
                }
                break;
              }

              case D.SQLState.END_CONVERT:
              {
                // The queue order is type, expression, then an optional style. For example,
                // CONVERT(varchar(10), 12, 1) queues "varchar(10)", "12" and "1". The expression
                // is then evaluated by its own evaluator and converted with the style, or with a
                // null style if none was given.
                if (!string.IsNullOrEmpty(m_Recorder.ToString()))
                {
                  m_EvaluationQueue.Enqueue(m_Recorder.ToString().Trim());
                  m_Recorder.Clear();
                }

                if (m_EvaluationQueue.Count > 0)
                {
                  string p1 = m_EvaluationQueue.Dequeue();
                  if (m_EvaluationQueue.Count > 0)
                  {
                    string expression = m_EvaluationQueue.Dequeue();
                    string stylep3 = null;
                    if (m_EvaluationQueue.Any())
                    {
                      stylep3 = m_EvaluationQueue.Dequeue();
                    }
                    ExpressionEvaluator ee = new ExpressionEvaluator();
                    object val = ee.Evaluate(expression);
                    string convertOptions = string.Format("{0}", 30);
                    D.SQLKeyword dataType = SQLParserHelpers.GetDataType(p1, out convertOptions);
                    m_Value = SQLParserHelpers.ConvertValue(val, dataType, convertOptions, stylep3);
                  }
                  else
                  {
                    // A CONVERT with only a type queued cannot be evaluated and fails.
                    throw new Exception(string.Format("The evaluation queue is empty. It is not possible to evaluate the CONVERT command."));
                  }
                }
                else
                {
                  throw new Exception(string.Format("The evaluation queue is empty. It is not possible to evaluate the CONVERT command."));
                }

                break;
              }
              case D.SQLState.GEOGRAPHY_STATEMENT:
              {
                // The trimmed function name is queued first, and END_GEOGRAPHY_CONTENT reads it
                // back to choose the constructor.
                m_EvaluationQueue.Enqueue(text.Trim());
                break;
              }
              case D.SQLState.END_GEOGRAPHY_CONTENT:
              {
                // The queue must hold the statement, then the tagged text, then the SRID, in that
                // order. Entries beyond the third are cleared once the value is built.
                if (m_EvaluationQueue.Count >= 3)
                {
                  string stmt = m_EvaluationQueue.Dequeue();
                  string geoText = m_EvaluationQueue.Dequeue();
                  if (string.IsNullOrWhiteSpace(geoText))
                  {
                    throw new Exception(@"Geography tagged text is empty for SQL Geography statement.");
                  }
                  string srid = m_EvaluationQueue.Dequeue();

                  // Statement names are compared case-insensitively. The SRID must parse as an int
                  // before SqlGeography is asked to build the instance.
                  if (!string.IsNullOrWhiteSpace(stmt)
                      && stmt.Equals("geography::STPointFromText", StringComparison.InvariantCultureIgnoreCase))
                  {
                    int nSRID = 0;
                    if (!int.TryParse(srid, out nSRID))
                    {
                      throw new Exception(string.Format("Invalid SRID value: {0}", srid));
                    }
                    SqlGeography geo = SqlGeography.STPointFromText(new SqlChars(new SqlString(geoText)), nSRID);
                    m_Value = geo;
                    m_EvaluationQueue.Clear();
                    // Resetting here returns the machine to Ready as soon as the value is built,
                    // because the closing content state is not accepting.
                    stateMachine.Reset();
                  }
                  else if (!string.IsNullOrWhiteSpace(stmt)
                      && stmt.Equals("geography::STGeomFromText", StringComparison.InvariantCultureIgnoreCase))
                  {
                    int nSRID = 0;
                    if (!int.TryParse(srid, out nSRID))
                    {
                      throw new Exception(string.Format("Invalid SRID value: {0}", srid));
                    }
                    SqlGeography geo = SqlGeography.STGeomFromText(new SqlChars(new SqlString(geoText)), nSRID);
                    m_Value = geo;
                    m_EvaluationQueue.Clear();
                    stateMachine.Reset();
                  }
                  else
                  {
                    throw new NotImplementedException(string.Format("The statement: '{0}' is not supported.", stmt));
                  }
                }
                else
                {
                  throw new NotImplementedException("The Geography statement has not enough parameters.");
                }
                break;
              }
              case D.SQLState.GEOMETRY_STATEMENT:
              {
                // Geometry uses the same three-entry queue layout as geography, with the function
                // name queued first.
                m_EvaluationQueue.Enqueue(text.Trim());
                break;
              }
              case D.SQLState.END_GEOMETRY_CONTENT:
              {
                // Same checks as geography (statement, non-blank text, int SRID), but building
                // SqlGeometry.
                if (m_EvaluationQueue.Count >= 3)
                {
                  string stmt = m_EvaluationQueue.Dequeue();
                  string geoText = m_EvaluationQueue.Dequeue();
                  if (string.IsNullOrWhiteSpace(geoText))
                  {
                    throw new Exception(@"Geometry tagged text is empty for SQL Geometry statement.");
                  }
                  string srid = m_EvaluationQueue.Dequeue();

                  if (!string.IsNullOrWhiteSpace(stmt)
                      && stmt.Equals("geometry::STPointFromText", StringComparison.InvariantCultureIgnoreCase))
                  {
                    int nSRID = 0;
                    if (!int.TryParse(srid, out nSRID))
                    {
                      throw new Exception(string.Format("Invalid SRID value: {0}", srid));
                    }
                    SqlGeometry geo = SqlGeometry.STPointFromText(new SqlChars(new SqlString(geoText)), nSRID);
                    m_Value = geo;
                    m_EvaluationQueue.Clear();
                    stateMachine.Reset();
                  }
                  else if (!string.IsNullOrWhiteSpace(stmt)
                      && stmt.Equals("geometry::STGeomFromText", StringComparison.InvariantCultureIgnoreCase))
                  {
                    int nSRID = 0;
                    if (!int.TryParse(srid, out nSRID))
                    {
                      throw new Exception(string.Format("Invalid SRID value: {0}", srid));
                    }
                    SqlGeometry geo = SqlGeometry.STGeomFromText(new SqlChars(new SqlString(geoText)), nSRID);
                    m_Value = geo;
                    m_EvaluationQueue.Clear();
                    stateMachine.Reset();
                  }
                  else
                  {
                    throw new NotImplementedException(string.Format("The statement: '{0}' is not supported.", stmt));
                  }
                }
                else
                {
                  throw new NotImplementedException("The Geometry statement has not enough parameters.");
                }
                break;
              }
              case D.SQLState.HIERARCHYID_STATEMENT:
              {
                // The hierarchyid function name is queued first so the closing state can check it.
                m_EvaluationQueue.Enqueue(text.Trim());
                break;
              }
              case D.SQLState.BEGIN_HIERARCHYID_CONTENT:
              case D.SQLState.HIERARCHYID_CONTENT:
              {
                // Parentheses, lone apostrophes and blank tags are not queued, so only path text
                // follows the statement name.
                if (!string.IsNullOrWhiteSpace(text)
                    && text.Trim() != "'" && text.Trim() != "(")
                {
                  m_EvaluationQueue.Enqueue(text.Trim());
                }
                break;
              }
              case D.SQLState.END_HIERARCHYID_CONTENT:
              {
                // Only the HierarchyId::Parse() method is supported
                // The content will be built using the m_EvaluationQueue
                if (m_EvaluationQueue.Count >= 2)
                {
                  // The first entry is the statement name, and the second is the path text passed
                  // to SqlHierarchyId.Parse, such as "/1/2/". Any further entries are cleared
                  // after parsing.
                  string stmt = m_EvaluationQueue.Dequeue();
                  string hierarchyIdText = m_EvaluationQueue.Dequeue();
                  if (string.IsNullOrWhiteSpace(hierarchyIdText))
                  {
                    throw new Exception(@"HierarchyId input text is empty for SQL HierarchyId statement.");
                  }

                  if (!string.IsNullOrWhiteSpace(stmt)
                      && stmt.Equals("hierarchyid::Parse", StringComparison.InvariantCultureIgnoreCase))
                  {
                    m_Value = SqlHierarchyId.Parse(new SqlString(hierarchyIdText));
                    m_EvaluationQueue.Clear();
                    stateMachine.Reset();
                  }
                  else
                  {
                    throw new NotImplementedException(string.Format("The statement: '{0}' is not supported.", stmt));
                  }
                }
                else
                {
                  throw new NotImplementedException("The HierarchyId statement has not enough parameters.");
                }
                break;
              }

              case D.SQLState.BEGIN_CAST_XML_SCHEMA:
              {
                // xml type modifiers are appended to the recorded type text so they reach
                // GetDataType together with it.
                m_Recorder.Append(text);
                break;
              }

              case D.SQLState.BEGIN_CONVERT_XML_SCHEMA:
              {
                m_Recorder.Append(text);
                break;
              }

              // A marked state with no case here is treated as unsupported input rather than
              // ignored.
              default: //Not able to recognize this state, throw exception
              {
                throw new NotSupportedException("Recorder value is not matched.");
              }
            }
          }
        }

        Helpers.LogDebug(string.Format("    Status: {0} => ({1})", e.Status.ToString(), stateMachine.Current));
        // Status only drives logging, except Error, which is raised and thrown even if value
        // handling succeeded.
        switch (e.Status)
        {
          case D.StateMachineStatus.None:
          {
            Helpers.LogDebug("### NONE     ###");
            break;
          }
          case D.StateMachineStatus.Ready:
          {
            Helpers.LogInfo("### READY & ACCEPTED ###");
            break;
          }
          case D.StateMachineStatus.Accepted:
          {
            Helpers.LogInfo("### ACCEPTED ###");
            Helpers.LogDebug(string.Format("Value: {0}", m_Value));
            break;
          }
          case D.StateMachineStatus.Error:
          {
            Helpers.LogError("### ERROR    ###");
            RaiseError(m_row + 1, m_column + 1, string.Format("Expression evaluation failed. Expression: '{0}', Parser fault.", m_CurrentExpression));
            throw new Exception(string.Format("Expression evaluation failed. Expression: '{0}', Parser fault.", m_CurrentExpression));
          }
          default:
            break;
        }
      }
      catch (ParserException ex)
      {
        // A ParserException from value handling is reported through the event with the expression
        // text before it is rethrown; other exception types pass through unreported.
        RaiseError(m_row + 1, m_column + 1, string.Format("Expression evaluation failed. Expression: '{0}', Error: {1}", m_CurrentExpression, ex.Message));
        throw ex;
      }
    }

    /// <summary>
    /// Raises the <see cref="m_OnParseError"/> event
    /// </summary>
    /// <param name="line">Current line</param>
    /// <param name="column">Current column</param>
    /// <param name="description">Error description</param>
    private void RaiseError(int line, int column, string description)
    {
      // Callers pass 1-based line and column by adding 1. The message is logged whether or not a
      // handler is attached.
      var error = string.Format("Parsing Error at Ln: {0}, Col: {1}. Description: {2}", line, column, description);
      Helpers.LogError(error);
      if (m_OnParseError != null)
        m_OnParseError(error);
    }
    #endregion

    #region State Element Resolvers

    /// <summary>
    /// Resolves any literal value during state machine transition
    /// </summary>
    /// <param name="sender">Sender state machine object for which to check any transition if possible</param>
    /// <param name="element">Sender state machine element</param>
    /// <param name="conditions">
    /// List of the conditions (parameters) which should the method use in order to evaluate the expression
    /// </param>
    /// <returns>Always true</returns>
    /// <remarks>
    /// Conditions should be added in the StateMachineElement.Resolver parameter while building state machine.
    /// </remarks>
    private bool AnyResolver(object sender, StateMachineElement element, params object[] conditions)
    {
      // Accepts every tag, which lets strings, CAST and CONVERT expressions, styles and schema
      // names contain arbitrary text.
      return true;
    }

    /// <summary>
    /// Resolves any hex character as value during state machine transition
    /// </summary>
    /// <param name="sender">Sender state machine object for which to check any transition if possible</param>
    /// <param name="element">Sender state machine element</param>
    /// <param name="conditions">
    /// List of the conditions (parameters) which should the method use in order to evaluate the expression
    /// </param>
    /// <returns>True if the first element of the <paramref name="conditions"/> is any of hex characters specified</returns>
    /// <remarks>
    /// Conditions should be added in the StateMachineElement.Resolver parameter while building state machine.
    /// </remarks>
    private bool AnyHexCharacterResolver(object sender, StateMachineElement element, params object[] conditions)
    {
      // No conditions means nothing to check, so the transition is refused.
      if (conditions == null || conditions.Count() == 0)
      {
        return false;
      }

      else
      {
        object value = conditions[0];
        // A null condition is accepted.
        if (value == null)
        {
          return true;
        }

        // A char condition passes only for 0-9, a-f or A-F.
        if (value is char)
          if ((char)value >= '0' && (char)value <= '9' ||
              (char)value >= 'a' && (char)value <= 'f' ||
              (char)value >= 'A' && (char)value <= 'F')
            return true;

        // Strings are judged by Helpers.IsStringHex; anything else is refused.
        if (value is string && Helpers.IsStringHex((string)value))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Resolves any number related character as value during state machine transition
    /// </summary>
    /// <param name="sender">Sender state machine object for which to check any transition if possible</param>
    /// <param name="element">Sender state machine element</param>
    /// <param name="conditions">
    /// List of the conditions (parameters) which should the method use in order to evaluate the expression
    /// </param>
    /// <returns>
    /// True if the first element of the <paramref name="conditions"/> is a character, or a string made of 
    /// numeric related characters only
    /// </returns>
    /// <remarks>
    /// Conditions should be added in the StateMachineElement.Resolver parameter while building state machine.
    /// </remarks>
    private bool AnyNumberCharacterResolver(object sender, StateMachineElement element, params object[] conditions)
    {
      if (conditions == null || conditions.Count() == 0)
      {
        return false;
      }

      object value = conditions[0];
      if (value == null)
      {
        return true;
      }

      // Any char is accepted, not only digits.
      if (value is char)
        return true;

      // Allowed characters for string tags are digits, E or e, signs and the decimal point, so
      // "1.5E+3" and "-" pass while "12a" fails.
      string digits = "0123456789Ee+-.";
      if (value is string)
      {
        var stringValue = (string)value;
        // Characters outside ASCII are encoded as "?" and so fail the check. An empty string
        // passes, because All is true on an empty sequence.
        var res = Encoding.ASCII.GetBytes(stringValue).All(a => digits.Any(d => d == a));

        return res;
      }
      return false;
    }

    /// <summary>
    /// Resolves any decimal digit related character as value during state machine transition
    /// </summary>
    /// <param name="sender">Sender state machine object for which to check any transition if possible</param>
    /// <param name="element">Sender state machine element</param>
    /// <param name="conditions">
    /// List of the conditions (parameters) which should the method use in order to evaluate the expression
    /// </param>
    /// <returns>
    /// True if the first element of the <paramref name="conditions"/> is any character from the set of 
    /// decimal digit
    /// </returns>
    /// <remarks>
    /// Conditions should be added in the StateMachineElement.Resolver parameter while building state machine.
    /// </remarks>
    private bool AnyDecimalDigitResolver(object sender, StateMachineElement element, params object[] conditions)
    {
      if (conditions == null || conditions.Count() == 0)
      {
        return false;
      }

      object value = conditions[0];
      if (value == null)
      {
        return true;
      }

      // A char condition passes only for the digits 0 to 9.
      if (value is char)
        if (((char)value >= '0' && (char)value <= '9'))  //digits 0..9
          return true;


      // Int64.TryParse with default styles also accepts a leading sign and surrounding whitespace,
      // so "-5" and " 7 " pass as digits.
      Int64 iVal = 0;
      if (value is string && Int64.TryParse((string)value, out iVal))
        return true;

      return false;
    }

    /// <summary>
    /// Resolves any data type value during state machine transition
    /// </summary>
    /// <param name="sender">Sender state machine object for which to check any transition if possible</param>
    /// <param name="element">Sender state machine element</param>
    /// <param name="conditions">
    /// List of the conditions (parameters) which should the method use in order to evaluate the expression
    /// </param>
    /// <returns>
    /// True if the first element of the <paramref name="conditions"/> is any data type defined
    /// </returns>
    /// <remarks>
    /// Conditions should be added in the StateMachineElement.Resolver parameter while building state machine.
    /// </remarks>
    private bool AnyDataType(object sender, StateMachineElement element, params object[] conditions)
    {
      if (conditions == null || conditions.Count() == 0)
      {
        return false;
      }

      // The list is rebuilt on every call from the keyword texts whose enum name starts with DT_.
      List<string> supportedDataTypes = 
        SQLParserHelpers.KeywordsLookup.Where(w=>w.Value.ToString().StartsWith("DT_")).Select(s => s.Key).ToList();

      // Every condition must be a string naming one of those types, compared case-insensitively.
      return conditions.All(a => a is string && supportedDataTypes.Any(dt => dt.ToLower() == ((string)a).ToLower()));
    }

    /// <summary>
    /// Besides accepting the transition, this queues each condition as a string, so geography and
    /// geometry content reaches the END_*_CONTENT handlers through the queue. A null condition is
    /// queued as null, and a non-string one throws InvalidCastException.
    /// </summary>
    private bool AnyGeoCommandResolver(object sender, StateMachineElement element, params object[] conditions)
    {
      if (conditions == null || conditions.Count() == 0)
      {
        return false;
      }


      foreach (object val in conditions)
      {
        m_EvaluationQueue.Enqueue((string)val);
      }

      return true;
    }

    /// <summary>
    /// Works like AnyGeoCommandResolver, except lone apostrophes are not queued, so hierarchyid
    /// path text reaches the queue without its quotes.
    /// </summary>
    private bool AnyHierarchyCommandResolver(object sender, StateMachineElement element, params object[] conditions)
    {
      if (conditions == null || conditions.Count() == 0)
      {
        return false;
      }

      foreach (object val in conditions)
      {
        if ((string)val != "'")
        {
          m_EvaluationQueue.Enqueue((string)val);
        }
      }

      return true;
    }
    #endregion

  }

}
