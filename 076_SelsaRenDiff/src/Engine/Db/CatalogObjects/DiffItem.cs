using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// The set of properties (DiffCode bits) in which two matched objects differ, or that a filter selects.
    /// </summary>
    public class DiffItem
    {
        private static readonly int s_length = Enum.GetValues(typeof(DiffCode)).Length;

        private readonly bool[] m_bits = new bool[s_length];

        public DiffItem()
        {
        }

        public DiffItem(bool value)
        {
            SetAll(value);
        }

        public int Length
        {
            get { return m_bits.Length; }
        }

        public bool this[int index]
        {
            get { return m_bits[index]; }
            set { m_bits[index] = value; }
        }

        public bool HasDifferences
        {
            get { return Array.IndexOf(m_bits, true) >= 0; }
        }

        public void Set(DiffCode code, bool value)
        {
            m_bits[(int)code] = value;
        }

        public bool Get(DiffCode code)
        {
            return m_bits[(int)code];
        }

        public DiffCode[] Get()
        {
            List<DiffCode> codes = new List<DiffCode>();
            for (int i = 0; i < m_bits.Length; i++)
            {
                if (m_bits[i])
                    codes.Add((DiffCode)i);
            }
            return codes.ToArray();
        }

        public void SetAll(bool value)
        {
            for (int i = 0; i < m_bits.Length; i++)
                m_bits[i] = value;
        }

        /// <summary>
        /// The codes in which objects of a class can differ: those its difference detector sets.
        /// </summary>
        public static DiffItem SqlObjClassToDiffItem(SqlObjClass objectClass, ScriptCompatibilityLevel compatibilityLevel)
        {
            DiffCode[] codes;
            switch (objectClass)
            {
                case SqlObjClass.Default:
                    codes = new DiffCode[] { DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Permissions };
                    break;
                case SqlObjClass.Rule:
                    codes = new DiffCode[] { DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Permissions };
                    break;
                case SqlObjClass.DataType:
                    codes = new DiffCode[] { DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.BaseType, DiffCode.BoundDefault, DiffCode.BoundRule, DiffCode.CheckConstraints, DiffCode.Columns, DiffCode.ExtendedProperties, DiffCode.Identities, DiffCode.MemoryOptimizedTable, DiffCode.Nullable, DiffCode.Owner, DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.Scale, DiffCode.Size, DiffCode.Unique };
                    break;
                case SqlObjClass.Procedure:
                    codes = new DiffCode[] { DiffCode.ANSI, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Parameters, DiffCode.Permissions };
                    break;
                case SqlObjClass.Table:
                    codes = new DiffCode[] { DiffCode.ANSI, DiffCode.BoundDefaults, DiffCode.BoundRules, DiffCode.ChangeTracking, DiffCode.CheckConstraints, DiffCode.Columns, DiffCode.DataSource, DiffCode.DataSpace, DiffCode.DefaultConstraints, DiffCode.Durability, DiffCode.ExtendedProperties, DiffCode.ExternalTable, DiffCode.FileFormat, DiffCode.FileTable, DiffCode.FileTableCollation, DiffCode.FileTableDirectory, DiffCode.FileTableNameSpace, DiffCode.ForeignKeys, DiffCode.FulltextIndex, DiffCode.Identities, DiffCode.Indexes, DiffCode.Location, DiffCode.LockEscalation, DiffCode.MemoryOptimizedTable, DiffCode.Owner, DiffCode.Permissions, DiffCode.PrimaryKey, DiffCode.RejectOptions, DiffCode.RemoteObjectName, DiffCode.RemoteSchemaName, DiffCode.ShardingOptions, DiffCode.Statistics, DiffCode.Unique, DiffCode.XMLIndexes, DiffCode.XmlColumnSet };
                    break;
                case SqlObjClass.Trigger:
                    codes = new DiffCode[] { DiffCode.ANSI, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.Body, DiffCode.Disabled, DiffCode.EventTypes, DiffCode.ExtendedProperties, DiffCode.Order, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.Function:
                    codes = new DiffCode[] { DiffCode.ANSI, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.Body, DiffCode.ColumnOrder, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Parameters, DiffCode.Permissions, DiffCode.ReturnType };
                    break;
                case SqlObjClass.View:
                    codes = new DiffCode[] { DiffCode.ANSI, DiffCode.Body, DiffCode.ExtendedProperties, DiffCode.FulltextIndex, DiffCode.Indexes, DiffCode.Owner, DiffCode.Permissions, DiffCode.Statistics };
                    break;
                case SqlObjClass.User:
                    codes = new DiffCode[] { DiffCode.DefaultSchema, DiffCode.ExtendedProperties, DiffCode.Permissions, DiffCode.UserLogin };
                    break;
                case SqlObjClass.AppRole:
                case SqlObjClass.Role:
                    codes = new DiffCode[] { DiffCode.DefaultSchema, DiffCode.ExtendedProperties, DiffCode.Members, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.Schema:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.Credential:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Identity, DiffCode.Permissions, DiffCode.ProviderName };
                    break;
                case SqlObjClass.XmlSchemaCollection:
                    codes = new DiffCode[] { DiffCode.Definition, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.FulltextCatalog:
                    codes = new DiffCode[] { DiffCode.AccentSensitivity, DiffCode.DataSpace, DiffCode.Default, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Path, DiffCode.Permissions };
                    break;
                case SqlObjClass.Synonym:
                    codes = new DiffCode[] { DiffCode.BaseObject, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.DDLTrigger:
                    codes = new DiffCode[] { DiffCode.ANSI, DiffCode.Assembly, DiffCode.AssemblyClass, DiffCode.AssemblyMethod, DiffCode.Body, DiffCode.Disabled, DiffCode.EventTypes, DiffCode.ExtendedProperties, DiffCode.Order, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.PartitionFunction:
                    codes = new DiffCode[] { DiffCode.BoundaryValues, DiffCode.ExtendedProperties, DiffCode.ParameterType, DiffCode.Permissions, DiffCode.Range };
                    break;
                case SqlObjClass.PartitionScheme:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.FileGroups, DiffCode.PartitionFunction, DiffCode.Permissions };
                    break;
                case SqlObjClass.Service:
                    codes = new DiffCode[] { DiffCode.Contracts, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions, DiffCode.Queue };
                    break;
                case SqlObjClass.Route:
                    codes = new DiffCode[] { DiffCode.Address, DiffCode.BrokerInstance, DiffCode.ExtendedProperties, DiffCode.Lifetime, DiffCode.MirrorAddress, DiffCode.Owner, DiffCode.Permissions, DiffCode.RemoteService };
                    break;
                case SqlObjClass.Queue:
                    codes = new DiffCode[] { DiffCode.Activation, DiffCode.DataSpace, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions, DiffCode.PoisonMessageHandling, DiffCode.Retention, DiffCode.Status };
                    break;
                case SqlObjClass.MessageType:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions, DiffCode.Validation, DiffCode.XmlSchemaCollection };
                    break;
                case SqlObjClass.Contract:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.MessageTypes, DiffCode.Owner, DiffCode.Permissions };
                    break;
                case SqlObjClass.Assembly:
                    codes = new DiffCode[] { DiffCode.CLRName, DiffCode.ExtendedProperties, DiffCode.Files, DiffCode.ManifestFile, DiffCode.Owner, DiffCode.PermissionSet, DiffCode.Permissions };
                    break;
                case SqlObjClass.EventNotification:
                    codes = new DiffCode[] { DiffCode.BrokerInstance, DiffCode.EventTypes, DiffCode.ExtendedProperties, DiffCode.FanIn, DiffCode.Parent, DiffCode.Permissions, DiffCode.Queue, DiffCode.Service };
                    break;
                case SqlObjClass.RemoteServiceBinding:
                    codes = new DiffCode[] { DiffCode.Anonymous, DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions, DiffCode.RemotePrincipal, DiffCode.RemoteService };
                    break;
                case SqlObjClass.FulltextStopList:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions, DiffCode.StopWord };
                    break;
                case SqlObjClass.Sequence:
                    codes = new DiffCode[] { DiffCode.BaseType, DiffCode.Cache, DiffCode.Cycle, DiffCode.ExtendedProperties, DiffCode.Increment, DiffCode.MaximumValue, DiffCode.MinimumValue, DiffCode.Permissions, DiffCode.StartValue };
                    break;
                case SqlObjClass.SearchPropertyList:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Owner, DiffCode.Permissions, DiffCode.SearchPropertyList };
                    break;
                case SqlObjClass.Unknown:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties };
                    break;
                case SqlObjClass.ExternalDataSource:
                    codes = new DiffCode[] { DiffCode.CredentialName, DiffCode.DatabaseName, DiffCode.ExtendedProperties, DiffCode.Location, DiffCode.Permissions, DiffCode.ResourceManagerLocation, DiffCode.ShardMapName };
                    break;
                case SqlObjClass.ExternalFileFormat:
                    codes = new DiffCode[] { DiffCode.DataCompression, DiffCode.DateFormat, DiffCode.Encoding, DiffCode.ExtendedProperties, DiffCode.FieldTerminator, DiffCode.FormatType, DiffCode.Permissions, DiffCode.RowTerminator, DiffCode.SerdeMethod, DiffCode.StringDelimiter, DiffCode.UseTypeDefault };
                    break;
                default:
                    codes = new DiffCode[] { DiffCode.ExtendedProperties, DiffCode.Permissions };
                    break;
            }

            DiffItem item = new DiffItem(false);
            foreach (DiffCode code in codes)
                item.Set(code, true);
            return item;
        }

        /// <summary>
        /// The code's name as words, e.g. "Extended properties" for ExtendedProperties.
        /// </summary>
        public static string GetDescription(DiffCode code)
        {
            string name = code.ToString();
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                {
                    text.Append(' ');
                    text.Append(char.ToLowerInvariant(name[i]));
                }
                else
                    text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}
