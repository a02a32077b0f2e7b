/*
 * Keeps a list of named on/off options for each object key. The lists load from ObjectOptions XML
 * elements and are written back in the same shape inside an Options wrapper. IsChecked reports any
 * failed lookup as checked. SetAll switches one option for every key whose part before the first
 * dot matches a type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Misc;
using System.Xml;
using System.Globalization;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Database object options collection
    /// </summary>
    class DbObjectOptionCollection
    {
        /// <summary>
        /// GetOptions returns the stored list itself, so changes to that list change this
        /// collection.
        /// </summary>
        Dictionary<string, List<DbObjectOption>> m_options;

        /// <summary>
        /// Constructor
        /// </summary>
        public DbObjectOptionCollection()
        {
            m_options = new Dictionary<string, List<DbObjectOption>>();
        }

        /// <summary>
        /// Add custom option to the collection
        /// </summary>
        public void Add(string objKey, List<DbObjectOption> objOptions)
        {
            // Dictionary.Add throws ArgumentException for a key already present rather than
            // replacing it.
            m_options.Add(objKey, objOptions);
        }

        /// <summary>
        /// Contains
        /// </summary>
        public bool Contains(string objKey)
        {
            return m_options.ContainsKey(objKey);
        }

        /// <summary>
        /// Initializes object from XML
        /// </summary>
        public void FromXml(XmlNode node)
        {
            // Clearing first makes loading replace earlier contents; if a later step throws, only
            // the keys read before it remain.
            m_options.Clear();

            var xnColl = node.SelectNodes("ObjectOptions");
            foreach (XmlNode xn in xnColl)
            {
                string objKey = xn.Attributes["id"].Value;

                // options per selected database
                XmlNodeList optionNodeColl = xn.SelectNodes("ObjectOption");
                List<DbObjectOption> options = new List<DbObjectOption>();
                foreach (XmlNode optionNode in optionNodeColl)
                {
                    string optionName = optionNode.Attributes["id"].Value;
                    string optionKey = optionNode.Attributes["display"].Value;
                    // id, display and val are all required. val goes through Int16.Parse and
                    // Convert.ToBoolean, so any nonzero number is true: "2" gives true and "0"
                    // gives false.
                    bool optionChecked = Convert.ToBoolean(Int16.Parse(optionNode.Attributes["val"].Value, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);

                    options.Add(new DbObjectOption
                    {
                        Name = optionName,
                        Display = optionKey,
                        Checked = optionChecked
                    });
                }

                // A key with no ObjectOption children is not stored, so Contains returns false for
                // it. A repeated key throws from Dictionary.Add.
                if (options.Count > 0)
                    m_options.Add(objKey, options);
            }
        }

        public List<DbObjectOption> GetOptions(string objKey)
        {
            return m_options[objKey];
        }

        public bool IsChecked(string objKey, string optionName)
        {
            try
            {
                // An absent key, no option with this exact case-sensitive name, or two such
                // options all throw here.
                return m_options[objKey].Single(o => o.Name == optionName).Checked;
            }
            catch(Exception e)
            {
                Logger.Warning($"Exception '{e.Message}' occured for dictionary key: {objKey} - option: {optionName}");
            }

            // After such a failure the warning is logged and the option counts as checked.
            return true;
        }

        public void SetAll(string objectType, string optionName, bool check)
        {
            // Matching is case-insensitive and by substring on the key text before the first dot:
            // objectType "tab" matches key "Table.X", and an empty objectType matches every key.
            foreach (var xn in m_options.Where(o => o.Key.Split('.')[0].ToLower().Contains(objectType.ToLower())).Select(o => o))
            {
                SetOption(xn.Value, optionName, check);
            }
        }

        /// <summary>
        /// Export to XML
        /// </summary>
        public void ToXml(StringBuilder xml)
        {
            xml.Append(String.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("DbObjectOptions")));

            foreach (KeyValuePair<string, List < DbObjectOption >> kv in m_options)
            {
                xml.Append(String.Format(CultureInfo.CurrentCulture, "<ObjectOptions id=\"{0}\" >", StrUtils.XmlEncode(kv.Key)));

                foreach(var option in kv.Value)
                {
                    // Convert.ToInt16 turns true into 1 and false into 0, which FromXml reads back
                    // unchanged.
                    string val = Convert.ToInt16(option.Checked, NumberFormatInfo.InvariantInfo).ToString(CultureInfo.InvariantCulture);
                    // Display is written with XML encoding, so quotes or ampersands in it
                    // are escaped.
                    xml.Append(string.Format(CultureInfo.CurrentCulture, "<ObjectOption id=\"{0}\" val=\"{1}\" display=\"{2}\" />",
                        StrUtils.XmlEncode(option.Name), val, StrUtils.XmlEncode(option.Display)));
                }

                xml.Append("</ObjectOptions>");
            }

            xml.Append("</Options>");
        }

        /// <summary>
        /// Set database object option
        /// </summary>
        void SetOption(List<DbObjectOption> list, string option, bool check)
        {
            // Unlike IsChecked, names are compared ignoring case. No match leaves the list as it
            // is, while two matches make SingleOrDefault throw InvalidOperationException, which
            // SetAll does not catch.
            var current = list.SingleOrDefault(opt => opt.Name.ToLower() == option.ToLower());
            if (current != null)
                current.Checked = check;
        }
    }
}
