/*
 * Static helpers that the diff engine's classes share for building SQL scripts and reports.
 * Several methods only pass through to SqlHelper. The rest format dates, normalize line breaks,
 * strip or escape characters, hash a string into eight letters, and read text from files or
 * embedded resources. The per-version object class arrays feed GetObjectClassesByCompatibility,
 * which adds them up to a chosen level. Every ISOFormatedDate and ISOFormatedDateTime overload
 * funnels into the four-argument ISOFormatedDateTime, which pads its numbers through the private
 * ZeroFirst and TwoZeroFirst.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Properties;
using System.Collections.Generic;

namespace SelsaRen.Diff.Engine.Helper
{
  public abstract class DiffBaseClass
  {
    /// <summary>
    /// Markers for a compared object's state in HTML diff output: equal, master only ("&gt;&gt;"),
    /// not compared, not equal and target only ("&lt;&lt;").
    /// </summary>
    protected const string DIFF_HTML_CHAR_EQUAL = "=";
    protected const string DIFF_HTML_CHAR_MASTERONLY = ">>";
    protected const string DIFF_HTML_CHAR_NOTCOMPARED = "???";
    protected const string DIFF_HTML_CHAR_NOTEQUAL = "<>";
    protected const string DIFF_HTML_CHAR_TARGETONLY = "<<";

		/// <summary>
		/// Windows line break; NormalizeLinefeed converts every line ending in a script to this
		/// form.
		/// </summary>
		static private string CR
		{
			get{
				return "\r\n";
			}
		}	//	End of CR

    static private string CR2
    {
      get
      {
        return "\r\n\r\n";
      }
    }	//	End of CR2

    /// <summary>
    /// Ends a batch: the GO separator on its own line, followed by a blank line.
    /// </summary>
    static private string Delimiter 
    {
      get{
        return "\r\nGO\r\n\r\n";
      }
    }
    /// <summary>
    /// Closes the wrapper that ERRHNDL_HEADER opens: it commits the transaction and runs SET NOEXEC
    /// OFF, so later statements execute again even if an earlier step had set NOEXEC ON.
    /// </summary>
    static private string ERRHNDL_FOOTER
    {
      get
      {
        return "COMMIT\r\nGO\r\n\r\nSET NOEXEC OFF\r\nGO\r\n\r\n";
      }
    }
    /// <summary>
    /// Opens a transaction in its own batch, which ERRHNDL_FOOTER later commits.
    /// </summary>
    static private string ERRHNDL_HEADER
    {
      get
      {
        return "\r\nBEGIN TRAN\r\nGO\r\n\r\n";
      }
    }
		/// <summary>
		/// Object class groups per server version, taken from SqlHelper;
		/// GetObjectClassesByCompatibility appends them in this order.
		/// </summary>
		public static readonly SqlObjClass[] SQL2000Classes = SqlHelper.SQL2000Classes;
		public static readonly SqlObjClass[] SQL2005Classes = SqlHelper.SQL2005Classes;
		public static readonly SqlObjClass[] SQL2008Classes = SqlHelper.SQL2008Classes;
		public static readonly SqlObjClass[] SQL2012Classes = SqlHelper.SQL2012Classes;
    public static readonly SqlObjClass[] SQL2016Classes = SqlHelper.SQL2016Classes;
    /// <summary>
    /// Cuts the executing assembly's location at its last backslash, so "C:\App\x.dll" gives
    /// "C:\App"; if no backslash is found (-1) or the only one is at index 0, it throws
    /// DiffApplicationException.
    /// </summary>
    public static string PathToExecutableFolder
    {
      get
      {
        string file = Assembly.GetExecutingAssembly().Location;
        int colonpos = file.LastIndexOf("\\", StringComparison.Ordinal);
        if ( colonpos <= 0 )
				  throw new DiffApplicationException( strings.PathToTheAssemblyFileIsNotRecognized );
        return file.Substring(0, colonpos);
      }
    }
    protected static IDisposable area
    {
      get
      {
        return null;
      }
    }
    /// <summary>
    /// Starts from the SQL 2000 classes and appends each later group whose level is reached, so
    /// Sql2008 yields the 2000, 2005 and 2008 groups in that order; this relies on the enum values
    /// rising with the version, and the list does not remove duplicates.
    /// </summary>
    public static List<SqlObjClass> GetObjectClassesByCompatibility(ScriptCompatibilityLevel level)
    {
      List<SqlObjClass> res = new List<SqlObjClass>(SQL2000Classes);
      if (level >= ScriptCompatibilityLevel.Sql2005)  res.AddRange(SQL2005Classes);
      if (level >= ScriptCompatibilityLevel.Sql2008)  res.AddRange(SQL2008Classes);
      if (level >= ScriptCompatibilityLevel.Sql2012)  res.AddRange(SQL2012Classes);
      if (level >= ScriptCompatibilityLevel.Sql2016)  res.AddRange(SQL2016Classes);
      return res;
    }

    /// <summary>
    /// Deletes each listed punctuation mark and every space, so "dbo.My Table" becomes
    /// "dboMyTable".
    /// </summary>
    public static string RemoveWrongChars(string name)
    {
      StringBuilder sb = new StringBuilder(name);

      sb.Replace("/", string.Empty);
      sb.Replace("\\",string.Empty);
      sb.Replace(".", string.Empty);
      sb.Replace("<", string.Empty);
      sb.Replace(">", string.Empty);
      sb.Replace("&", string.Empty);
      sb.Replace("#", string.Empty);
      sb.Replace("@", string.Empty);
      sb.Replace("!", string.Empty);
      sb.Replace(",", string.Empty);
      sb.Replace("$", string.Empty);
      sb.Replace("%", string.Empty);
      sb.Replace("^", string.Empty);
      sb.Replace("*", string.Empty);
      sb.Replace("+", string.Empty);
      sb.Replace("?", string.Empty);
      sb.Replace("|", string.Empty);
      sb.Replace(":", string.Empty);
      sb.Replace(";", string.Empty);
      sb.Replace("'", string.Empty);
      sb.Replace("\"\"", string.Empty);
      sb.Replace("~", string.Empty);
      sb.Replace(");", string.Empty);
      sb.Replace("(", string.Empty);
      sb.Replace(")", string.Empty);
      sb.Replace("-", string.Empty);
      sb.Replace(" ", string.Empty);

      return sb.ToString();
    }

    protected static void AppendDelimiterIfNotEmpty(ref string sql)
    {
      SqlHelper.AppendDelimiterIfNotEmpty(ref sql);
    }

		protected static string BuildQualifiedName(string owner, string name)
		{
			return SqlHelper.BuildQualifiedName(owner, name);
		}

		protected static string BuildQualifiedName(string name)
		{
			return SqlHelper.BuildQualifiedName(name);
		}

    protected static string BuildTypeStatement(string typeName, int prec, int scale)
    {
      return SqlHelper.BuildTypeStatement(typeName, prec, scale);
    }

    /// <summary>
    /// Uri.HexEscape turns each byte into "%XX" with uppercase digits, and removing the "%" signs
    /// leaves two digits per byte, so {0x0A, 0xFF} gives "0AFF"; an empty array gives an empty
    /// string.
    /// </summary>
    protected static string Bytes2HEX(byte[] data)
		{
			StringBuilder sb = new StringBuilder();
      foreach(byte b in data)
        sb.Append(Uri.HexEscape(Convert.ToChar(b)));
      return sb.ToString().Replace("%", "");
		}

    /// <summary>
    /// True only when every bit of bitsval is also set in bitsfield: with field 6, value 2 gives
    /// true, and value 5 gives 6 &amp; 5 = 4, which is not 5, so false; a value of 0 always gives
    /// true.
    /// </summary>
    protected static bool CheckBit(Object bitsfield, Object bitsval)
    {
      ulong bf = Convert.ToUInt64(bitsfield, CultureInfo.InvariantCulture);
      ulong bv = Convert.ToUInt64(bitsval, CultureInfo.InvariantCulture);
      return (bf & bv) == bv;
    }

    protected static string ISOFormatedDate(DateTime dt, string DateSeparater)
    {
      return ISOFormatedDateTime(dt, DateSeparater, false, false);
    }

    protected static string ISOFormatedDate(DateTime dt)
    {
      return ISOFormatedDateTime(dt, "", false, false);
    }

    /// <summary>
    /// The date uses the invariant culture with DateSeparater between the year, month and day, so
    /// "-" gives yyyy-MM-dd and "" gives yyyyMMdd; time is added as 24-hour HH:mm:ss, and
    /// milliseconds are padded to three digits, so 7 ms becomes ".007".
    /// </summary>
    protected static string ISOFormatedDateTime(DateTime dt, string DateSeparater, bool WithTime, bool WithMilliseconds)
    {
      string res;
      res = dt.ToString("yyyy" + DateSeparater + "MM" + DateSeparater + "dd", CultureInfo.InvariantCulture);
      if (WithTime)
      {
        res = res + " " + ZeroFirst(dt.Hour) + ":" + ZeroFirst(dt.Minute) + ":" + ZeroFirst(dt.Second);
        if (WithMilliseconds)
          res = res + "." + TwoZeroFirst(dt.Millisecond);
      };
      return res;
    }

    protected static string ISOFormatedDateTime(DateTime dt)
    {
      return ISOFormatedDateTime(dt, "", true, true);
    }

    /// <summary>
    /// A single flag switches both the time and the milliseconds on or off.
    /// </summary>
    protected static string ISOFormatedDateTime(DateTime dt, string DateSeparater, bool WithTime)
    {
      return ISOFormatedDateTime(dt, DateSeparater, WithTime, WithTime);
    }

    protected static string ISOFormatedDateTime(DateTime dt, bool WithTime, bool WithMilliseconds)
    {
      return ISOFormatedDateTime(dt, "", WithTime, WithMilliseconds);
    }

    protected static string ISOFormatedDateTime(DateTime dt, string DateSeparater)
    {
      return ISOFormatedDateTime(dt, DateSeparater, true, true);
    }

    protected static string ISOFormatedDateTime(DateTime dt, bool WithTime)
    {
      return ISOFormatedDateTime(dt, "", WithTime);
    }

    /// <summary>
    /// Order matters: pairs are first reduced to "\n" so they are not doubled, then lone "\r"
    /// becomes "\n", then every "\n" becomes CR; "a\r\nb\rc\n" thus becomes "a\r\nb\r\nc\r\n",
    /// while skipping the first step would turn "\r\n" into two breaks.
    /// </summary>
    protected static string NormalizeLinefeed(string sql)
    {
      return
        sql.Replace(CR, "\n").
        Replace("\r", "\n").
        Replace("\n", CR);
    }

    protected static void NormalizeLinefeed(ref string sql)
    {
      sql = NormalizeLinefeed(sql);
    }

    /// <summary>
    /// Folds the text eight characters at a time into eight state bytes and returns eight uppercase
    /// letters; each character is cast to byte, so only its low eight bits count.
    /// </summary>
    protected static string SimpleHashOf(string Source)
    {
      byte s1 = 0;
      byte s2 = 0;
      byte s3 = 0;
      byte s4 = 0;
      byte s5 = 0;
      byte s6 = 0;
      byte s7 = 0;
      byte s8 = 0;

      // Pads with NUL characters up to a multiple of eight: a length of 10 gets 6, and a length of
      // 16 gets none.
      int zerolen = 8 - Source.Length % 8;
      if (zerolen == 8) zerolen = 0;
      string Src = Source + "".PadRight(zerolen, '\0');
      for (int i = 0; i < Src.Length / 8; i++)
      {
        int b1 = (byte)Src.Substring(i * 8, 1).ToCharArray()[0];
        int b2 = (byte)Src.Substring(i * 8 + 1, 1).ToCharArray()[0];
        int b3 = (byte)Src.Substring(i * 8 + 2, 1).ToCharArray()[0];
        int b4 = (byte)Src.Substring(i * 8 + 3, 1).ToCharArray()[0];
        int b5 = (byte)Src.Substring(i * 8 + 4, 1).ToCharArray()[0];
        int b6 = (byte)Src.Substring(i * 8 + 5, 1).ToCharArray()[0];
        int b7 = (byte)Src.Substring(i * 8 + 6, 1).ToCharArray()[0];
        int b8 = (byte)Src.Substring(i * 8 + 7, 1).ToCharArray()[0];

        // The states are updated in a fixed order, and later lines read states already changed in
        // the same round (s5 uses the new s2), so reordering these lines changes every hash.
        s1 = (byte)((s1 % 251 + s5 % 241 + s7 % 239 + s6 % 233 + b1 % 229) % 227);
        s2 = (byte)((s2 % 223 + s4 % 211 + s8 % 199 + s3 % 193 + b2 % 197) % 167);
        s5 = (byte)((s2 % 151 + s5 % 191 + s7 % 163 + s3 % 181 + b3 % 157) % 173);
        s4 = (byte)((s2 % 113 + s5 % 109 + s4 % 107 + s6 % 103 + b4 % 251) % 149);
        s7 = (byte)((s1 % 101 + s4 % 97 + s7 % 89 + s8 % 83 + b5 % 211) % 139);
        s6 = (byte)((s2 % 79 + s7 % 73 + s6 % 71 + s3 % 67 + b6 % 163) % 137);
        s8 = (byte)((s1 % 61 + s5 % 59 + s6 % 53 + s8 % 47 + b7 % 229) % 131);
        s3 = (byte)((s1 % 43 + s4 % 41 + s8 % 37 + s3 % 31 + b8 % 191) % 127);
      }
      // Each state modulo 23 plus 65 gives a letter from 'A' to 'W'; the letters follow the same
      // order as the updates.
      return ((char)(s1 % 23 + 65)).ToString() + ((char)(s2 % 23 + 65)).ToString() +
        ((char)(s5 % 23 + 65)).ToString() + ((char)(s4 % 23 + 65)).ToString()	 +
        ((char)(s7 % 23 + 65)).ToString() + ((char)(s6 % 23 + 65)).ToString() +
        ((char)(s8 % 23 + 65)).ToString() + ((char)(s3 % 23 + 65)).ToString();
    }

    /// <summary>
    /// Returns count spaces; PadRight throws ArgumentOutOfRangeException for a negative count.
    /// </summary>
    protected static string Space(int count)
    {
      return "".PadRight(count, ' ');
    }

		protected static string SqlObjClassName(SqlObjClass objClass)
		{
			return SqlHelper.SqlObjClassName(objClass);
		}

		protected static string SqlQuoted(string val)
    {
			return SqlHelper.SqlQuoted(val);
		}

    protected static string SquareQuoted(string val)
    {
      return SqlHelper.SquareQuoted(val);
    }

    /// <summary>
    /// Reads UTF-16 text when Unicode is set, and otherwise the system default encoding; the
    /// finally block closes the file even if reading throws.
    /// </summary>
    protected static string StringFromFile(string FilePath, bool Unicode)
    {
      StreamReader fs = new StreamReader(FilePath, (Unicode) ? Encoding.Unicode : Encoding.Default);
      try
      {
        return fs.ReadToEnd();
      }
      finally
      {
        fs.Close();
      }
    }

    /// <summary>
    /// Kills the current process at once, so no finally blocks or disposal run afterwards.
    /// </summary>
    protected static void TerminateProgram()
    {
      Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// "&amp;" is replaced first so that entities added by later replacements are not escaped
    /// again: "&lt;" becomes "&amp;lt;", not "&amp;amp;lt;"; a null value yields an empty string.
    /// </summary>
    protected static string XmlEncode(string val)
    {
      string res = val;
      if (res == null)
        res = "";
      else
      {
        res = res.Replace("&", "&amp;");
        res = res.Replace("<", "&lt;");
        res = res.Replace(">", "&gt;");
        res = res.Replace("'", "&apos;");
        res = res.Replace("\"", "&quot;");
      }
      return res;
    }

    /// <summary>
    /// GetCallingAssembly resolves to the assembly of this method's caller, so fileName must be a
    /// full manifest resource name in that assembly; a missing resource makes the stream null and
    /// the StreamReader constructor throw.
    /// </summary>
    internal static string GetStringFromResourceFile(string fileName)
    {
      StreamReader sr = new StreamReader(System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(fileName));
      string constantsFileText = sr.ReadToEnd();
      sr.Close();
      return constantsFileText;
    }

    /// <summary>
    /// Pads to three digits for milliseconds: 5 gives "005", 42 gives "042" and 123 stays "123".
    /// </summary>
    private static string TwoZeroFirst(int val)
    {
      if (val < 10)
        return "00" + val.ToString(CultureInfo.InvariantCulture);
      else if (val < 100)
        return "0" + val.ToString(CultureInfo.InvariantCulture);
      return val.ToString(CultureInfo.InvariantCulture);
    }

		private static bool TypeHasLength(string typeName)
		{
			return SqlHelper.TypeHasLength(typeName);
		}

		private static bool TypeHasScale(string typeName)
		{
			return SqlHelper.TypeHasScale(typeName);
		}

    /// <summary>
    /// Pads to two digits for hours, minutes and seconds: 7 gives "07".
    /// </summary>
    private static string ZeroFirst(int val)
    {
      if (val < 10) return "0" + val.ToString(CultureInfo.InvariantCulture);
      return val.ToString(CultureInfo.InvariantCulture);
    }
  }
}
