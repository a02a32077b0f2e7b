/*
 * Declares the terms used for warnings and change summaries: a WarningType for each known problem,
 * numeric priorities, create, drop and alter kinds, and interfaces for commentable objects and
 * warning collections. ICommentableObject exposes text for each ScriptActionType, and
 * ICommentableSubObject adds a parent name. IWarningCollection accepts a warning as free text or
 * as a WarningType with up to three string parameters, and either form can be tied to a SqlObject.
 */
using System.Collections;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Comments {
	/// <summary>
	/// The values are implicit, counting up from Unknown = 0 in declaration order. Inserting a
	/// member shifts the number of every later one, so any stored integer would then name a
	/// different warning. Appending a member keeps the existing numbers.
	/// </summary>
	public enum WarningType {
        /// <summary>
        /// Unknown is 0, which is also the default value of an uninitialized WarningType field.
        /// </summary>
        Unknown,
        IncorrectCreateStatement,
		TableDataLoss,
		ColumnDataLoss,
	    AlteringIdentity,
        AlteringFilegroup,
        ColumnOrderChanged,
        ColumnTruncating,
        NotNullableWhithoutDefault,
        AlteringComputed,
        ChangingToNotNull,
        ChangingPrecision,
        AlteringBuiltInTypeToUser,
        AlteringUserTypeToBuiltIn,
        AppRoleWithDefaultPassword,
        UserWithDefaultPassword,
        CannotSyncClrTo2000,
        CannotAlterColumnWithXmlSchema,
        ChangingXmlCanCauseTableDataLoss,
        CreatingDuplicateClrType,
        DroppingSchema,
        CannotSyncEncrypted2005,
        CannotInvestigateDepsForEncrypted2005,
        FulltextIndexAdded,
        CreateUserWarning,
        TableHaveNoMatchedColumns,
        CannotScriptFunctionsOn70,
        ExcludeOwnersMayFail,
        NotAllObjectTypesLoaded,
        DataCopyWhilePreservingMayFail,
        CannotSyncTableTypeTo2005,
        SparsePropertyIsNotSupportedIn2005,
        ColumnSetPropertyIsNotSupportedIn2005,
        FileStreamPropertyIsNotSupportedIn2005,
        SpatialIndexIsNotSupportedIn2005,
        GeographyGeometryHierarchyIdTypesAreNotSupportedIn2005,
        MicrosoftSqlServerTypesAssemblyCouldNotBeScripted,
        DateTime2TypeIsNotSupportedIn2005,
        DateTimeOffsetTypeIsNotSupportedIn2005,
        AlteringColumnMayFail,
        DateTypeIsNotSupportedIn2005,
        TimeTypeIsNotSupportedIn2005,
        CredentialProviderNameIsNotSupportedIn2005,
        XmlTypeIsNotSupportedIn2000,
        DataTypeWithMaxLengthIsNotSupportedIn2000,
        DataCompressionIsNotSupportedIn2005,
        ChangeTrackingIsNotSupportedIn2005,
        ExtendedPropertiesForStatisticsAreNotSupportedInNot2000,
        AddNotNullColumnWithoutDefault,
        ChangingReferencingColumnTypeWillLeadToReferenceKeyDrop,
        ChangeTrackingIsNotEnabled,
        FulltextStoplistIsNotSupported,
        SearchPropertyListIsNotSupported,
        FileTableIsNotSupportedIn2008,
        NotFileTableCannotBeConvertedToFileTable,
        CannotSyncClrToAzure,
        CannotSyncFulltextIndexToAzure,
        CannotSyncObjectToAzure,
        CannotSyncOptionToAzure,
        EncryptedObjectIsNotSupportedInAzure,
        UserWithCertificateIsNotSupportedInAzure,
        CannotSyncFileGroupsToAzure,
        CannotSyncExtPropertiesToAzure,
        FileStreamPropertyIsNotSupportedInAzure,
        DataCompressionIsNotSupportedInAzure,
        ChangeTrackingIsNotSupportedInAzure,
        FileTableIsNotSupportedInAzure,
        ColumnstoreIndexIsNotSupportedInAzure,
        FillFactorForIndexIsNotSupportedInAzure,
        PadIndexForIndexIsNotSupportedInAzure,
        RowGuidColumnIsNotSupportedInAzure,
        WithEncryptionProcIsNotSupportedInAzure,
        FourPartNameForSynonymIsNotSupportedInAzure,
        NotForReplicationTriggerIsNotSupportedInAzure,
        RuleCannotBeBoundIsNotSupportedInAzure,
        DefaultCannotBeBoundIsNotSupportedInAzure,
        XmlSchemaCollectionIsNotSupportedInAzure,
        LoginForUserCanBeCreatedOnlyInMasterOnlyInAzure,
        NativelyCompiledProcedureIsNotSupported,
        NativelyCompiledProcedureCannotBeSynchronized,
        MemoryOptimizedTableIsNotSupported,
        MemoryOptimizedTableIsTransaction,
        MemoryOptimizedSyncWarning
    }

	/// <summary>
	/// The explicit values make comparisons order Low &lt; Medium &lt; High. Casting an unnamed
	/// value such as 75 is legal, and it falls between Medium and High.
	/// </summary>
	public enum WarningPriority {
		Low = 0,
		Medium = 50,
		High = 100
	}

	/// <summary>
	/// Create, Drop and Alter are 0, 1 and 2 both here and in SummarySubActionType. The two are
	/// separate types, so converting between them needs a cast that relies on the matching order.
	/// </summary>
	public enum SummaryActionType {
		Create,
		Drop,
		Alter
	}
	public enum SummarySubActionType {
		Create,
		Drop,
		Alter
	}

    public interface ICommentableObject {
        string CommentableObjectClassName { get; }
        string CommentableName { get; }
        /// <summary>
        /// Summary, Print and Comment each take a ScriptActionType, so the text they return can
        /// vary with the action being scripted.
        /// </summary>
        string Summary(ScriptActionType action);
        string Print(ScriptActionType action);
        string Comment(ScriptActionType action);
    }
    public interface ICommentableSubObject : ICommentableObject {
        string CommentableParentName { get; }
    }

    public interface IWarningCollection {
        int Count { get; }
        void Add(string warningText);
        void Add(WarningType warningType);
        void Add(WarningType warningType, string param0);
        void Add(WarningType warningType, string param0, string param1);
        void Add(WarningType warningType, string param0, string param1, string param2);
        void Add(string warningText, SqlObject obj);
        void Add(WarningType warningType, SqlObject obj);
        void Add(WarningType warningType, string param0, SqlObject obj);
        void Add(WarningType warningType, string param0, string param1, SqlObject obj);
        void Add(WarningType warningType, string param0, string param1, string param2, SqlObject obj);
        void Clear();
        /// <summary>
        /// The enumerator is non-generic, so items come back as object and need a cast.
        /// </summary>
        IEnumerator GetEnumerator();
        /// <summary>
        /// GetWarnings returns one string and GetWarningsList returns an array. The interface does
        /// not fix how either one is formatted.
        /// </summary>
        string GetWarnings();
        string[] GetWarningsList();
    }
}
