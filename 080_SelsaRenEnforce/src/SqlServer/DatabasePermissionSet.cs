/*
 * Holds a fixed-size set of database-level permission flags, with one boolean position per
 * DatabasePermissionSetValue member, all kept in the base class's Storage. A set is built through
 * the constructors, Add and Remove, or the + and - operators. Each of these ends in SetBit or
 * ResetBit, which index Storage by the permission's Value cast to int. The named properties read
 * and write the same positions by fixed index, so those indexes and the enum ordinals must agree.
 * ConvertToSmo and CreateFromSmo translate flag by flag to and from the SMO DatabasePermissionSet,
 * and PermissionEnumToString turns a position back into SQL Server permission text.
 */
using System;
using sSmo = Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Enforce.SqlServer
{
    public sealed class DatabasePermissionSet : PermissionSetBase
    {
        /// <summary>
        /// Sizes the storage to the number of DatabasePermissionSetValue members, counted from the
        /// enum on every construction. The highest fixed index used by the properties below is 60,
        /// so the enum needs at least 61 members for every property to land inside the storage
        /// allocated here.
        /// </summary>
        public DatabasePermissionSet() : base(Enum.GetValues(typeof(DatabasePermissionSetValue)).Length) { }
        
        /// <summary>
        /// Starts from the default-sized set, then turns on the one position named by permission.
        /// </summary>
        public DatabasePermissionSet(DatabasePermission permission)
            : this()
        {
            // The position comes from permission.Value through the same SetBit that Add and the +
            // operator use.
            SetBit(permission);
        }
        
        /// <summary>
        /// Hands the source set to the base constructor. The + and - operators use this constructor
        /// to produce their result before changing one position.
        /// </summary>
        public DatabasePermissionSet(DatabasePermissionSet oDatabasePermissionSet) : base(oDatabasePermissionSet) {}
        
        /// <summary>
        /// Chains to the default constructor first, so storage is sized before any bit is written.
        /// </summary>
        public DatabasePermissionSet(params DatabasePermission[] permissions)
            : this()
        {
            // Calling with no arguments gives an empty array and so an empty set. A repeated
            // permission sets the same position again with no further effect. A null array makes
            // the foreach throw.
            foreach (DatabasePermission item in permissions)
            {
                SetBit(item);
            }
        }

        /// <summary>
        /// Position 0. Each property is a direct view of one Storage position, so setting Alter to
        /// true writes the same flag that SetBit writes for a permission whose Value casts to 0.
        /// </summary>
        public bool Alter
        {
            get => Storage[0];
            set => Storage[0] = value;
        }

        public bool AlterAnyApplicationRole
        {
            get => Storage[2];
            set => Storage[2] = value;
        }

        public bool AlterAnyAssembly
        {
            get => Storage[3];
            set => Storage[3] = value;
        }

        /// <summary>
        /// Sits at 1, ahead of AlterAnyApplicationRole at 2 and AlterAnyAssembly at 3. The index
        /// order therefore differs from the order of the properties in this file, and a new
        /// property must take its index from the enum ordinal, not from where it is placed.
        /// </summary>
        public bool AlterAnyAsymmetricKey
        {
            get => Storage[1];
            set => Storage[1] = value;
        }

        public bool AlterAnyCertificate
        {
            get => Storage[4];
            set => Storage[4] = value;
        }

        /// <summary>
        /// Position 12. AlterAnySymmetricKey, AlterAnySchema and AlterAnyService fill 13 to 15, and
        /// AlterAnyDatabaseDdlTrigger sits at 16.
        /// </summary>
        public bool AlterAnyContract
        {
            get => Storage[12];
            set => Storage[12] = value;
        }


        public bool AlterAnyDatabaseDdlTrigger
        {
            get => Storage[16];
            set => Storage[16] = value;
        }

        public bool AlterAnyDatabaseEventNotification
        {
            get => Storage[6];
            set => Storage[6] = value;
        }

        public bool AlterAnyDataspace
        {
            get => Storage[5];
            set => Storage[5] = value;
        }

        public bool AlterAnyFulltextCatalog
        {
            get => Storage[7];
            set => Storage[7] = value;
        }

        public bool AlterAnyMessageType
        {
            get => Storage[8];
            set => Storage[8] = value;
        }

        public bool AlterAnyRemoteServiceBinding
        {
            get => Storage[11];
            set => Storage[11] = value;
        }

        public bool AlterAnyRole
        {
            get => Storage[9];
            set => Storage[9] = value;
        }

        public bool AlterAnyRoute
        {
            get => Storage[10];
            set => Storage[10] = value;
        }

        public bool AlterAnySchema
        {
            get => Storage[14];
            set => Storage[14] = value;
        }


        public bool AlterAnyService
        {
            get => Storage[15];
            set => Storage[15] = value;
        }

        public bool AlterAnySymmetricKey
        {
            get => Storage[13];
            set => Storage[13] = value;
        }

        public bool AlterAnyUser
        {
            get => Storage[17];
            set => Storage[17] = value;
        }

        public bool Authenticate
        {
            get => Storage[18];
            set => Storage[18] = value;
        }

        public bool BackupDatabase
        {
            get => Storage[19];
            set => Storage[19] = value;
        }

        public bool BackupLog
        {
            get => Storage[20];
            set => Storage[20] = value;
        }

        /// <summary>
        /// Checkpoint is 24, after Control at 21 and Connect and ConnectReplication at 22 and 23.
        /// </summary>
        public bool Checkpoint
        {
            get => Storage[24];
            set => Storage[24] = value;
        }

        public bool Connect
        {
            get => Storage[22];
            set => Storage[22] = value;
        }

        public bool ConnectReplication
        {
            get => Storage[23];
            set => Storage[23] = value;
        }

        /// <summary>
        /// Control is 21, ahead of Connect, in the same order that the switch in
        /// PermissionEnumToString lists them.
        /// </summary>
        public bool Control
        {
            get => Storage[21];
            set => Storage[21] = value;
        }

        public bool CreateAggregate
        {
            get => Storage[25];
            set => Storage[25] = value;
        }


        /// <summary>
        /// CreateAssembly is 27 and CreateAsymmetricKey 26, matching the way AlterAnyAsymmetricKey
        /// at 1 precedes AlterAnyAssembly at 3.
        /// </summary>
        public bool CreateAssembly
        {
            get => Storage[27];
            set => Storage[27] = value;
        }

        public bool CreateAsymmetricKey
        {
            get => Storage[26];
            set => Storage[26] = value;
        }

        public bool CreateCertificate
        {
            get => Storage[28];
            set => Storage[28] = value;
        }

        /// <summary>
        /// CreateContract uses 41, between CreateRemoteServiceBinding at 40 and CreateSymmetricKey
        /// at 42.
        /// </summary>
        public bool CreateContract
        {
            get => Storage[41];
            set => Storage[41] = value;
        }


        /// <summary>
        /// CreateDatabase is 29, CreateDefault 30 and CreateDatabaseDdlEventNotification 31.
        /// CreateFunction at 32 then comes before CreateFulltextCatalog at 33.
        /// </summary>
        public bool CreateDatabase
        {
            get => Storage[29];
            set => Storage[29] = value;
        }

        public bool CreateDatabaseDdlEventNotification
        {
            get => Storage[31];
            set => Storage[31] = value;
        }

        public bool CreateDefault
        {
            get => Storage[30];
            set => Storage[30] = value;
        }

        public bool CreateFulltextCatalog
        {
            get => Storage[33];
            set => Storage[33] = value;
        }

        public bool CreateFunction
        {
            get => Storage[32];
            set => Storage[32] = value;
        }

        public bool CreateMessageType
        {
            get => Storage[34];
            set => Storage[34] = value;
        }

        public bool CreateProcedure
        {
            get => Storage[35];
            set => Storage[35] = value;
        }

        public bool CreateQueue
        {
            get => Storage[36];
            set => Storage[36] = value;
        }

        public bool CreateRemoteServiceBinding
        {
            get => Storage[40];
            set => Storage[40] = value;
        }

        public bool CreateRole
        {
            get => Storage[37];
            set => Storage[37] = value;
        }

        public bool CreateRoute
        {
            get => Storage[38];
            set => Storage[38] = value;
        }

        public bool CreateRule
        {
            get => Storage[39];
            set => Storage[39] = value;
        }


        /// <summary>
        /// CreateSchema 43, CreateSynonym 44 and CreateService 45 follow CreateSymmetricKey at 42.
        /// </summary>
        public bool CreateSchema
        {
            get => Storage[43];
            set => Storage[43] = value;
        }


        public bool CreateService
        {
            get => Storage[45];
            set => Storage[45] = value;
        }

        public bool CreateSymmetricKey
        {
            get => Storage[42];
            set => Storage[42] = value;
        }

        public bool CreateSynonym
        {
            get => Storage[44];
            set => Storage[44] = value;
        }

        public bool CreateTable
        {
            get => Storage[46];
            set => Storage[46] = value;
        }

        public bool CreateType
        {
            get => Storage[47];
            set => Storage[47] = value;
        }

        public bool CreateView
        {
            get => Storage[48];
            set => Storage[48] = value;
        }

        public bool CreateXmlSchemaCollection
        {
            get => Storage[49];
            set => Storage[49] = value;
        }

        /// <summary>
        /// From Delete at 50 through Update at 58 the positions run in property order with no gaps.
        /// </summary>
        public bool Delete
        {
            get => Storage[50];
            set => Storage[50] = value;
        }

        public bool Execute
        {
            get => Storage[51];
            set => Storage[51] = value;
        }

        public bool Insert
        {
            get => Storage[52];
            set => Storage[52] = value;
        }

        public bool References
        {
            get => Storage[53];
            set => Storage[53] = value;
        }

        public bool Select
        {
            get => Storage[54];
            set => Storage[54] = value;
        }

        public bool Showplan
        {
            get => Storage[55];
            set => Storage[55] = value;
        }

        public bool SubscribeQueryNotifications
        {
            get => Storage[56];
            set => Storage[56] = value;
        }

        public bool TakeOwnership
        {
            get => Storage[57];
            set => Storage[57] = value;
        }

        public bool Update
        {
            get => Storage[58];
            set => Storage[58] = value;
        }

        /// <summary>
        /// ViewDatabaseState is 60 and ViewDefinition 59, the two highest positions any property
        /// uses.
        /// </summary>
        public bool ViewDatabaseState
        {
            get => Storage[60];
            set => Storage[60] = value;
        }

        public bool ViewDefinition
        {
            get => Storage[59];
            set => Storage[59] = value;
        }

        /// <summary>
        /// Changes this set in place and returns it, so calls chain, as in set.Add(a).Add(b). The +
        /// operator instead works on a new instance.
        /// </summary>
        public DatabasePermissionSet Add(DatabasePermission permission)
        {
            // Same path as the single-permission constructor: the position is permission.Value
            // cast to int.
            SetBit(permission);
            return this;
        }

        /// <summary>
        /// Both equality overrides defer to the base class. They are declared here because the
        /// class defines == and !=, and C# warns when those operators exist without Equals and
        /// GetHashCode overrides.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Builds its result through the copy constructor and sets the bit on that new instance, so
        /// a + b yields an object separate from the left operand, unlike Add, which returns this.
        /// </summary>
        public static DatabasePermissionSet operator +(DatabasePermissionSet permissionSet, DatabasePermission permission)
        {
            // The left operand is only passed to the copy constructor; SetBit is never called on
            // permissionSet itself.
            DatabasePermissionSet permissionSet2 = new DatabasePermissionSet(permissionSet);
            permissionSet2.SetBit(permission);
            return permissionSet2;
        }

        public static bool operator ==(DatabasePermissionSet p1, DatabasePermissionSet p2)
        {
            // The cast to object makes this a reference null test instead of a recursive call into
            // this operator. Two nulls compare equal, and a null left side never equals a non-null
            // right side.
            if ((object)p1 == null)
            {
                return (object)p2 == null;
            }
            // A non-null left side passes the comparison, including a null right side, to the
            // Equals override and so to the base class.
            return p1.Equals(p2);
        }

        public static bool operator !=(DatabasePermissionSet p1, DatabasePermissionSet p2)
        {
            // Defined through ==, so both operators share the same null handling.
            return !(p1 == p2);
        }

        /// <summary>
        /// Mirror of the + operator: a new instance from the copy constructor with one position
        /// cleared. Clearing a position that is already off leaves it off.
        /// </summary>
        public static DatabasePermissionSet operator -(DatabasePermissionSet permissionSet, DatabasePermission permission)
        {
            // As in +, the left operand only feeds the copy constructor; ResetBit runs on the new
            // instance.
            DatabasePermissionSet permissionSet2 = new DatabasePermissionSet(permissionSet);
            permissionSet2.ResetBit(permission);
            return permissionSet2;
        }

        /// <summary>
        /// In-place counterpart of the - operator, returning this for chaining.
        /// </summary>
        public DatabasePermissionSet Remove(DatabasePermission permission)
        {
            ResetBit(permission);
            return this;
        }

        /// <summary>
        /// Builds an SMO DatabasePermissionSet from the flags in this set, for code in this
        /// assembly that hands permissions to SMO.
        /// </summary>
        internal sSmo.DatabasePermissionSet ConvertToSmo()
        {
            // A new SMO object is created on each call, and later changes to this set are not
            // written into an SMO set already returned.
            sSmo.DatabasePermissionSet smoSet = new sSmo.DatabasePermissionSet();
            // The first nine flags are assigned directly, so a false value here is written to the
            // SMO set as false.
            smoSet.Alter = Alter;
            smoSet.AlterAnyApplicationRole = AlterAnyApplicationRole;
            smoSet.AlterAnyAssembly = AlterAnyAssembly;
            smoSet.AlterAnyAsymmetricKey = AlterAnyAsymmetricKey;
            smoSet.AlterAnyCertificate = AlterAnyCertificate;
            smoSet.AlterAnyContract = AlterAnyContract;
            smoSet.AlterAnyDatabaseDdlTrigger = AlterAnyDatabaseDdlTrigger;
            smoSet.AlterAnyDatabaseEventNotification = AlterAnyDatabaseEventNotification;
            smoSet.AlterAnyDataspace = AlterAnyDataspace;
            // From here through TakeOwnership, a flag is copied only when it is true. A false flag
            // leaves the SMO property as the new SMO set created it.
            if (AlterAnyFulltextCatalog)
            {
                // Inside the branch the flag is known to be true, so this writes true, just like
                // the branches that follow.
                smoSet.AlterAnyFulltextCatalog = AlterAnyFulltextCatalog;
            }

            if (AlterAnyMessageType)
            {
                smoSet.AlterAnyMessageType = true;
            }

            if (AlterAnyRemoteServiceBinding)
            {
                smoSet.AlterAnyRemoteServiceBinding = true;
            }

            if (AlterAnyRole)
            {
                smoSet.AlterAnyRole = true;
            }

            if (AlterAnyRoute)
            {
                smoSet.AlterAnyRoute = true;
            }

            if (AlterAnySchema)
            {
                smoSet.AlterAnySchema = true;
            }

            if (AlterAnyService)
            {
                smoSet.AlterAnyService = true;
            }

            if (AlterAnySymmetricKey)
            {
                smoSet.AlterAnySymmetricKey = true;
            }

            if (AlterAnyUser)
            {
                smoSet.AlterAnyUser = true;
            }

            if (Authenticate)
            {
                smoSet.Authenticate = true;
            }

            if (BackupDatabase)
            {
                smoSet.BackupDatabase = true;
            }

            if (BackupLog)
            {
                smoSet.BackupLog = true;
            }

            if (Checkpoint)
            {
                smoSet.Checkpoint = true;
            }

            if (Connect)
            {
                smoSet.Connect = true;
            }

            if (ConnectReplication)
            {
                smoSet.ConnectReplication = true;
            }

            if (Control)
            {
                smoSet.Control = true;
            }

            if (CreateAggregate)
            {
                smoSet.CreateAggregate = true;
            }

            if (CreateAssembly)
            {
                smoSet.CreateAssembly = true;
            }

            if (CreateAsymmetricKey)
            {
                smoSet.CreateAsymmetricKey = true;
            }

            if (CreateCertificate)
            {
                smoSet.CreateCertificate = true;
            }

            if (CreateContract)
            {
                smoSet.CreateContract = true;
            }

            if (CreateDatabase)
            {
                smoSet.CreateDatabase = true;
            }

            if (CreateDatabaseDdlEventNotification)
            {
                smoSet.CreateDatabaseDdlEventNotification = true;
            }

            if (CreateDefault)
            {
                smoSet.CreateDefault = true;
            }

            if (CreateFulltextCatalog)
            {
                smoSet.CreateFulltextCatalog = true;
            }

            if (CreateFunction)
            {
                smoSet.CreateFunction = true;
            }

            if (CreateMessageType)
            {
                smoSet.CreateMessageType = true;
            }

            if (CreateProcedure)
            {
                smoSet.CreateProcedure = true;
            }

            if (CreateQueue)
            {
                smoSet.CreateQueue = true;
            }

            if (CreateRemoteServiceBinding)
            {
                smoSet.CreateRemoteServiceBinding = true;
            }

            if (CreateRole)
            {
                smoSet.CreateRole = true;
            }

            if (CreateRoute)
            {
                smoSet.CreateRoute = true;
            }

            if (CreateRule)
            {
                smoSet.CreateRule = true;
            }

            if (CreateSchema)
            {
                smoSet.CreateSchema = true;
            }

            if (CreateService)
            {
                smoSet.CreateService = true;
            }

            if (CreateSymmetricKey)
            {
                smoSet.CreateSymmetricKey = true;
            }

            if (CreateSynonym)
            {
                smoSet.CreateSynonym = true;
            }

            if (CreateTable)
            {
                smoSet.CreateTable = true;
            }

            if (CreateType)
            {
                smoSet.CreateType = true;
            }

            if (CreateView)
            {
                smoSet.CreateView = true;
            }

            if (CreateXmlSchemaCollection)
            {
                smoSet.CreateXmlSchemaCollection = true;
            }

            if (Delete)
            {
                smoSet.Delete = true;
            }

            if (Execute)
            {
                smoSet.Execute = true;
            }

            if (Insert)
            {
                smoSet.Insert = true;
            }

            if (References)
            {
                smoSet.References = true;
            }

            if (Select)
            {
                smoSet.Select = true;
            }

            if (Showplan)
            {
                smoSet.Showplan = true;
            }

            if (SubscribeQueryNotifications)
            {
                smoSet.SubscribeQueryNotifications = true;
            }

            if (TakeOwnership)
            {
                smoSet.TakeOwnership = true;
            }

            // The last three flags are again assigned directly, like the first nine.
            smoSet.Update = Update;
            smoSet.ViewDatabaseState = ViewDatabaseState;
            smoSet.ViewDefinition = ViewDefinition;
            return smoSet;
        }

        /// <summary>
        /// Reverse of ConvertToSmo: reads each SMO property once and turns on the matching position
        /// in a default-constructed set, so every SMO flag that is true shows up as a true property
        /// here.
        /// </summary>
        internal static DatabasePermissionSet CreateFromSmo(sSmo.DatabasePermissionSet smoSet)
        {
            // The default constructor sizes storage to the enum before any property writes into
            // it.
            DatabasePermissionSet dps = new DatabasePermissionSet();
            if (smoSet.Alter)
            {
                dps.Alter = true;
            }

            if (smoSet.AlterAnyApplicationRole)
            {
                dps.AlterAnyApplicationRole = true;
            }

            if (smoSet.AlterAnyAssembly)
            {
                dps.AlterAnyAssembly = true;
            }

            if (smoSet.AlterAnyAsymmetricKey)
            {
                dps.AlterAnyAsymmetricKey = true;
            }

            if (smoSet.AlterAnyCertificate)
            {
                dps.AlterAnyCertificate = true;
            }

            if (smoSet.AlterAnyContract)
            {
                dps.AlterAnyContract = true;
            }

            if (smoSet.AlterAnyDatabaseDdlTrigger)
            {
                dps.AlterAnyDatabaseDdlTrigger = true;
            }

            if (smoSet.AlterAnyDatabaseEventNotification)
            {
                dps.AlterAnyDatabaseEventNotification = true;
            }

            if (smoSet.AlterAnyDataspace)
            {
                dps.AlterAnyDataspace = true;
            }

            if (smoSet.AlterAnyFulltextCatalog)
            {
                dps.AlterAnyFulltextCatalog = true;
            }

            if (smoSet.AlterAnyMessageType)
            {
                dps.AlterAnyMessageType = true;
            }

            if (smoSet.AlterAnyRemoteServiceBinding)
            {
                dps.AlterAnyRemoteServiceBinding = true;
            }

            if (smoSet.AlterAnyRole)
            {
                dps.AlterAnyRole = true;
            }

            if (smoSet.AlterAnyRoute)
            {
                dps.AlterAnyRoute = true;
            }

            if (smoSet.AlterAnySchema)
            {
                dps.AlterAnySchema = true;
            }

            if (smoSet.AlterAnyService)
            {
                dps.AlterAnyService = true;
            }

            if (smoSet.AlterAnySymmetricKey)
            {
                dps.AlterAnySymmetricKey = true;
            }

            if (smoSet.AlterAnyUser)
            {
                dps.AlterAnyUser = true;
            }

            if (smoSet.Authenticate)
            {
                dps.Authenticate = true;
            }

            if (smoSet.BackupDatabase)
            {
                dps.BackupDatabase = true;
            }

            if (smoSet.BackupLog)
            {
                dps.BackupLog = true;
            }

            if (smoSet.Checkpoint)
            {
                dps.Checkpoint = true;
            }

            if (smoSet.Connect)
            {
                dps.Connect = true;
            }

            if (smoSet.ConnectReplication)
            {
                dps.ConnectReplication = true;
            }

            if (smoSet.Control)
            {
                dps.Control = true;
            }

            if (smoSet.CreateAggregate)
            {
                dps.CreateAggregate = true;
            }

            if (smoSet.CreateAssembly)
            {
                dps.CreateAssembly = true;
            }

            if (smoSet.CreateAsymmetricKey)
            {
                dps.CreateAsymmetricKey = true;
            }

            if (smoSet.CreateCertificate)
            {
                dps.CreateCertificate = true;
            }

            if (smoSet.CreateContract)
            {
                dps.CreateContract = true;
            }

            if (smoSet.CreateDatabase)
            {
                dps.CreateDatabase = true;
            }

            if (smoSet.CreateDatabaseDdlEventNotification)
            {
                dps.CreateDatabaseDdlEventNotification = true;
            }

            if (smoSet.CreateDefault)
            {
                dps.CreateDefault = true;
            }

            if (smoSet.CreateFulltextCatalog)
            {
                dps.CreateFulltextCatalog = true;
            }

            if (smoSet.CreateFunction)
            {
                dps.CreateFunction = true;
            }

            if (smoSet.CreateMessageType)
            {
                dps.CreateMessageType = true;
            }

            if (smoSet.CreateProcedure)
            {
                dps.CreateProcedure = true;
            }

            if (smoSet.CreateQueue)
            {
                dps.CreateQueue = true;
            }

            if (smoSet.CreateRemoteServiceBinding)
            {
                dps.CreateRemoteServiceBinding = true;
            }

            if (smoSet.CreateRole)
            {
                dps.CreateRole = true;
            }

            if (smoSet.CreateRoute)
            {
                dps.CreateRoute = true;
            }

            if (smoSet.CreateRule)
            {
                dps.CreateRule = true;
            }

            if (smoSet.CreateSchema)
            {
                dps.CreateSchema = true;
            }

            if (smoSet.CreateService)
            {
                dps.CreateService = true;
            }

            if (smoSet.CreateSymmetricKey)
            {
                dps.CreateSymmetricKey = true;
            }

            if (smoSet.CreateSynonym)
            {
                dps.CreateSynonym = true;
            }

            if (smoSet.CreateTable)
            {
                dps.CreateTable = true;
            }

            if (smoSet.CreateType)
            {
                dps.CreateType = true;
            }

            if (smoSet.CreateView)
            {
                dps.CreateView = true;
            }

            if (smoSet.CreateXmlSchemaCollection)
            {
                dps.CreateXmlSchemaCollection = true;
            }

            if (smoSet.Delete)
            {
                dps.Delete = true;
            }

            if (smoSet.Execute)
            {
                dps.Execute = true;
            }

            if (smoSet.Insert)
            {
                dps.Insert = true;
            }

            if (smoSet.References)
            {
                dps.References = true;
            }

            if (smoSet.Select)
            {
                dps.Select = true;
            }

            if (smoSet.Showplan)
            {
                dps.Showplan = true;
            }

            if (smoSet.SubscribeQueryNotifications)
            {
                dps.SubscribeQueryNotifications = true;
            }

            if (smoSet.TakeOwnership)
            {
                dps.TakeOwnership = true;
            }

            // Update, ViewDatabaseState and ViewDefinition follow the same only-when-true pattern
            // here, whereas ConvertToSmo assigns them directly.
            if (smoSet.Update)
            {
                dps.Update = true;
            }

            if (smoSet.ViewDatabaseState)
            {
                dps.ViewDatabaseState = true;
            }

            if (smoSet.ViewDefinition)
            {
                dps.ViewDefinition = true;
            }

            // Positions not reached by any SMO property stay as the default constructor left them.
            return dps;
        }

        /// <summary>
        /// Turns a storage position back into permission text by casting the integer to
        /// DatabasePermissionSetValue. permCode must therefore be the enum value, the same number
        /// SetBit uses as an index; for example, the Checkpoint member yields "CHECKPOINT".
        /// </summary>
        internal override string PermissionEnumToString(int permCode)
        {
            // The cases are listed in the same order as the fixed Storage indexes of the
            // properties (Alter, AlterAnyAsymmetricKey, AlterAnyApplicationRole and so on), so the
            // two can be checked against each other line by line.
            switch ((DatabasePermissionSetValue)permCode)
            {
                case DatabasePermissionSetValue.Alter:
                    return "ALTER";
                case DatabasePermissionSetValue.AlterAnyAsymmetricKey:
                    return "ALTER ANY ASYMMETRIC KEY";
                case DatabasePermissionSetValue.AlterAnyApplicationRole:
                    return "ALTER ANY APPLICATION ROLE";
                case DatabasePermissionSetValue.AlterAnyAssembly:
                    return "ALTER ANY ASSEMBLY";
                case DatabasePermissionSetValue.AlterAnyCertificate:
                    return "ALTER ANY CERTIFICATE";
                case DatabasePermissionSetValue.AlterAnyDataspace:
                    return "ALTER ANY DATASPACE";
                case DatabasePermissionSetValue.AlterAnyDatabaseEventNotification:
                    return "ALTER ANY DATABASE EVENT NOTIFICATION";
                case DatabasePermissionSetValue.AlterAnyFulltextCatalog:
                    return "ALTER ANY FULLTEXT CATALOG";
                case DatabasePermissionSetValue.AlterAnyMessageType:
                    return "ALTER ANY MESSAGE TYPE";
                case DatabasePermissionSetValue.AlterAnyRole:
                    return "ALTER ANY ROLE";
                case DatabasePermissionSetValue.AlterAnyRoute:
                    return "ALTER ANY ROUTE";
                case DatabasePermissionSetValue.AlterAnyRemoteServiceBinding:
                    return "ALTER ANY REMOTE SERVICE BINDING";
                case DatabasePermissionSetValue.AlterAnyContract:
                    return "ALTER ANY CONTRACT";
                case DatabasePermissionSetValue.AlterAnySymmetricKey:
                    return "ALTER ANY SYMMETRIC KEY";
                case DatabasePermissionSetValue.AlterAnySchema:
                    return "ALTER ANY SCHEMA";
                case DatabasePermissionSetValue.AlterAnyService:
                    return "ALTER ANY SERVICE";
                case DatabasePermissionSetValue.AlterAnyDatabaseDdlTrigger:
                    return "ALTER ANY DATABASE DDL TRIGGER";
                case DatabasePermissionSetValue.AlterAnyUser:
                    return "ALTER ANY USER";
                case DatabasePermissionSetValue.Authenticate:
                    return "AUTHENTICATE";
                case DatabasePermissionSetValue.BackupDatabase:
                    return "BACKUP DATABASE";
                case DatabasePermissionSetValue.BackupLog:
                    return "BACKUP LOG";
                case DatabasePermissionSetValue.Control:
                    return "CONTROL";
                case DatabasePermissionSetValue.Connect:
                    return "CONNECT";
                case DatabasePermissionSetValue.ConnectReplication:
                    return "CONNECT REPLICATION";
                case DatabasePermissionSetValue.Checkpoint:
                    return "CHECKPOINT";
                case DatabasePermissionSetValue.CreateAggregate:
                    return "CREATE AGGREGATE";
                case DatabasePermissionSetValue.CreateAsymmetricKey:
                    return "CREATE ASYMMETRIC KEY";
                case DatabasePermissionSetValue.CreateAssembly:
                    return "CREATE ASSEMBLY";
                case DatabasePermissionSetValue.CreateCertificate:
                    return "CREATE CERTIFICATE";
                case DatabasePermissionSetValue.CreateDatabase:
                    return "CREATE DATABASE";
                case DatabasePermissionSetValue.CreateDefault:
                    return "CREATE DEFAULT";
                case DatabasePermissionSetValue.CreateDatabaseDdlEventNotification:
                    return "CREATE DATABASE DDL EVENT NOTIFICATION";
                case DatabasePermissionSetValue.CreateFunction:
                    return "CREATE FUNCTION";
                case DatabasePermissionSetValue.CreateFulltextCatalog:
                    return "CREATE FULLTEXT CATALOG";
                case DatabasePermissionSetValue.CreateMessageType:
                    return "CREATE MESSAGE TYPE";
                case DatabasePermissionSetValue.CreateProcedure:
                    return "CREATE PROCEDURE";
                case DatabasePermissionSetValue.CreateQueue:
                    return "CREATE QUEUE";
                case DatabasePermissionSetValue.CreateRole:
                    return "CREATE ROLE";
                case DatabasePermissionSetValue.CreateRoute:
                    return "CREATE ROUTE";
                case DatabasePermissionSetValue.CreateRule:
                    return "CREATE RULE";
                case DatabasePermissionSetValue.CreateRemoteServiceBinding:
                    return "CREATE REMOTE SERVICE BINDING";
                case DatabasePermissionSetValue.CreateContract:
                    return "CREATE CONTRACT";
                case DatabasePermissionSetValue.CreateSymmetricKey:
                    return "CREATE SYMMETRIC KEY";
                case DatabasePermissionSetValue.CreateSchema:
                    return "CREATE SCHEMA";
                case DatabasePermissionSetValue.CreateSynonym:
                    return "CREATE SYNONYM";
                case DatabasePermissionSetValue.CreateService:
                    return "CREATE SERVICE";
                case DatabasePermissionSetValue.CreateTable:
                    return "CREATE TABLE";
                case DatabasePermissionSetValue.CreateType:
                    return "CREATE TYPE";
                case DatabasePermissionSetValue.CreateView:
                    return "CREATE VIEW";
                case DatabasePermissionSetValue.CreateXmlSchemaCollection:
                    return "CREATE XML SCHEMA COLLECTION";
                case DatabasePermissionSetValue.Delete:
                    return "DELETE";
                case DatabasePermissionSetValue.Execute:
                    return "EXECUTE";
                case DatabasePermissionSetValue.Insert:
                    return "INSERT";
                case DatabasePermissionSetValue.References:
                    return "REFERENCES";
                case DatabasePermissionSetValue.Select:
                    return "SELECT";
                case DatabasePermissionSetValue.Showplan:
                    return "SHOWPLAN";
                case DatabasePermissionSetValue.SubscribeQueryNotifications:
                    return "SUBSCRIBE QUERY NOTIFICATIONS";
                case DatabasePermissionSetValue.TakeOwnership:
                    return "TAKE OWNERSHIP";
                case DatabasePermissionSetValue.Update:
                    return "UPDATE";
                case DatabasePermissionSetValue.ViewDefinition:
                    return "VIEW DEFINITION";
                case DatabasePermissionSetValue.ViewDatabaseState:
                    return "VIEW DATABASE STATE";
                // Any code without a case here, whether outside the enum or a member not listed,
                // yields an empty string rather than an exception.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Clears the position at the permission's Value cast to int. It is internal, so only code
        /// in this assembly, including the - operator and Remove, changes a flag by permission
        /// rather than by property.
        /// </summary>
        internal void ResetBit(DatabasePermission permission)
        {
            Storage[(int)permission.Value] = false;
        }

        /// <summary>
        /// Sets that position to true. Setting a position that is already on has no further effect,
        /// so Add, + and the params constructor can be repeated with the same permission without
        /// changing the result.
        /// </summary>
        internal void SetBit(DatabasePermission permission)
        {
            Storage[(int)permission.Value] = true;
        }
    }
}
