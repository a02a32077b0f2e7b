using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.GrammarParser.Garbages
{
  /// <summary>
  /// Defines a sequence (List) of GarbageCharSequence items.
  /// </summary>
  public class GarbageContainer
  {
    #region Data Members

    private readonly SimpleArray<GarbageCharSequence> m_garbageArray = new SimpleArray<GarbageCharSequence>();
    /// <summary>
    /// When non-null, this text is the content and m_garbageArray is ignored; the text form is only
    /// turned into runs on first access to Garbages.
    /// </summary>
    private string m_garbageText;
    /// <summary>
    /// Cached result of the line break scan over m_garbageText; null means not yet computed.
    /// </summary>
    private bool? m_isContainsLineBreak;

    #endregion

    #region Ctors, Dtor

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <since>3.0.1</since>
    public GarbageContainer()
    {
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="garbageText">Garbage text</param>
    /// <since>4.4.0</since>
    public GarbageContainer(string garbageText)
    {
      m_garbageText = garbageText;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GarbageContainer"/> class.
    /// </summary>
    /// <param name="garbageList">The garbage source, possibly null.</param>
    /// <param name="isClone">if set to <c>true</c> cloning is needed.</param>
    /// <since>3.0.1</since>
    public GarbageContainer(SimpleArray<GarbageCharSequence> garbageList, bool isClone)
    {
      if (garbageList == null)
        throw new ArgumentNullException("garbageList");

      m_garbageText = null;
      if (isClone)
      {
        // The Length passed in presumably sizes the storage ahead of adding one clone per run.
        m_garbageArray.Clear(garbageList.Length);
        for (int i = 0; i < garbageList.Length; i++)
          m_garbageArray.Add((GarbageCharSequence) garbageList[i].Clone());
      }
      else
      {
        // Without cloning, the run objects come from garbageList, so changing a run through either
        // container shows in the other.
        m_garbageArray.Initialize(garbageList);
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the garbage items array.
    /// If the garbage objects held as a string of whitespaces , here
    /// will be initialized as an array of GarbageCharSequence.
    /// This process will be performed only once.
    /// </summary>
    /// <since>3.0.1</since>
    public SimpleArray<GarbageCharSequence> Garbages
    {
      get 
      {
        InitializeGarbageArray();
        return m_garbageArray;
      }
    }

    /// <summary>
    /// Get empty indication
    /// </summary>
    /// <since>4.4.0</since>
    public bool Empty
    {
      // Empty only looks at the form in use; text set to an empty string counts as empty even
      // before conversion.
      get { return m_garbageText != null ? m_garbageText.Length == 0 : m_garbageArray.Length == 0; }
    }

    /// <summary>
    /// Gets the garbage container text.
    /// </summary>
    /// <since>3.0.14</since>
    public string Text
    {
      get
      {
        if (m_garbageText != null)
          return m_garbageText;

        var bld = new StringBuilder(1024);
        for (int i=0; i<m_garbageArray.Length; i++)
          bld.Append(m_garbageArray[i].Text);

        return bld.ToString();
      }
    }

    /// <summary>
    /// Gets the garbage container length.
    /// </summary>
    /// <since>3.0.14</since>
    public int Length
    {
      get
      {
        if (m_garbageText != null)
          return m_garbageText.Length;

        var length = 0;
        for (int i = 0; i < m_garbageArray.Length; i++)
          length += m_garbageArray[i].Text.Length;

        return length;
      }
    }

    /// <summary>
    /// Gets the string indent (after last line break).
    /// </summary>
    /// <since>3.0.4</since>
    internal string StringIndent
    {
      get
      {
        if (m_garbageText != null)
        {
          // Both '\r' and '\n' end a line, so the indent is whatever follows the last of either;
          // "\r\n  " gives two spaces.
          int lastBreakPosition = m_garbageText.LastIndexOfAny(new char[] {'\r', '\n'});
          // Fills the line break cache as a side effect, since the scan has already been done.
          m_isContainsLineBreak = lastBreakPosition >= 0;
          if (lastBreakPosition + 1 < m_garbageText.Length)
            return m_garbageText.Substring(lastBreakPosition + 1);
        }
        else
        {
          string indent = string.Empty;
          // Walks back from the end and prepends each run until a line break run, so only the runs
          // after the last break make up the indent.
          for (int i = Garbages.Length - 1; i >= 0; i--)
          {
            GarbageCharSequence symbol = Garbages[i];
            if (symbol.IsLineBreak)
              break;

            indent = string.Format(CultureInfo.InvariantCulture, "{0}{1}", symbol.Text, indent);
          }

          return indent;
        }

        return string.Empty;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    /// <param name="text">The string containing garbage symbols (whitespaces, linebreaks, etc.)</param>
    /// <since>4.0.0</since>
    public void Initialize(string text)
    {
      m_garbageArray.Clear();
      m_garbageText = text;
      m_isContainsLineBreak = null;
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    /// <param name="container">The garbage container to copy.</param>
    /// <since>4.0.0</since>
    public void Initialize(GarbageContainer container)
    {
      if (container == null)
        throw new ArgumentNullException("container");

      m_garbageText = container.m_garbageText;
      m_isContainsLineBreak = container.m_isContainsLineBreak;
      // Text and runs are both copied so that either form of the source carries over.
      m_garbageArray.Initialize(container.m_garbageArray);
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    /// <since>4.0.0</since>
    public void Clear()
    {
      m_garbageText = null;
      // Cleared text means no content, so the cache is set to false here, unlike
      // Initialize(string) which resets it to null.
      m_isContainsLineBreak = false;
      m_garbageArray.QuickClear();
    }

    /// <summary>
    /// Cleares the container, except the line breaks.
    /// </summary>
    /// <since>4.4.2</since>
    public void ClearExceptLineBreak()
    {
      // Converts any text form into runs first, because line breaks can only be kept or dropped
      // run by run.
      if (m_garbageText != null)
        InitializeGarbageArray();

      if (m_garbageText == null)
      {
        var newGarbageContainer = new GarbageContainer();
        for (int i = 0; i < m_garbageArray.Length; i++)
        {
          if (m_garbageArray[i].IsLineBreak)
            newGarbageContainer.m_garbageArray.Add(m_garbageArray[i]);
        }

        // The kept line break runs are the same objects, not clones, now shared with nothing else
        // because the temporary container is discarded.
        m_garbageArray.Initialize(newGarbageContainer.m_garbageArray);
      }
    }

    /// <summary>
    /// Determines whether container contains any line breaks.
    /// </summary>
    /// <returns><c>true</c> if any line break is contained; otherwise, <c>false</c>.</returns>
    /// <since>4.4.0</since>
    public bool IsContainLineBreak()
    {
      if (m_garbageText != null)
      {
        if (!m_isContainsLineBreak.HasValue)
          m_isContainsLineBreak = m_garbageText.IndexOfAny(new char[] {'\n', '\r'}) >= 0;

        return m_isContainsLineBreak.Value;
      }

      for (int i = 0; i < m_garbageArray.Length; i++)
      {
        if (m_garbageArray[i].IsLineBreak)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    /// <since>3.0.68</since>
    public object Clone()
    {
      // Keeps the text form when present, so cloning does not force conversion into runs.
      return m_garbageText == null ? new GarbageContainer(m_garbageArray, true) : new GarbageContainer(m_garbageText);
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/> for debugging purpose.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    /// <since>3.0.68</since>
    public override string ToString()
    {
      return StringHelper.GetPrintableText(Text);
    }

    /// <summary>
    /// Initializes the garbage array. This is performed once.
    /// </summary>
    /// <since>4.4.0</since>
    private void InitializeGarbageArray()
    {
      // An empty string counts as no text at all, leaving an empty run array; a later non-empty
      // text still needs Initialize(string).
      if (string.IsNullOrEmpty(m_garbageText))
      {
        m_garbageText = null;
        return;
      }
      
      char symbol = m_garbageText[0];
      int index = 1;
      int length = 1;

      while (index < m_garbageText.Length)
      {
        if (m_garbageText[index] == symbol)
        {
          index++;
          length++;
        }
        else
        {
          // The GarbageCharSequence constructor throws for any character other than tab, '\n',
          // '\r' or space, so text holding other characters fails here.
          m_garbageArray.Add(new GarbageCharSequence(symbol, length));

          symbol = m_garbageText[index];
          length = 1;
          index++;
        }
      }

      m_garbageArray.Add(new GarbageCharSequence(symbol, length));

      // Clearing the text makes the run array the only source from here on, so later reads of
      // Garbages skip this conversion.
      m_garbageText = null;
    }

    #endregion
  }
}
