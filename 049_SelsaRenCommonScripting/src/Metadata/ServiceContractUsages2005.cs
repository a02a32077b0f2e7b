/*
 * Describes the three-column result set of the service contract usage query and supplies its SQL
 * text. The constants fix each column's position, and the constructor and CreateDataTable repeat
 * those names and types in the same order. GetQuery reads the text from a resource in the assembly
 * that holds Scripting, and GetQueryById narrows it to one service.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting.Metadata
{
    public class ServiceContractUsages2005
    {
        internal const string TABLE_NAME = "ServiceContractUsages2005";
        internal const string FILE_NAME = "service_contract_usages2005.sql";

        internal const int SERVICE_ID = 0;
        internal const int CONTRACT_ID = 1;
        internal const int CONTRACT_NAME = 2;

        private readonly MetadataColumn[] columns;

        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public ServiceContractUsages2005()
        {
            // Length 3 covers SERVICE_ID through CONTRACT_NAME, and each column also carries its
            // own index.
            columns = new MetadataColumn[3];
            columns[SERVICE_ID] = new MetadataColumn(SERVICE_ID, "service_id", typeof(int));
            columns[CONTRACT_ID] = new MetadataColumn(CONTRACT_ID, "contract_id", typeof(int));
            columns[CONTRACT_NAME] = new MetadataColumn(CONTRACT_NAME, "contract_name", typeof(string));
        }

        public static DataTable CreateDataTable()
        {
            return new DataTable(TABLE_NAME) { Columns = {
                        {"service_id", System.Type.GetType("System.Int32")},
                        {"contract_id", System.Type.GetType("System.Int32")},
                        {"contract_name", typeof(string)}}};
        }

        public static string GetQuery()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(Scripting));
            Stream stream = assembly.GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.service_contract_usages2005.sql");
            StreamReader reader = new StreamReader(stream);
            string query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        /// <summary>
        /// This filters by service, not by contract: id 7 appends a CRLF and WHERE t1.service_id=7
        /// to the resource text, formatted with InvariantCulture.
        /// </summary>
        public static string GetQueryById(int id)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0}\r\nWHERE t1.service_id={1}",
                GetQuery(), id);
        }
    }
}
