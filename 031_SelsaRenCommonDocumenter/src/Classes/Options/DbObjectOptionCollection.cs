using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options;

/// <summary>
/// Database objects options collection class based on Object/Tab level
/// </summary>
public static class DbObjectOptionCollection
{
    /// <summary>
    /// The collection of options
    /// </summary>
    private static Dictionary<string, List<DbObjectOption>> s_options = new Dictionary<string, List<DbObjectOption>>();

    /// <summary>
    /// Function adds option for an object
    /// </summary>
    /// <param name="objKey">Object for which to add option</param>
    /// <param name="objOptions">Options related to object</param>
    public static void Add(string objKey, List<DbObjectOption> objOptions)
    {
        // Dictionary.Add throws on a duplicate or null key. The error is logged and swallowed, so
        // the first list added under a key stays and the new list is dropped.
        try
        {
            s_options.Add(objKey, objOptions);
        }
        catch (Exception ex)
        {
            Logger.Error("Exception in DbObjectOptionCollection.Add! objKey=" + objKey);
            Logger.Exception(ex);
        }
    }

    /// <summary>
    /// Function clears all options
    /// </summary>
    public static void Initialize()
    {
        // Clears the shared static store, which affects every caller in the process.
        s_options.Clear();
    }

    /// <summary>
    /// Function checks whether option exists
    /// </summary>
    /// <param name="objKey">Object for which to check</param>
    /// <returns>True if options exists, otherwise false</returns>
    public static bool Contains(string objKey)
    {
        try
        {
            // A null key makes ContainsKey throw; that case is logged and reported as false.
            return s_options.ContainsKey(objKey);
        }
        catch (Exception ex)
        {
            Logger.Error("Exception in DbObjectOptionCollection.Contains! objKey=" + objKey);
            Logger.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// Function gets all options for an object
    /// </summary>
    /// <param name="objKey">Object for which to get options</param>
    /// <returns>Options related to object</returns>
    public static List<DbObjectOption> GetOptions(string objKey)
    {
        // There is no guard here, so an unknown key throws KeyNotFoundException to the caller.
        // Call Contains first.
        return s_options[objKey];
    }

    /// <summary>
    /// Functions reads an option
    /// </summary>
    /// <param name="objKey">Object for which to check</param>
    /// <param name="optionName">option name to read</param>
    /// <returns>True if option is checked, otherwise false</returns>
    public static bool IsChecked(string objKey, string optionName)
    {
        try
        {
            // Name matching is exact and case-sensitive, unlike SetOption. A missing key, a
            // missing option or a duplicated name all throw, and every one of these cases ends up
            // as false.
            var option = s_options[objKey].Single(o => o.Name == optionName);
            return option.Checked;
        }
        catch (Exception ex)
        {
            Logger.Error("Exception in DbObjectOptionCollection.IsChecked! objKey=" + objKey + ", optionName=" + optionName);
            Logger.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// Function that sets the same option for all objects of specific type
    /// </summary>
    /// <param name="objectType">Type of object</param>
    /// <param name="optionName">Option name</param>
    /// <param name="check">Should be checked or not</param>
    public static void SetAll(string objectType, string optionName, bool check)
    {
        // Matches on a substring of the key's part before the first '.', ignoring case. For
        // example, objectType "table" matches keys "Tables.dbo.X" and "SysTables.Y", so one call
        // can touch several object groups.
        foreach (var objOpts in s_options.Where(o => o.Key.Split('.')[0].ToLower().Contains(objectType.ToLower())))
        {
            SetOption(objOpts.Value, optionName, check);
        }
    }

    /// <summary>
    /// Function moves collection to XML
    /// </summary>
    /// <param name="xml">XML to which to add options collection</param>
    public static void ToXml(StringBuilder xml)
    {
        // The output is an XML fragment appended to the caller's builder. The root's id is the
        // fixed "DbObjectOptions", which FromXml does not check.
        xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("DbObjectOptions")));
        foreach (var objOpts in s_options)
        {
            xml.Append(string.Format(CultureInfo.CurrentCulture, "<ObjectOptions id=\"{0}\" >", StrUtils.XmlEncode(objOpts.Key)));
            foreach (var objOpt in objOpts.Value)
            {
                // A bool is stored as "1" or "0", which is the form FromXml parses back with
                // short.Parse.
                string check = Convert.ToInt16(objOpt.Checked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                // Display is written with XmlEncode, like id.
                xml.Append(string.Format(CultureInfo.CurrentCulture, "<ObjectOption id=\"{0}\" val=\"{1}\" display=\"{2}\" />", StrUtils.XmlEncode(objOpt.Name), check,
                                         StrUtils.XmlEncode(objOpt.Display)));
            }
            xml.Append("</ObjectOptions>");
        }
        xml.Append("</Options>");
    }

    /// <summary>
    /// Function sets an options source from XML
    /// </summary>
    /// <param name="node">XML node from which to set options</param>
    public static void FromXml(XmlNode node)
    {
        // The store is cleared before parsing, so a parse failure part-way leaves it partly
        // loaded. Nothing catches exceptions here.
        s_options.Clear();
        foreach (var objOptsNode in node.SelectNodes("ObjectOptions"))
        {
            var objOptionsNode = objOptsNode as XmlNode;
            // A missing id, display or val attribute gives a null XmlAttribute, and reading its
            // Value throws NullReferenceException.
            string objKey = objOptionsNode.Attributes["id"].Value;
            List<DbObjectOption> objOptions = new List<DbObjectOption>();
            foreach (var objOptNode in objOptionsNode.SelectNodes("ObjectOption"))
            {
                var optionNode = objOptNode as XmlNode;
                string optId = optionNode.Attributes["id"].Value;
                string optDisplay = optionNode.Attributes["display"].Value;
                // Any nonzero short loads as checked. A value that is not an integer throws
                // FormatException.
                bool optChecked = Convert.ToBoolean(short.Parse(optionNode.Attributes["val"].Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                objOptions.Add(new DbObjectOption() { Name = optId, Display = optDisplay, Checked = optChecked });
            }
            // Object keys with no options are not restored, so Contains returns false for them
            // after loading. A repeated id throws ArgumentException.
            if (objOptions.Count > 0) s_options.Add(objKey, objOptions);
        }
    }

    /// <summary>
    /// Function for setting option
    /// </summary>
    /// <param name="list">All object options</param>
    /// <param name="option">Specific option to set</param>
    /// <param name="check">State of option</param>
    private static void SetOption(List<DbObjectOption> list, string option, bool check)
    {
        // Matches names ignoring case. A name that is absent is ignored silently, but two names
        // equal when case is ignored throw InvalidOperationException.
        DbObjectOption objOpt = list.SingleOrDefault(opt => opt.Name.ToLower() == option.ToLower());
        if (objOpt != null)
        {
            objOpt.Checked = check;
        }
    }
}
