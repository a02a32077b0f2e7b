using System;

namespace SelsaRen.Updater
{
    /// <summary>
    /// Update info class
    /// </summary>
    [Serializable]
    public class UpdateInfo
    {
        public UpdateInfo(string productName)
        {
            Key = GenerateKey(productName);
        }

        /// <summary>
        /// Parameterless constructor for serializers that create the object before filling its
        /// properties.
        /// </summary>
        private UpdateInfo()
        {
        }

        public string Key { get; set; }
        public ReleaseInfo Patch { get; set; }
        public ReleaseInfo Release { get; set; }

        /// <summary>
        /// Generate the key used instance file name and instance shortcut name
        /// </summary>
        /// <param name="productName">A product name</param>
        public static string GenerateKey(string productName)
        {
            return productName.Replace(" ", "").ToLower();
        }
    }
}
