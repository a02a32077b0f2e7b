/*
 * Holds a server list, extra e-mail addresses, a scan type, a schedule and a start-GUI flag, and
 * reads or writes them as a DataContract XML file.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using SelsaRen.Common.CommonLib.Schedule;

namespace SelsaRen.Common.ProductSpecific
{
    [DataContract()]
    public class SelsaRenManageExternalOptions
    {
        [DataMember()]
        public List<string> ImportedServers { get; set; }

        [DataMember()]
        public List<string> AdditionalEmails { get; set; }

        [DataMember()]
        public ScanType Scan { get; set; }

        [DataMember()]
        public ScheduleInfo Schedule { get; set; }

        [DataMember()]
        public bool StartGui { get; set; }

        /// <summary>
        /// DataContractSerializer writes these values by member name, so renaming Domain or Ip
        /// stops older saved files from reading back.
        /// </summary>
        public enum ScanType
        {
            Domain,
            Ip
        }

        public static SelsaRenManageExternalOptions Deserialize(string path)
        {
            DataContractSerializer _ser = new DataContractSerializer(typeof(SelsaRenManageExternalOptions));

            // FileMode.Open requires the file to exist, and the using block closes the stream even
            // if ReadObject fails.
            using (FileStream _fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (SelsaRenManageExternalOptions)_ser.ReadObject(_fs);
            }
        }

        public void SaveToFile(string path)
        {
            DataContractSerializer _ser = new DataContractSerializer(this.GetType());

            // FileMode.Create replaces any existing file at path rather than appending to it.
            using (FileStream _fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                _ser.WriteObject(_fs, this);
            }
        }
    }
}
