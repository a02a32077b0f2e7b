using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting;

/// <summary>
/// Lists formatting presentation
/// </summary>
[Serializable]
public class ListFormattingOptions
{
    #region Fields

    /// <summary>
    /// List type
    /// </summary>
    ListType m_listType;
    /// <summary>
    /// Format the list
    /// </summary>
    bool m_formatList;
    /// <summary>
    /// Place List onto a new line
    /// </summary>
    bool m_placeListOnNewLine;
    /// <summary>
    /// Determines how to indent the first item in the list
    /// </summary>
    ItemListIndentType m_firstItemIndentType;
    /// <summary>
    /// The distance to indent the first item in the list. E.g. 4, 
    /// </summary>
    int m_firstItemIndentSize;
    /// <summary>
    /// Place each list item on a separate line
    /// </summary>
    bool m_placeEachItemOnSeparateLine;
    /// <summary>
    /// Comma Position
    /// </summary>
    CommaPosition m_commaPosition;
    /// <summary>
    /// Doesn't indent comma if this is true; 
    /// It's customized for UPDATE clause options, 'Set Values'
    /// </summary>
    bool m_doNotIndentComma;

    #endregion

    #region Constructor

    /// <summary>
    /// Starts with the defaults for a column list, the same as calling ResetToDefault().
    /// </summary>
    public ListFormattingOptions()
    {
        ResetToDefault();
    }

    /// <summary>
    /// Starts with the defaults, but tagged with the given list type.
    /// </summary>
    public ListFormattingOptions(ListType listType)
    {
        ResetToDefault(listType);
    }

    #endregion

    #region Properties
    /// <summary>
    /// List type
    /// </summary>
    [XmlAttribute("type")]
    public ListType ListType
    {
        get { return m_listType; }
        set { m_listType = value; }
    }
    /// <summary>
    /// Format the list
    /// </summary>
    public bool FormatList
    {
        get { return m_formatList; }
        set { m_formatList = value; }
    }
    /// <summary>
    /// Place List onto a new line
    /// </summary>
    public bool PlaceListOnNewLine
    {
        get { return m_placeListOnNewLine; }
        set { m_placeListOnNewLine = value; }
    }
    /// <summary>
    /// Determines how to indent the first item in the list
    /// </summary>
    public ItemListIndentType FirstItemIndentType
    {
        get { return m_firstItemIndentType; }
        set { m_firstItemIndentType = value; }
    }
    /// <summary>
    /// The distance to indent the first item in the list. E.g. 4, 
    /// </summary>
    public int FirstItemIndentSize
    {
        get { return m_firstItemIndentSize; }
        set { m_firstItemIndentSize = value; }
    }
    /// <summary>
    /// Place each list item on a separate line
    /// </summary>
    public bool PlaceEachItemOnSeparateLine
    {
        get { return m_placeEachItemOnSeparateLine; }
        set { m_placeEachItemOnSeparateLine = value; }
    }
    /// <summary>
    /// Comma Position
    /// </summary>
    public CommaPosition CommaPosition
    {
        get { return m_commaPosition; }
        set { m_commaPosition = value; }
    }
    /// <summary>
    /// Doesn't indent comma if this is true; 
    /// It's customized for UPDATE clause options, 'Set Values'
    /// </summary>
    public bool DoNotIndentComma
    {
        get { return m_doNotIndentComma; }
        set { m_doNotIndentComma = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Initialize from the different structure
    /// </summary>
    internal void Initialize(ListFormattingOptions options, ListType listType)
    {
        m_listType = listType;
        m_formatList = options.m_formatList;
        m_placeListOnNewLine = options.m_placeListOnNewLine;
        m_firstItemIndentType = options.m_firstItemIndentType;
        m_firstItemIndentSize = options.m_firstItemIndentSize;
        m_placeEachItemOnSeparateLine = options.m_placeEachItemOnSeparateLine;
        m_commaPosition = options.m_commaPosition;
        m_doNotIndentComma = options.m_doNotIndentComma;
    }

    public void ResetToDefault()
    {
        ResetToDefault(ListType.Columns);
    }

    /// <summary>
    /// Defaults: formatted, items on separate lines aligned with the keyword, trailing commas,
    /// first-item indent size 3.
    /// </summary>
    public void ResetToDefault(ListType listType)
    {
        ListType = listType;
        FormatList = true;
        PlaceListOnNewLine = false;
        FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
        FirstItemIndentSize = 3;
        PlaceEachItemOnSeparateLine = true;
        CommaPosition = CommaPosition.AfterItem;
        DoNotIndentComma = false;
    }

    /// <summary>
    /// Turns all formatting off and zeroes the indent; listType is not used and the current
    /// ListType stays as it is.
    /// </summary>
    public void Clear(ListType listType)
    {
        m_formatList = false;
        m_placeListOnNewLine = false;
        m_firstItemIndentType = ItemListIndentType.Fixed;
        m_firstItemIndentSize = 0;
        m_placeEachItemOnSeparateLine = false;
        m_commaPosition = CommaPosition.AfterItem;
        m_doNotIndentComma = false;
    }
        
    #endregion
}
