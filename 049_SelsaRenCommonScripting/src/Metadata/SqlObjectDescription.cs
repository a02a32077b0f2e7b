using System;

namespace SelsaRen.Common.Scripting.Metadata
{
   /// <summary>
   /// Description of SQL objects.
   /// </summary>
   internal class SqlObjectDescription
   {
      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// an object.</para>
      /// </summary>
      private readonly bool m_isObject;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is <c>True</c> if argument parameter is a trigger.
      /// </summary>
      private readonly bool m_isTrigger;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is <c>True</c> if argument parameter is a table.
      /// </summary>
      private readonly bool m_isTable;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is <c>True</c> if argument parameter is a view.
      /// </summary>
      private readonly bool m_isView;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is <c>True</c> if argument parameter is
      /// a tabled object.
      /// </summary>
      private readonly bool m_isTabledObject;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// The variable is <c>True</c> if argument parameter is an indexed object.
      /// </summary>
      private readonly bool m_isIndexedObject;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is <c>True</c> if argument parameter is
      /// a secured object.
      /// </summary>
      private readonly bool m_isSecuredObject;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isClrObject;

      /// <summary>
      /// <para>Used in IOO client and computes if the object is a commented object.</para>
      /// This variable is <c>True</c> if the type is <c>SQL_COMMENTED_OBJECT</c>
      /// </summary>
      private readonly bool m_isCommentedObject;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isObjectWithParameter;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isTableType;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isTableTypeObject;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// a sequence.</para>
      /// </summary>
      private readonly bool m_isSequence;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// an assembly.</para>
      /// </summary>
      private readonly bool m_isAssembly;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// a fulltext stoplist.</para>
      /// </summary>
      private readonly bool m_isFullTextStopList;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// an partition scheme.</para>
      /// </summary>
      private readonly bool m_isPartitionSchema;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// a database role</para>
      /// </summary>
      private readonly bool m_isRole;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isDdlTrigger;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isEventNotification;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// a service contract.</para>
      /// </summary>
      private readonly bool m_isContract;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isService;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is set to instance value from parameter.
      /// A value is a permission class: 1 for table, 3 for schema etc.
      /// </summary>
      private readonly int m_permissionClass = -1;

      /// <summary>
      /// <para>For computing the Object Impact On Objects client.</para>
      /// <para>This variable is <c>True</c> if argument parameter is
      /// an SQL Database Partition Function</para>
      /// </summary>
      private readonly bool m_isPartitionFunction;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// </summary>
      private readonly bool m_isSearchPropertyList;

      /// <summary>
      /// For computing the Object Impact On Objects client.
      /// This variable is <c>True</c> if argument parameter is an SQL Database Security Policy.
      /// </summary>
      private readonly bool m_isSecurityPolicy;

      /// <summary>
      /// Permission class numbers used by the constructor's switch; only OBJECT_PERMISSION is
      /// visible outside this class.
      /// </summary>
      internal const int OBJECT_PERMISSION = 1;
      private const int SCHEMA_PERMISSION = 3;
      private const int PRINCIPALS_PERMISSION = 4;
      private const int ASSEMBLY_PERMISSION = 5;
      private const int TYPE_PERMISSION = 6;
      private const int XML_SCHEMA_COLLECTION_PERMISSION = 10;
      private const int MESSAGE_TYPE_PERMISSION = 15;
      private const int CONTRACT_PERMISSION = 16;
      private const int SERVICE_PERMISSION = 17;
      private const int REMOTE_SERVICE_BINDING_PERMISSION = 18;
      private const int ROUTE_PERMISSION = 19;
      private const int FULLTEXT_CATALOG_PERMISSION = 23;
      private const int SYMMETRIC_KEY_PERMISSION = 24;
      private const int CERTIFICATE_PERMISSION = 25;
      private const int ASYMMETRIC_KEY_PERMISSION = 26;
      private const int FULLTEXT_STOP_LIST_PERMISSION = 29;

