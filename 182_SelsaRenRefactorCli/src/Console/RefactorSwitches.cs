/*
 * Declares and validates the refactor tool's command-line switches and turns their raw string
 * values into usable paths. The RefactorSwitches constructor registers each switch under one of
 * two help categories. Its properties report whether a switch was applied and expose its value,
 * and CheckArguments rejects malformed values and combinations before RefactorProcessor uses them.
 * SwitchMode with CliModeAttribute tags switch fields with the modes they belong to, and
 * CliEnumSwitches builds help text for enum-valued switches from each member's name and
 * Description attribute.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Cli;
using SelsaRen.Refactor.Cli.Console;
using SelsaRen.Refactor.Cli.Properties;
using CliCategory = SelsaRen.Common.Cli.CliCategory;
using CliEnumSwitch = SelsaRen.Common.Cli.CliEnumSwitch;
using CliStringSwitch = SelsaRen.Common.Cli.CliStringSwitch;
using System.IO;
using System.Text.RegularExpressions;

namespace SelsaRen.Refactor.Cli.Console
{
    /// <summary>
    /// The values are distinct bits, 1, 2 and 4, so modes can be combined with |.
    /// </summary>
    public enum SwitchMode
    {
        FileMode = 1,
        IndividualScripts = 2,
        ScriptsFolder = 4
    }

    /// <summary>
    /// Tags a field with the SwitchMode values it belongs to. AttributeUsage allows it only on
    /// fields, such as the two switch fields below.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Field)]
    public class CliModeAttribute: Attribute
    {
        private SwitchMode m_mode;

        public CliModeAttribute(SwitchMode mode)
        {
            m_mode = mode;
        }

        public SwitchMode Mode
        {
            get { return m_mode; }
        }
    }
    internal class RefactorSwitches : CliSwitchCollection
    {
        #region Fields

        /// <summary>
        /// FIF_MODE is 1 | 2 | 4 = 7, which covers all three modes.
        /// </summary>
        private const SwitchMode FIF_MODE = SwitchMode.FileMode |
                                            SwitchMode.IndividualScripts |
                                            SwitchMode.ScriptsFolder;

        private readonly CliCategory m_catMainOptions;
        private readonly CliCategory m_catScriptLocation;
        private readonly CliBooleanSwitch m_swFormattingScript;
        private readonly CliStringSwitch m_swInputScriptLocation;
        private readonly CliStringSwitch m_swProfile;

        [CliMode(FIF_MODE)]
        private readonly CliBooleanSwitch m_swIsObfuscation;

        [CliMode(FIF_MODE)]
        private readonly CliBooleanSwitch m_swOutputName;

        private readonly CliStringSwitch m_swOutputScriptLocation;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Each switch gets a short name such as obf, frs, pr, is, os or on, plus a long name and
        /// help text. It is added to either the Main options or the Script location category.
        /// </summary>
        public RefactorSwitches()
        {
            m_catMainOptions = AddCategory("Main options", CliStrings.CatMainOptions);
            m_catScriptLocation = AddCategory("Script location", CliStrings.CatScriptLocation);            

            m_swIsObfuscation = new CliBooleanSwitch("obf", "obfuscation", "Code obfuscation", false);
            m_catMainOptions.Add(m_swIsObfuscation);

            m_swFormattingScript = new CliBooleanSwitch("frs", "formatting_script", CliStrings.SwFormattingScript, false);
            m_catMainOptions.Add(m_swFormattingScript);

            m_swProfile = new CliStringSwitch("pr", "profile", CliStrings.SwProfile);
            m_catMainOptions.Add(m_swProfile);

            m_swInputScriptLocation = new CliStringSwitch("is", "input_script", "Input script location");
            m_catScriptLocation.Add(m_swInputScriptLocation);

            m_swOutputScriptLocation = new CliStringSwitch("os", "output_script", "Output script location. Input script location is used if omitted");
            m_catScriptLocation.Add(m_swOutputScriptLocation);

            m_swOutputName = new CliBooleanSwitch("on", "output_name", "Added used formatting functionality to existing name (e.g. formatting, obfuscation). If omitted existing file name will be used", false);
            m_catScriptLocation.Add(m_swOutputName);
        
        }
        #endregion Constructor

        #region Properties

        internal string InputScriptLocation
        {
            get
            {
                // When /is was given, the raw value is returned with any file name included. Only
                // an unapplied value with an extension is reduced to its folder, e.g. C:\sql\x.sql
                // becomes C:\sql.
                if (m_swInputScriptLocation.IsApplied == true)
                {
                    return m_swInputScriptLocation.StringValue;
                }
                else
                {
                    if (Path.HasExtension(m_swInputScriptLocation.StringValue) == true)
                    {
                        return Path.GetDirectoryName(m_swInputScriptLocation.StringValue);
                    }
                    else
                    {
                        return m_swInputScriptLocation.StringValue;
                    }
                }
            }
        }

        internal bool IsFormattingScript
        {
            get { return m_swFormattingScript.IsApplied; }
        }

        internal bool IsObfuscation
        {
            get { return m_swIsObfuscation.IsApplied; }
        }

        internal bool IsOutputName
        {
            get { return m_swOutputName.IsApplied; }
        }


        internal bool IsOutputScriptLocation
        {
            get { return m_swOutputScriptLocation.IsApplied; }
        }

        internal bool IsProfile
        {
            get { return m_swProfile.IsApplied; }
        }

        internal string OutputScriptLocation
        {
            get
            {
                // This check comes first: a value ending in a quote mark yields null whether or
                // not /os was applied, and Process treats null as a bad output folder.
                if(m_swOutputScriptLocation.StringValue.EndsWith("\""))
                {
                    return null;
                }

                if (m_swOutputScriptLocation.IsApplied == true)
                {
                    return m_swOutputScriptLocation.StringValue;
                }
                else
                {
                    // An unapplied value with an extension is reduced to its folder, e.g.
                    // C:\out\y.sql becomes C:\out.
                    if (Path.HasExtension(m_swOutputScriptLocation.StringValue) == true)
                    {
                        return Path.GetDirectoryName(m_swOutputScriptLocation.StringValue);
                    }
                    else
                    {
                        return m_swOutputScriptLocation.StringValue;
                    }
                }               
            }
        }

        internal string ProfileValue
        {
            get { return m_swProfile.StringValue; }
        }

        #endregion Properties

        #region Methods       

        public void CheckArguments()
        {
            // An odd number of quote marks is rejected. A value with one stray quote gives Count
            // 1, and 1 % 2 = 1, so the run stops with ERROR_CLI_WRONG_ARGUMENT_FORMAT; a value
            // with two quotes passes.
            if (m_swOutputScriptLocation.IsApplied && (Regex.Matches(m_swOutputScriptLocation.StringValue, "\"").Count % 2 > 0))
            {
                string errorMessage = $"Bad format for output location {m_swOutputScriptLocation.Value}. Remove any excesive quotation (\") marks or escape (\\) caracters";
                throw new CliException(ErrorCode.ERROR_CLI_WRONG_ARGUMENT_FORMAT, errorMessage);
            }

            // The input location gets the same odd-quote test and error code as the output
            // location.
            if (m_swInputScriptLocation.IsApplied && (Regex.Matches(m_swInputScriptLocation.StringValue, "\"").Count % 2 > 0))
            {
                string errorMessage = $"Bad format for input location {m_swInputScriptLocation.Value}. Remove any excesive quotation (\") marks or escape (\\) caracters";
                throw new CliException(ErrorCode.ERROR_CLI_WRONG_ARGUMENT_FORMAT, errorMessage);
            }

            if (m_swFormattingScript.IsApplied && !m_swInputScriptLocation.IsApplied)
            {
                string errorMessage = string.Format(CliStrings.SwitchErrorWith, m_swFormattingScript.DisplayName, m_swInputScriptLocation.DisplayName);
                throw new CliException(ErrorCode.ERROR_CLI_SWITCH_ERROR, errorMessage);
            }
        }
      

        #endregion Methods
    }


    /// <summary>
    /// Builds help text for an enum-valued switch: one line per enum member, then a line stating
    /// whether values may be combined.
    /// </summary>
    public class CliEnumSwitches : CliEnumSwitch
    {
        private readonly Type m_switchEnumType;

        public CliEnumSwitches(string shortName, string fullName, string description, Type type, object defaultValue)
            : base(shortName, fullName, description, type, defaultValue)
        {
            m_switchEnumType = type;
        }

        protected override string[] GetHelpForArguments()
        {
            var arguments = new System.Collections.Specialized.StringCollection();

            // Enum members are the type's public static fields. The IsStatic test skips the
            // instance field value__ that an enum uses to hold its value.
            foreach (var fieldInfo in m_switchEnumType.GetFields())
            {
                if (fieldInfo.IsStatic == true)
                {
                    arguments.Add(GetEnumValueHelp(fieldInfo));
                }
            }

            // IsFlags comes from the base switch and picks which combination note ends the list.
            if (IsFlags == true)
            {
                arguments.Add(CliStrings.ArgumentsCanBeCombined);
            }
            else
            {
                arguments.Add(CliStrings.ArgumentsCanNotBeCombined);
            }

            // StringCollection offers no ToArray, so its items are copied into an array of
            // matching size.
            var result = new string[arguments.Count];
            arguments.CopyTo(result, 0);
            return result;
        }

        private string GetEnumValueHelp(System.Reflection.FieldInfo fi)
        {
            // Each help line starts with the member name and gains " - description" when a
            // DescriptionAttribute is present, e.g. "Upper - Upper case".
            var sb = new System.Text.StringBuilder(fi.Name);
            var description = string.Empty;
            string shortName = null;

            foreach (object attribute in fi.GetCustomAttributes(false))
            {
                if (attribute is System.ComponentModel.DescriptionAttribute == true)
                {
                    description =
                        ((System.ComponentModel.DescriptionAttribute)attribute).Description;
                }
            }

            if (Helper.HasLength(shortName) == true)
            {
                sb.AppendFormat(" [{0}]", shortName);
            }

            if (Helper.HasLength(description) == true)
            {
                sb.AppendFormat(" - {0}", description);
            }

            return sb.ToString();
        }
    }
}
