using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Provides metadata information about certificates
    /// </summary>
    public class Certificates2005
    {
        #region Constants

        /// <summary>
        /// Name of resource providing information about certificates
        /// </summary>
        internal const string TABLE_NAME = "Certificates2005";

        /// <summary>
        /// Name of file providing information about certificates
        /// </summary>
        internal const string FILE_NAME = "certificates2005.sql";

        /// <summary>
        /// Provides information about column containing id of certificates
        /// </summary>
        internal const int CERTIFICATE_ID = 0;

        /// <summary>
        /// Provides information about column containing name of certificates
        /// </summary>
        internal const int CERTIFICATE_NAME = 1;

        /// <summary>
        /// Provides information about column containing id of principal that holds certificate
        /// </summary>
        internal const int PRINCIPAL_ID = 2;

        /// <summary>
        /// Provides information about column containing encryption type of private key
        /// </summary>
        internal const int PVT_KEY_ENCRYPTION_TYPE = 3;

        /// <summary>
        /// Provides information about column containing state that indicates if certificate can be used to validate byte stream
        /// </summary>
        internal const int IS_ACTIVE_FOR_BEGIN_DIALOG = 4;

        /// <summary>
        /// Provides information about column containing issuer name
        /// </summary>
        internal const int ISSUER_NAME = 5;

        /// <summary>
        /// Provides information about column containing cert serial number
        /// </summary>
        internal const int CERT_SERIAL_NUMBER = 6;

        /// <summary>
        /// Provides information about column containing hashed value of subject of certificate
        /// </summary>
        internal const int SUBJECT = 7;

        /// <summary>
        /// Provides information about column containing expiration date
        /// </summary>
        internal const int EXPIRY_DATE = 8;

        /// <summary>
        /// Provides information about column containing effective date
        /// </summary>
        internal const int START_DATE = 9;

        /// <summary>
        /// Provides information about column containing server principal who attested certificate
        /// </summary>
        internal const int ATTESTED_BY = 10;

        /// <summary>
        /// Provides information about column containing name of principal that holds certificate
        /// </summary>
        internal const int PRINCIPAL_NAME = 11;

        #endregion

        #region Fields

        private readonly MetadataColumn[] columns;

        #endregion

        #region Properties

        /// <summary>
        /// Gets all columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Certificates2005" /> class
        /// </summary>
        public Certificates2005()
        {
            // Slots 10 and 11 are indexed by their constants, and slots 0 to 9 by literals. Both
            // must equal the ordinal passed in.
            columns = new MetadataColumn[12];
            columns[0] = new MetadataColumn(CERTIFICATE_ID, "certificate_id", typeof(int));
            columns[1] = new MetadataColumn(CERTIFICATE_NAME, "certificate_name", typeof(string));
            columns[2] = new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof(int));
            columns[3] = new MetadataColumn(PVT_KEY_ENCRYPTION_TYPE, "pvt_key_encryption_type", typeof(string));
            columns[4] = new MetadataColumn(IS_ACTIVE_FOR_BEGIN_DIALOG, "is_active_for_begin_dialog", typeof(bool));
            columns[5] = new MetadataColumn(ISSUER_NAME, "issuer_name", typeof(string));
            columns[6] = new MetadataColumn(CERT_SERIAL_NUMBER, "cert_serial_number", typeof(string));
            columns[7] = new MetadataColumn(SUBJECT, "subject", typeof(string));
            columns[8] = new MetadataColumn(EXPIRY_DATE, "expiry_date", typeof(DateTime));
            columns[9] = new MetadataColumn(START_DATE, "start_date", typeof(DateTime));
            columns[Certificates2005.ATTESTED_BY] = new MetadataColumn(Certificates2005.ATTESTED_BY, "attested_by", typeof(string));
            columns[Certificates2005.PRINCIPAL_NAME] = new MetadataColumn(Certificates2005.PRINCIPAL_NAME, "principal_name", typeof(string));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="DataTable" /> object to hold metadata data for 2005 version of databases
        /// </summary>
        /// <returns>New <see cref="DataTable" /> object that will hold metadata information</returns>
        public static DataTable CreateDataTable()
        {
            // Column order and types must match the constructor's list and the embedded query.
            DataTable table = new DataTable(Certificates2005.TABLE_NAME);
            table.Columns.Add("certificate_id", Type.GetType("System.Int32"));
            table.Columns.Add("certificate_name", Type.GetType("System.String"));
            table.Columns.Add("principal_id", Type.GetType("System.Int32"));
            table.Columns.Add("pvt_key_encryption_type", Type.GetType("System.String"));
            table.Columns.Add("is_active_for_begin_dialog", Type.GetType("System.Boolean"));
            table.Columns.Add("issuer_name", Type.GetType("System.String"));
            table.Columns.Add("cert_serial_number", Type.GetType("System.String"));
            table.Columns.Add("subject", Type.GetType("System.String"));
            table.Columns.Add("expiry_date", Type.GetType("System.DateTime"));
            table.Columns.Add("start_date", Type.GetType("System.DateTime"));
            table.Columns.Add("attested_by", Type.GetType("System.String"));
            table.Columns.Add("principal_name", typeof(string));
            return table;
        }

        /// <summary>
        /// Reads query embedded as a resource and returns it
        /// </summary>
        public static string GetQuery()
        {
            // A misspelt resource name yields a null stream, and the StreamReader constructor then
            // throws.
            StreamReader streamReader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.certificates2005.sql"));
            string result = streamReader.ReadToEnd();
            streamReader.Close();

            return result;
        }

        /// <summary>
        /// Get query to read information about certificates by certificate id
        /// </summary>
        /// <param name="id">Id of certificate to get query for</param>
        /// <returns>Parametrized query that can be used to get information about a specific certificate</returns>
        public static string GetQuery(string id)
        {
            int certificateId;
            // Only the re-formatted integer enters the SQL text, never the caller's string. Null,
            // empty, non-numeric or overflowing input becomes NULL. NumberStyles.Integer allows
            // surrounding whitespace and a sign, so " 12 " gives "12", "12abc" gives NULL, and
            // "99999999999" gives NULL.
            string safeId = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out certificateId) ? certificateId.ToString(CultureInfo.InvariantCulture) : "NULL";
            // With NULL, "certificate_id=NULL" matches no rows under ANSI_NULLS, so bad input
            // returns an empty result instead of an error.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE certificate_id={1}", GetQuery(), safeId);
        }

        #endregion
    }
}
