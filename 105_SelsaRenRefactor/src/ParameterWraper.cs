/*
 * Wraps a Parameter so its name, default value and type can be edited. The constructor copies
 * these values, cleaning the type string, and the setters push changes back through Rename,
 * ChangeDefaultValue and ChangeType on the wrapped Parameter. The copy constructor shares the same
 * Parameter, so edits made through either copy reach one object. Equality and hashing compare
 * names and types without regard to case.
 */
using System.Linq;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Types;
using System;


namespace SelsaRen.Refactor
{    
    public class ParameterWraper
    {
        private string m_name;
        /// <summary>
        /// These initial values are replaced by the constructor with the wrapped Parameter's own
        /// values.
        /// </summary>
        private string m_defaultValue = "NULL";
        private string m_parameterType = "nvarchar(30)";
        private Parameter parParameter;

        public string Name
        {
            get { return m_name; }
            set
            {
                // Null or empty input is ignored, and a missing '@' is added, so "id" becomes
                // "@id".
                string param = value;                

                if (String.IsNullOrEmpty(param))
                {
                    return;
                }

                if (param[0] != '@')
                {
                    param = "@" + param;
                }

                // Rename is called only when a name already exists and differs ignoring case. A
                // change of case alone just updates the stored name.
                if (!string.IsNullOrEmpty(m_name) && StringUtility.Compare(m_name, param, true) != 0)
                {
                    parParameter.Rename(param);
                }

                m_name = param;
                
            }
        }

        public string DefaultValue
        {
            get { return m_defaultValue; }
            set
            {
                m_defaultValue = value;
                // An empty value or N'' becomes NULL unless there is no original parameter or it
                // is a table type, in which case the empty value is kept.
                if (string.IsNullOrEmpty(m_defaultValue) || StringUtility.Compare("N''", m_defaultValue, true) ==0)
                {
                    if(parParameter.OriginalParameter != null && parParameter.OriginalParameter.NativeTypeName != "table type")
                        m_defaultValue="NULL";
                }


                // ChangeDefaultValue is called only when the value differs, ignoring case, from
                // the Parameter's current default.
                if (StringUtility.Compare(m_defaultValue, parParameter.DefaultValue, true) != 0)
                {
                    parParameter.ChangeDefaultValue(m_defaultValue);
                }
            }
        }

        public string ParameterType
        {
            get { return m_parameterType; }

            set
            {   
                string parType = value;
                // Null or empty input leaves both the stored type and the Parameter unchanged.
                if (string.IsNullOrEmpty(parType))
                {
                    return;
                }

                m_parameterType = parType;
                parParameter.ChangeType(m_parameterType);
            }
        }
        public Parameter ParParameter
        {
            get { return parParameter;}
        }
        public ParameterWraper(Parameter par, AddinWrapper refact)
        {
            parParameter = par;
            m_name = par.Name;
            m_defaultValue = par.DefaultValue;
            string type = par.ParameterType;

            // The [dbo]. and [sys]. prefixes are stripped, then any remaining brackets, so
            // "[dbo].[Phone]" becomes "Phone".
            if (type.Contains("[dbo]."))
                type = type.Replace("[dbo].","");

            if (type.Contains("[sys]."))
                type= type.Replace("[sys].", "");
            
            if (!string.IsNullOrEmpty(type) && (type.Length > 2) && (type.Contains("[") && type.Contains("]")))
            {
                type = type.Replace("[", "");
                type = type.Replace("]", "");
            }

            // For a name not in AllDataTypes, the first user-defined entry whose part before ':'
            // contains the name as a substring is taken. The stored type then becomes that full
            // "name:base" string.
            if (!refact.AllDataTypes.Contains(type))
            {
                foreach (var vrType in refact.UserDefinedDataTypes)
                {
                    string[] valType = vrType.Split(new char[] { ':' });
                    if (valType[0] != null && valType[0].Contains(type))
                    {
                        type = vrType;
                        break;
                    }
                }
            }   
            
            m_parameterType = type;
        }

        public ParameterWraper(ParameterWraper wrPar)
        {
            m_name = wrPar.Name;
            m_defaultValue = wrPar.m_defaultValue;
            m_parameterType = wrPar.m_parameterType;
            parParameter = wrPar.parParameter;
        }

        public override int GetHashCode()
       {
         // Hashes the name and type case-insensitively to match the case-insensitive comparisons
         // in Equals; null values hash as empty strings.
         return unchecked(StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name ?? "") * 31
             ^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(ParameterType ?? ""));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            ParameterWraper other = (ParameterWraper) obj;

            if (StringUtility.Compare(this.Name, other.Name, true) != 0)
            {
                return false;
            }

            if (StringUtility.Compare(this.ParameterType, other.ParameterType, true) != 0)
            {
                return false;
            }

            if (StringUtility.Compare(this.ParParameter.DefaultValue, other.DefaultValue, true) != 0)
            {
                return false;
            }

            return true;
        }

    }
}
