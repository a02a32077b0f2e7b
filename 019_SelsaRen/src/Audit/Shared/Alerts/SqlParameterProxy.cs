/*
 * Pairs a parameter name with an arbitrary value in a plain serializable object; the empty
 * constructor lets serializers create it and then set both properties.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Audit.Shared.Properties;

namespace SelsaRen.Audit.Shared.Alerts
{
    [Serializable]
    public class SqlParameterProxy
    {
        public SqlParameterProxy()
            
        {
            
        }
        public SqlParameterProxy(String parameterName, object parameterValue)
        {
            ParameterName = parameterName;
            ParameterValue = parameterValue;
        }

        public String ParameterName { get; set; }
        public object ParameterValue { get; set; }

    }
}
