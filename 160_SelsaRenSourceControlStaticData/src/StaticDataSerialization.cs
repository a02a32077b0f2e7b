using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.SqlServer.Types;

namespace SelsaRen.SourceControl.StaticData
{    
    /// <summary>
    /// Helper class for serializing StaticData
    /// </summary>
    public class StaticDataSerialization : IXmlOperations
    {
        public event LogMessageHandler Logging;

        /// <summary>
        /// Operations for zipping
        /// </summary>
        private readonly IZipOperations m_zipOperations;

        /// <summary>
        /// Path of file
        /// </summary>
        private readonly string m_fileNamePath;

        /// <summary>
        /// Constructor for serializing use
        /// </summary>
        /// <param name="info">Information about particular object</param>
        internal StaticDataSerialization(IStaticObjectInfo info)
        {
            m_fileNamePath = info.RepoPath + "\\" + info.XmlPath;
        }

        /// <summary>
        /// Constructor for deserializing use
        /// </summary>
        /// <param name="zipOperations">Zip operations</param>
        public StaticDataSerialization(IZipOperations zipOperations)
        {
            m_zipOperations = zipOperations;
        }

        public IFileOperations FileOperations => new FileOperations();

        public void SerializeDataTableWithStaticData(DataTable dt, string filePath)
        {
            try
            {           
                var rows = new List<Dictionary<string, object[]>>();

                CreateRows(dt, rows);

                SerializeData(filePath, rows);

                 m_zipOperations.CompressStaticDataFile(filePath);

                 this.FileOperations.DeleteFile(filePath);
            }
            catch (Exception ex)
            {
                Logging?.Invoke("Serialization failed for " + Path.GetFileName(filePath), ex);
                throw;
            }
        }

        /// <summary>
        /// Serializes a dictionary of column names and columns content;
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <param name="rows">Rows</param>
        private void SerializeData(string filePath, IEnumerable<Dictionary<string, object[]>> rows)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.None))
            {
                using (var writer = new BinaryWriter(fileStream))
                {
                    foreach (var rowData in rows)
                    {
                        var ba = ObjectToByteArray(rowData);   //serializes output
                        writer.Write(ba.Length);
                        writer.Write(ba);
                    }
                }
            } 
        }

        /// <summary>
        /// Creates dictionary of column names and column content (row by row)
        /// </summary>
        /// <param name="dt">Data table</param>
        /// <param name="rows">Rows</param>
        private void CreateRows(DataTable dt, ICollection<Dictionary<string, object[]>>  rows)
        { 
            foreach (DataRow row in dt.Rows)
            {
                var columnDictionary = new Dictionary<string, object[]>();

                foreach (DataColumn col in dt.Columns)
                {
                    //Convert hierarchyid datatypes to string value
                    if (col.DataType == typeof (SqlHierarchyId))
                    {
                        columnDictionary.Add(col.ColumnName, new object[] { row[col].ToString() ,col.DataType });
                    }
                    else
                    {
                        columnDictionary.Add(col.ColumnName, new object[]{ row[col], col.DataType });
                    }
                }

                rows.Add(columnDictionary);
            }
        }

        /// <summary>
        /// Converts object to byte array
        /// </summary>
        /// <param name="rows">Row (represented by dictionary)</param>
        /// <returns>Byte array</returns>
        private byte[] ObjectToByteArray(Dictionary<string, object[]> rows)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            using (var memoryStream = new MemoryStream())
            {
                serializer.Serialize(memoryStream, rows);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Deserializes list of dictionaries of columns and content  
        /// </summary>
        /// <returns>List of dictionaries of columns and content </returns>
        public IList<Dictionary<string, object[]>> Deserialize()
        {
            List<Dictionary<string, object[]>> rows = new List<Dictionary<string, object[]>>();

            try
            {
                using (var reader = new BinaryReader(File.Open(m_fileNamePath, FileMode.Open, FileAccess.Read)))
                {
                    var lenght = (int)reader.BaseStream.Length;

                    while (reader.BaseStream.Position != lenght)
                    {
                        var bytesLenght = reader.ReadInt32();
                        var rowData = reader.ReadBytes(bytesLenght);
                        var row = FromByteArray(rowData);

                        rows.Add(row);
                    }
                }
            }
            catch (SerializationException)
            {
                BinaryFormatter serializer = new BinaryFormatter { Binder = new StaticDataBinder() };
                using (FileStream fileStream = new FileStream(m_fileNamePath, FileMode.Open, FileAccess.Read))
                {
                    return (List<Dictionary<string, object[]>>)serializer.Deserialize(fileStream);
                }
            }

            return rows;
        }

        /// <summary>
        /// Converts byte array to object
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>Dictionary with columns content in row</returns>
        private Dictionary<string, object[]> FromByteArray(byte[] data)
        {
            BinaryFormatter bf = new BinaryFormatter { Binder = new StaticDataBinder() };
            using (var memoryStream = new MemoryStream(data))
            {
                return (Dictionary<string, object[]>)bf.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Lets the formatter build only the types a static data file holds: the rows and the column values and types
        /// </summary>
        private sealed class StaticDataBinder : SerializationBinder
        {
            private static readonly HashSet<Type> AllowedTypes = new HashSet<Type>
            {
                typeof(List<Dictionary<string, object[]>>), typeof(Dictionary<string, object[]>), typeof(KeyValuePair<string, object[]>),
                EqualityComparer<string>.Default.GetType(), Type.GetType("System.UnitySerializationHolder"),
                typeof(Guid), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan), typeof(decimal)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                var assembly = new AssemblyName(assemblyName).Name;
                if (assembly == typeof(SqlHierarchyId).Assembly.GetName().Name
                    || assembly == typeof(object).Assembly.GetName().Name && AllowedTypes.Contains(Type.GetType(typeName, false)))
                {
                    return null;
                }

                throw new SerializationException("Type " + typeName + " is not allowed in a static data file");
            }
        }
    }
}
