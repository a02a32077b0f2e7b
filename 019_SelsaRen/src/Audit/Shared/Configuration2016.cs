/*
 * Configuration read and written under the XML root "Configuration". Both constructors create an
 * alerting configuration for the given instance, null in the parameterless case, and an empty
 * UiData2016. BeforeAfterConfiguration is left null. CryptoDeserializeConfiguration decrypts the
 * bytes with CryptoHelper and parses the resulting XML into this type.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Helpers;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    [XmlRoot(ElementName = "Configuration")]
    public class Configuration2016 : ConfigurationBase
    {
        /// <summary>
        /// A parameterless constructor is what XmlSerializer requires, and it chains to the
        /// instance constructor with null.
        /// </summary>
        public Configuration2016() : this(null)
        {
        }

        public Configuration2016(InstanceId instanceId)
        {
            AlertingConfiguration = new AlertingConfiguration(instanceId);
            Data = new UiData2016();
        }

        public static Configuration2016 CryptoDeserializeConfiguration(byte[] data)
        {
            return CryptoHelper.Decrypt(data).FromXmlString<Configuration2016>();
        }

        public UiData2016 Data { get; set; }
    }
}
