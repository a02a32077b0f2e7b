/*
 * XML-serializable settings for toolbar position and visibility in the SSMS and MSVS hosts, plus
 * the size of the options form. Each property is a plain get/set over its backing field, with no
 * checks. The defaults are: both toolbars visible, no positions set, and the form at 650 high by
 * 1200 wide. The sizes are held as text.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Common.Shared.Helpers;

namespace SelsaRen.Search;

/// <summary>
/// A class that contains options related to main toolbar
/// </summary>
[Serializable]
[XmlRoot("ToolbarOptions", IsNullable = false)]
public class ToolbarOptions
{
    #region Private member

    /// <summary>
    /// The sizes are strings, so any text round-trips through XML without being checked as a
    /// number.
    /// </summary>
    private string m_OptionsFormHeight = "650";
    private string m_OptionsFormWidth = "1200";

    private bool m_toolbarVisibilitySsms = true;
    private bool m_toolbarVisibilityMsvs = true;
    /// <summary>
    /// Positions start as null; XmlSerializer writes no element for a null string, so an unset
    /// position stays unset after a save and load.
    /// </summary>
    private string m_toolbarPositionSsms;
    private string m_toolbarPositionMsvs;

    #endregion

    #region Properties

    public string ToolbarPositionSSMS
    {
        get
        {
            return m_toolbarPositionSsms;
        }
        set
        {
            m_toolbarPositionSsms = value;
        }
    }
    public bool ToolbarVisibilitySSMS
    {
        get
        {
            return m_toolbarVisibilitySsms;
        }
        set
        {
            m_toolbarVisibilitySsms = value;
        }
    }
    public string ToolbarPositionMSVS
    {
        get
        {
            return m_toolbarPositionMsvs;
        }
        set
        {
            m_toolbarPositionMsvs = value;
        }
    }
    public bool ToolbarVisibilityMSVS
    {
        get
        {
            return m_toolbarVisibilityMsvs;
        }
        set
        {
            m_toolbarVisibilityMsvs = value;
        }
    }
    public string OptionsFormHeight
    {
        get
        {
            return m_OptionsFormHeight;
        }
        set
        {
            m_OptionsFormHeight = value;
        }
    }
    public string OptionsFormWidth
    {
        get
        {
            return m_OptionsFormWidth;
        }
        set
        {
            m_OptionsFormWidth = value;
        }
    }
    #endregion
}
