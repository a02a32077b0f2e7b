namespace SelsaRen.Common.Extensibility.Enums
{
    /// <summary>
    /// Enumeration of supported products major versions
    /// </summary>
    public struct IDE_VERSION
    {
        /// <summary>
        /// Visual Studio 2010
        /// </summary>
        public const uint VS_2010 = 4;
        /// <summary>
        /// Visual Studio 2012
        /// </summary>
        public const uint VS_2012 = 8;
        /// <summary>
        /// Visual Studio 2013
        /// </summary>
        public const uint VS_2013 = 16;
        /// <summary>
        /// Visual Studio 2015
        /// </summary>
        public const uint VS_2015 = 32;
        /// <summary>
        /// Visual Studio 2017
        /// </summary>
        public const uint VS_2017 = 64;
        /// <summary>
        /// Visual Studio 2019
        /// </summary>
        public const uint VS_2019 = 128;
        /// <summary>
        /// SQL Server Management Studio 2012
        /// </summary>
        public const uint SSMS_2012 = 256;
        /// <summary>
        /// SQL Server Management Studio 2014
        /// </summary>
        public const uint SSMS_2014 = 512;
        /// <summary>
        /// SQL Server Management Studio 2016
        /// </summary>
        public const uint SSMS_2016 = 1024;
        /// <summary>
        /// SQL Server Management Studio 2017
        /// </summary>
        public const uint SSMS_2017 = 2048;
        /// <summary>
        /// SQL Server Management Studio 2018
        /// </summary>
        public const uint SSMS_2018 = 4096;
    }
}