      /// <summary>
      /// Gets a value indicating whether the SQL object is an object.
      /// </summary>
      public bool IsObject
      {
         get { return m_isObject; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a trigger.
      /// </summary>
      public bool IsTrigger
      {
         get { return m_isTrigger; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a table.
      /// </summary>
      public bool IsTable
      {
         get { return m_isTable; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a view.
      /// </summary>
      public bool IsView
      {
         get { return m_isView; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is tabled object.
      /// </summary>
      public bool IsTabledObject
      {
         get { return m_isTabledObject; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is index scope.
      /// </summary>
      public bool IsIndexedObject
      {
         get { return m_isIndexedObject; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is secured object.
      /// </summary>
      public bool IsSecuredObject
      {
         get { return m_isSecuredObject; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is CLR.
      /// </summary>
      public bool IsClrObject
      {
         get { return m_isClrObject; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is commented object.
      /// </summary>
      public bool IsCommentedObject
      {
         get { return m_isCommentedObject; }
      }

      public bool IsObjectWithParameter
      {
         get { return m_isObjectWithParameter; }
      }

      public bool IsTableType
      {
         get { return m_isTableType; }
      }

      public bool IsTableTypeObject
      {
         get { return m_isTableTypeObject; }
      }

      public bool IsSequence
      {
         get { return m_isSequence; }
      }

      public bool IsSearchPropertyList
      {
         get { return m_isSearchPropertyList; }
      }

      public bool IsAssembly
      {
         get { return m_isAssembly; }
      }

      public bool IsFullTextStopList
      {
         get { return m_isFullTextStopList; }
      }

      public bool IsPartitionSchema
      {
         get { return m_isPartitionSchema; }
      }

      public bool IsRole
      {
         get { return m_isRole; }
      }

      public bool IsDdlTrigger
      {
         get { return m_isDdlTrigger; }
      }

      /// <summary>
      /// Gets a value regarding the object's permission class.
      /// -1 - means no permission class assigned.
      /// </summary>
      public int PermissionClass
      {
         get { return m_permissionClass; }
      }

      public bool IsEventNotification
      {
         get { return m_isEventNotification; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a service contract.
      /// </summary>
      public bool IsContract
      {
         get { return m_isContract; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a service.
      /// </summary>
      public bool IsService
      {
         get { return m_isService; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a partition fucntion.
      /// </summary>
      public bool IsPartitionFunction
      {
         get { return m_isPartitionFunction; }
      }

      /// <summary>
      /// Gets a value indicating whether the SQL object is a security policy.
      /// </summary>
      public bool IsSecurityPolicy
      {
         get { return m_isSecurityPolicy; }
      }

      /// <summary>
      /// Every flag is fixed here from the object's runtime type or its ObjectClass; sqlObject must
      /// not be null because ObjectClass is read without a check.
      /// </summary>
      internal SqlObjectDescription(ISqlObject sqlObject)
      {

         m_isTrigger = sqlObject is SqlTrigger;
         m_isTable = sqlObject is SqlTable;
         m_isView = sqlObject is SqlView;
         m_isTabledObject = sqlObject is ITabledObject;
         m_isIndexedObject = sqlObject is IIndexedObject;
         m_isSecuredObject = sqlObject is ISecuredObject;
         // Must be set before the next line, which reads it through IsClrObject.
         m_isClrObject = sqlObject is ISql2005AssemblyModule;
         // An object that is both commented and an assembly module counts only as a CLR object,
         // never as a commented one.
         m_isCommentedObject = sqlObject is SqlCommentedObject && !IsClrObject;
         m_isObjectWithParameter = sqlObject.ObjectClass == SqlObjClass.Procedure ||
                                    sqlObject.ObjectClass == SqlObjClass.Function;
         // Only a Sql2008Type can be a table type; any other object leaves the flag false.
         Sql2008Type t = sqlObject as Sql2008Type;
         m_isTableType = t != null && t.IsTableType;
         m_isTableTypeObject = sqlObject is Sql2008TableTypeObject;
         m_isSequence = sqlObject.ObjectClass == SqlObjClass.Sequence;
         m_isAssembly = sqlObject.ObjectClass == SqlObjClass.Assembly;
         m_isFullTextStopList = sqlObject.ObjectClass == SqlObjClass.FulltextStopList;
         m_isPartitionSchema = sqlObject.ObjectClass == SqlObjClass.PartitionScheme;
         m_isRole = sqlObject is SqlRole;
         m_isDdlTrigger = sqlObject.ObjectClass == SqlObjClass.DDLTrigger;
         m_isEventNotification = sqlObject.ObjectClass == SqlObjClass.EventNotification;
         m_isContract = sqlObject.ObjectClass == SqlObjClass.Contract;
         m_isService = sqlObject.ObjectClass == SqlObjClass.Service;
         m_isPartitionFunction = sqlObject.ObjectClass == SqlObjClass.PartitionFunction;
         m_isSearchPropertyList = sqlObject.ObjectClass == SqlObjClass.SearchPropertyList;
         m_isSecurityPolicy = sqlObject.ObjectClass == SqlObjClass.SecurityPolicy;

         // Classes with no case here keep the permission class -1.
         switch (sqlObject.ObjectClass)
         {
             // These classes get the object permission class but, unlike the group at the end, are
             // not flagged as objects.
             case SqlObjClass.Synonym:
             case SqlObjClass.Queue:
             case SqlObjClass.DDLTrigger:
             case SqlObjClass.PartitionFunction:
             case SqlObjClass.PartitionScheme:
                 m_permissionClass = OBJECT_PERMISSION;
                 break;
             case SqlObjClass.Role:
             case SqlObjClass.AppRole:
             case SqlObjClass.User:
                 m_permissionClass = PRINCIPALS_PERMISSION;
                 break;
             case SqlObjClass.Assembly:
                 m_permissionClass = ASSEMBLY_PERMISSION;
                 break;
             case SqlObjClass.Schema:
                 m_permissionClass = SCHEMA_PERMISSION;
                 break;
             case SqlObjClass.DataType:
                 m_permissionClass = TYPE_PERMISSION;
                 break;
             case SqlObjClass.XmlSchemaCollection:
                 m_permissionClass = XML_SCHEMA_COLLECTION_PERMISSION;
                 break;
             case SqlObjClass.FulltextCatalog:
                 m_permissionClass = FULLTEXT_CATALOG_PERMISSION;
                 break;
             case SqlObjClass.Service:
                 m_permissionClass = SERVICE_PERMISSION;
                 break;
             case SqlObjClass.Route:
                 m_permissionClass = ROUTE_PERMISSION;
                 break;
             case SqlObjClass.MessageType:
                 m_permissionClass = MESSAGE_TYPE_PERMISSION;
                 break;
             case SqlObjClass.Contract:
                 m_permissionClass = CONTRACT_PERMISSION;
                 break;
             case SqlObjClass.Certificate:
                 m_permissionClass = CERTIFICATE_PERMISSION;
                 break;
             case SqlObjClass.RemoteServiceBinding:
                 m_permissionClass = REMOTE_SERVICE_BINDING_PERMISSION;
                 break;
             case SqlObjClass.SymmetricKey:
                 m_permissionClass = SYMMETRIC_KEY_PERMISSION;
                 break;
             case SqlObjClass.AsymmetricKey:
                 m_permissionClass = ASYMMETRIC_KEY_PERMISSION;
                 break;
             case SqlObjClass.FulltextStopList:
                 m_permissionClass = FULLTEXT_STOP_LIST_PERMISSION;
                 break;
             // Only this group sets IsObject, so IsObject and the object permission class differ
             // for synonyms, queues, DDL triggers and partition functions and schemes.
             case SqlObjClass.Function:
             case SqlObjClass.Trigger:
             case SqlObjClass.Rule:
             case SqlObjClass.Default:
             case SqlObjClass.View:
             case SqlObjClass.Table:
             case SqlObjClass.Procedure:
             case SqlObjClass.Sequence:
                 m_permissionClass = OBJECT_PERMISSION;
                 m_isObject = true;
                 break;
         }
      }
   }
}
