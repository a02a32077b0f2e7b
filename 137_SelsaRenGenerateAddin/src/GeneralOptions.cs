using System;
using System.IO;
using System.Xml.Linq;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;

namespace SelsaRen.DataGenerator
{
    /// <summary>
    /// The generator's updater options as the add-in reads them at startup: whether the renewal
    /// notice is shown, kept in the product's application data folder.
    /// </summary>
    public class GeneralOptions : IUpdaterOptions
    {
        private const string FILE_NAME = "GeneralOptions.xml";
        private const string DONT_SHOW_RENEWAL = "DontShowRenewal";

        public GeneralOptions()
        {
            string fileName = FileName;
            if (!File.Exists(fileName))
            {
                return;
            }

            try
            {
                DontShowRenewal = (bool)XDocument.Load(fileName).Root.Element(DONT_SHOW_RENEWAL);
            }
            catch (Exception)
            {
                DontShowRenewal = false;
            }
        }

        public bool DontShowRenewal { get; set; }

        private static string FileName
        {
            get
            {
                return Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, FILE_NAME);
            }
        }

        public void SaveUpdaterOptions()
        {
            new XDocument(new XElement("GeneralOptions", new XElement(DONT_SHOW_RENEWAL, DontShowRenewal))).Save(FileName);
        }
    }
}
