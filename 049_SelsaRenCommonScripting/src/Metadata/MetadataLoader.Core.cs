using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Which object lists an object list reload reads.
    /// </summary>
    [Flags]
    internal enum ReloadObjectListOptions
    {
        None = 0,
        DataTypes = 1,
        TableTypeObjects = 2,
        All = DataTypes | TableTypeObjects
    }

    /// <summary>
    /// Builds the object for one row of an object list; null lets the loader build a new one.
    /// </summary>
    internal delegate SqlObject CreateSqlObject(SqlObjClass objectClass);

    /// <summary>
    /// The state of the loader: the scripting object it fills, the metadata source it reads, the
    /// server version, and the factories that build the object model of that version.
    /// </summary>
    public partial class MetadataLoader
    {
        private const int MSSQL2005 = 90;
        private static readonly int[] s_versions = { 2017, 2016, 2014, 2012, 2008, 2005 };

        private readonly Scripting m_scripting;
        private readonly IMetadataSource m_metadataSource;
        private bool m_addObjects = true;
        private ReloadObjectListOptions m_reloadObjectListOptions = ReloadObjectListOptions.All;
        private CreateSqlObject m_createSqlObjectHandler;
        private readonly Stack<LoadOption> m_loadingOptions = new Stack<LoadOption>();

        internal MetadataLoader(Scripting scripting, IMetadataSource metadataSource)
        {
            m_scripting = scripting;
            m_metadataSource = metadataSource;
        }

        internal IScriptFormatProvider FormatProvider
        {
            get { return m_scripting.FormatProvider; }
        }

        /// <summary>
        /// Server version as a compatibility level: 70, 80, 90, 100, 110, 120, 130, 140, 150.
        /// </summary>
        private int ServerVersion
        {
            get { return m_metadataSource.ServerVersion; }
        }

        internal bool IsAzure
        {
            get { SqlMetadataSource source = m_metadataSource as SqlMetadataSource; return source != null && source.IsAzure; }
        }

        internal bool IsAzureV12
        {
            get { return IsAzure && ServerVersion >= 120; }
        }

        internal bool IsSql70 => !IsAzure && ServerVersion < 80;
        internal bool IsSql2K => !IsAzure && ServerVersion >= 80 && ServerVersion < 90;
        internal bool IsSql2005 => !IsAzure && ServerVersion >= 90 && ServerVersion < 100;
        internal bool IsSql2008 => !IsAzure && ServerVersion >= 100 && ServerVersion < 110;
        internal bool IsSql2012 => !IsAzure && ServerVersion >= 110 && ServerVersion < 120;
        internal bool IsSql2014 => !IsAzure && ServerVersion >= 120 && ServerVersion < 130;
        internal bool IsSql2016 => !IsAzure && ServerVersion >= 130 && ServerVersion < 140;
        internal bool IsSql2017 => !IsAzure && ServerVersion >= 140 && ServerVersion < 150;
        internal bool IsSql2019 => !IsAzure && ServerVersion >= 150;
        internal bool IsSql2014Compatible => ServerVersion >= 120 || IsAzureV12;
        internal bool IsSql2016Compatible => ServerVersion >= 130 || IsAzureV12;
        internal bool IsSql2017Compatible => ServerVersion >= 140;

        internal void InitProgress(string text, int step, int max, bool useLoop = false)
        {
            m_scripting.InitProgress(text, step, max, useLoop);
        }

        internal void IncrementProgress(string text = "")
        {
            m_scripting.IncrementProgress(text);
        }

        internal void CheckCancel()
        {
            m_scripting.CheckCancel();
        }

        #region Loading options

        private void PushLoadingOptions()
        {
            LoadOption saved = new LoadOption();
            FormatProvider.Options.Load.CopyTo(saved);
            m_loadingOptions.Push(saved);
        }

        private void PopLoadingOptions()
        {
            if (m_loadingOptions.Count == 0)
                return;
            m_loadingOptions.Pop().CopyTo(FormatProvider.Options.Load);
        }

        /// <summary>
        /// Loads only the given object class (the options are restored by PopLoadingOptions).
        /// </summary>
        private void SetLoadingOption(SqlObjClass objectClass)
        {
            LoadOption load = new LoadOption();
            FormatProvider.Options.Load.CopyTo(load);
            load.UncheckAll();
            load[objectClass] = true;
            load.CopyTo(FormatProvider.Options.Load);
        }

        #endregion

        #region Factories

        /// <summary>
        /// Builds the class Sql{version}{name} of the newest version that the server supports, or
        /// Sql{name} when there is none; names are matched without regard to case.
        /// </summary>
        private T CreateVersioned<T>(string name) where T : class
        {
            Assembly assembly = typeof(MetadataLoader).Assembly;
            foreach (int version in s_versions)
            {
                if (!IsAzure && VersionLevel(version) > ServerVersion)
                    continue;
                Type type = assembly.GetType("SelsaRen.Common.Scripting.Sql" + version + name, false, true);
                if (type != null && !type.IsAbstract && typeof(T).IsAssignableFrom(type))
                    return (T)Activator.CreateInstance(type, true);
            }
            Type baseType = assembly.GetType("SelsaRen.Common.Scripting.Sql" + name, false, true);
            if (baseType != null && !baseType.IsAbstract && typeof(T).IsAssignableFrom(baseType))
                return (T)Activator.CreateInstance(baseType, true);
            return null;
        }

        private static int VersionLevel(int version)
        {
            switch (version)
            {
                case 2005: return 90;
                case 2008: return 100;
                case 2012: return 110;
                case 2014: return 120;
                case 2016: return 130;
                default: return 140;
            }
        }

        internal SqlObject CreateObject(SqlObjClass objectClass)
        {
            return CreateObject(objectClass, SqlObjClassEx.None);
        }

        internal SqlObject CreateObject(SqlObjClass objectClass, SqlObjClassEx objectClassEx)
        {
            string name;
            if (objectClassEx == SqlObjClassEx.TableTypeObject)
                name = "TableTypeObject";
            else if (objectClassEx != SqlObjClassEx.None)
                name = objectClassEx.ToString();
            else if (objectClass == SqlObjClass.DataType)
                name = "Type";
            else
                name = objectClass.ToString();
            if (m_createSqlObjectHandler != null)
            {
                SqlObject existing = m_createSqlObjectHandler(objectClass);
                if (existing != null)
                    return existing;
            }
            SqlObject obj = CreateVersioned<SqlObject>(name);
            if (obj != null)
                obj.Formater = FormatProvider;
            return obj;
        }

        private T Create<T>(string name) where T : class
        {
            T obj = CreateVersioned<T>(name);
            SqlObject sqlObject = obj as SqlObject;
            if (sqlObject != null)
                sqlObject.Formater = FormatProvider;
            SqlSubObject subObject = obj as SqlSubObject;
            if (subObject != null)
                subObject.Formater = FormatProvider;
            return obj;
        }

        internal SqlUser CreateUser200x() => Create<SqlUser>("User");
        internal SqlRole CreateRole200x() => Create<SqlRole>("Role");
        internal SqlAppRole CreateAppRole200x() => Create<SqlAppRole>("AppRole");
        internal Sql2005Schema CreateSchema200x() => Create<Sql2005Schema>("Schema");
        internal Sql2005Type CreateType200x() => Create<Sql2005Type>("Type");
        internal Sql2005Synonym CreateSynonym200x() => Create<Sql2005Synonym>("Synonym");
        internal Sql2005Queue CreateQueue200x() => Create<Sql2005Queue>("Queue");
        internal Sql2005Service CreateService200x() => Create<Sql2005Service>("Service");
        internal Sql2005Route CreateRoute200x() => Create<Sql2005Route>("Route");
        internal Sql2005RemoteServiceBinding CreateRemoteServiceBinding200x() => Create<Sql2005RemoteServiceBinding>("RemoteServiceBinding");
        internal Sql2005Contract CreateContract200x() => Create<Sql2005Contract>("Contract");
        internal Sql2005MessageType CreateMessageType200x() => Create<Sql2005MessageType>("MessageType");
        internal Sql2005EventNotification CreateEventNotification200x() => Create<Sql2005EventNotification>("EventNotification");
        internal Sql2005EventType CreateEventType200x() => Create<Sql2005EventType>("EventType");
        internal Sql2005Certificate CreateCertificate200x() => Create<Sql2005Certificate>("Certificate");
        internal Sql2005SymmetricKey CreateSymmetricKey200x() => Create<Sql2005SymmetricKey>("SymmetricKey");
        internal Sql2008Credential CreateCredential200x() => Create<Sql2008Credential>("Credential");
        internal Sql2005XmlSchemaCollection CreateXmlSchemaCollection200x() => Create<Sql2005XmlSchemaCollection>("XmlSchemaCollection");
        internal Sql2005FulltextCatalog CreateFulltextCatalog200x() => Create<Sql2005FulltextCatalog>("FulltextCatalog");
        internal Sql2005FulltextIndex CreateFulltextIndex200x() => Create<Sql2005FulltextIndex>("FulltextIndex");
        internal Sql2005FulltextIndexColumn CreateFulltextIndexColumn200x() => Create<Sql2005FulltextIndexColumn>("FulltextIndexColumn");
        internal Sql2008FullTextStopList CreateFullTextStopList200x() => Create<Sql2008FullTextStopList>("FullTextStopList");
        internal Sql2008StopWord CreateStopWord200x() => Create<Sql2008StopWord>("StopWord");
        internal Sql2005PartitionFunction CreatePartitionFunction200x() => Create<Sql2005PartitionFunction>("PartitionFunction");
        internal Sql2005PartitionFunctionValue CreatePartitionFunctionValue200x() => Create<Sql2005PartitionFunctionValue>("PartitionFunctionValue");
        internal Sql2005PartitionScheme CreatePartitionScheme200x() => Create<Sql2005PartitionScheme>("PartitionScheme");
        internal Sql2005FileGroup CreateFileGroup200x() => Create<Sql2005FileGroup>("FileGroup");
        internal Sql2005DDLTrigger CreateDdlTrigger200x() => Create<Sql2005DDLTrigger>("DDLTrigger");
        internal Sql2005CLRDDLTrigger CreateClrDdlTrigger200x() => Create<Sql2005CLRDDLTrigger>("CLRDDLTrigger");
        internal Sql2005Permission CreatePermission200x() => Create<Sql2005Permission>("Permission");
        internal Sql2008Column CreateColumn200x() => Create<Sql2008Column>("Column");
        internal SqlParameter CreateParameter200x() => Create<SqlParameter>("Parameter");
        internal SqlIndex CreateIndex200x() => Create<SqlIndex>("Index");
        internal SqlIndexColumn CreateIndexColumn200x() => Create<SqlIndexColumn>("IndexColumn");
        internal SqlPrimaryKey CreatePrimaryKey200x() => Create<SqlPrimaryKey>("PrimaryKey");
        internal Sql2008Unique CreateUnique200x() => Create<Sql2008Unique>("Unique");
        internal Sql2008Statistics CreateStatistics200x() => Create<Sql2008Statistics>("Statistics");
        internal Sql2005XmlIndex CreateXmlIndex200x() => Create<Sql2005XmlIndex>("XmlIndex");
        internal Sql2008OrderColumn CreateOrderColumn200x() => Create<Sql2008OrderColumn>("OrderColumn");
        internal Sql2008Partition CreatePartition200x() => Create<Sql2008Partition>("Partition");
        internal Sql2008CapturedColumn CreateCapturedColumn200x() => Create<Sql2008CapturedColumn>("CapturedColumn");
        internal Sql2016ExternalDataSource CreateExternalDataSource2016() => Create<Sql2016ExternalDataSource>("ExternalDataSource");
        internal Sql2016ExternalFileFormat CreateExternalFileFormat2016() => Create<Sql2016ExternalFileFormat>("ExternalFileFormat");
        internal Sql2017XmlIndexNamespace CreateXmlIndexNamespace() => Create<Sql2017XmlIndexNamespace>("XmlIndexNamespace");
        internal Sql2017XmlIndexPath CreateXmlIndexPath() => Create<Sql2017XmlIndexPath>("XmlIndexPath");

        #endregion
    }
}
