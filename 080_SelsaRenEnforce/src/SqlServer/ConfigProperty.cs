using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// SQL Server configuration properties.
    /// </summary>
    public sealed class ConfigProperty
    {
        /// <summary>
        /// Every value is read from this SMO object on each access; nothing is cached here.
        /// </summary>
        private readonly Microsoft.SqlServer.Management.Smo.ConfigProperty aSmoConfigProperty = null;

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="aSmoConfigProperty">SMO property object</param>
        internal ConfigProperty(Microsoft.SqlServer.Management.Smo.ConfigProperty aSmoConfigProperty)
        {
            this.aSmoConfigProperty = aSmoConfigProperty;
        }

        /// <summary>
        /// Gets current value of the configuration option.
        /// </summary>
        /// <value>Current configuration value</value>
        public int ConfigValue
        { get { return this.aSmoConfigProperty.ConfigValue; } }

        /// <summary>
        /// Gets known to be an advanced option
        /// </summary>
        public bool IsAdvanced
        { get { return this.aSmoConfigProperty.IsAdvanced; } }

        /// <summary>
        /// Gets dynamic value
        /// </summary>
        public bool IsDynamic
        { get { return this.aSmoConfigProperty.IsDynamic; } }

        /// <summary>
        /// Gets maximum value for the configuration option.
        /// </summary>
        /// <value>Maximum</value>
        public int Maximum
        { get { return this.aSmoConfigProperty.Maximum; } }

        /// <summary>
        /// Gets minimum value for the configuration option.
        /// </summary>
        /// <value>Minimum</value>
        public int Minimum
        { get { return this.aSmoConfigProperty.Minimum; } }

        /// <summary>
        /// Gets the value that will be used in the next restart of MSSQL server.
        /// </summary>
        /// <value>Changed value</value>
        public int RunValue
        { get { return this.aSmoConfigProperty.RunValue; } }
    }
}
