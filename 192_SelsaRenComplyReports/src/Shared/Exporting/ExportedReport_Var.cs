/*
 * Maps the ExportedReport_Var entity of an Entity Framework model: one row keyed by SurrogateId
 * that holds a user name, requested and exported dates, a status number, a custom flag, a file
 * format, a report type and name, a document file name, optional document bytes, and row time,
 * hash and version values. Each row links through a single reference to an ExportedReport_Const,
 * whose collection is the other end of the same association. Every setter notifies the object
 * context in a fixed order around a validated write, and the factory builds a new row by passing
 * its arguments through those setters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;
using System.ComponentModel;

namespace SelsaRen.Comply.Reports.Shared.Exporting
{
    #region Contexts

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SelsaRenCrdModel", Name="ExportedReport_Var")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ExportedReport_Var : EntityObject
    {
        /// <summary>
        /// Create a new ExportedReport_Var object.
        /// </summary>
        /// <param name="surrogateId">Initial value of the SurrogateId property.</param>
        /// <param name="userName">Initial value of the UserName property.</param>
        /// <param name="requestedDate">Initial value of the RequestedDate property.</param>
        /// <param name="exportingStatusId">Initial value of the ExportingStatusId property.</param>
        /// <param name="isCustom">Initial value of the IsCustom property.</param>
        /// <param name="fileFormat">Initial value of the FileFormat property.</param>
        /// <param name="reportType">Initial value of the ReportType property.</param>
        /// <param name="reportName">Initial value of the ReportName property.</param>
        /// <param name="documentFilename">Initial value of the DocumentFilename property.</param>
        /// <param name="rowTime">Initial value of the RowTime property.</param>
        /// <param name="rowHash">Initial value of the RowHash property.</param>
        /// <param name="rowVersion">Initial value of the RowVersion property.</param>
        public static ExportedReport_Var CreateExportedReport_Var(global::System.Guid surrogateId, global::System.String userName, global::System.DateTime requestedDate, global::System.Int32 exportingStatusId, global::System.Boolean isCustom, global::System.String fileFormat, global::System.Int32 reportType, global::System.String reportName, global::System.String documentFilename, global::System.DateTimeOffset rowTime, global::System.Byte[] rowHash, global::System.Byte[] rowVersion)
        {
            // The twelve parameters are exactly the members marked IsNullable=false; ExportedDate
            // and DocumentData are left null until set separately. The assignments run in the
            // order shown, so for example a null userName throws in the UserName setter before
            // FileFormat or any later property is written, and the new object is returned without
            // being added to any context.
            ExportedReport_Var exportedReport_Var = new ExportedReport_Var();
            exportedReport_Var.SurrogateId = surrogateId;
            exportedReport_Var.UserName = userName;
            exportedReport_Var.RequestedDate = requestedDate;
            exportedReport_Var.ExportingStatusId = exportingStatusId;
            exportedReport_Var.IsCustom = isCustom;
            exportedReport_Var.FileFormat = fileFormat;
            exportedReport_Var.ReportType = reportType;
            exportedReport_Var.ReportName = reportName;
            exportedReport_Var.DocumentFilename = documentFilename;
            exportedReport_Var.RowTime = rowTime;
            exportedReport_Var.RowHash = rowHash;
            exportedReport_Var.RowVersion = rowVersion;
            return exportedReport_Var;
        }
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid SurrogateId
        {
            get
            {
                return _SurrogateId;
            }
            set
            {
                // Assigning the key the row already holds skips the hooks and notifications
                // entirely; any other Guid goes through the full chain so the change tracker sees
                // the key change.
                if (_SurrogateId != value)
                {
                    OnSurrogateIdChanging(value);
                    // ReportPropertyChanging must run before the field write and
                    // ReportPropertyChanged after it, so the context can capture the old value;
                    // every setter in this class keeps that order.
                    ReportPropertyChanging("SurrogateId");
                    // For a Guid, SetValidValue returns the value unchanged.
                    _SurrogateId = StructuralObject.SetValidValue(value, "SurrogateId");
                    ReportPropertyChanged("SurrogateId");
                    OnSurrogateIdChanged();
                }
            }
        }
        private global::System.Guid _SurrogateId;
        /// <summary>
        /// Partial hooks: if no other part of this partial class implements them, calls to them do
        /// nothing.
        /// </summary>
        partial void OnSurrogateIdChanging(global::System.Guid value);
        partial void OnSurrogateIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                OnUserNameChanging(value);
                ReportPropertyChanging("UserName");
                // Passing false makes SetValidValue reject null, so a null user name throws here;
                // an empty string is still stored, since only null is checked.
                _UserName = StructuralObject.SetValidValue(value, false, "UserName");
                ReportPropertyChanged("UserName");
                OnUserNameChanged();
            }
        }
        private global::System.String _UserName;
        partial void OnUserNameChanging(global::System.String value);
        partial void OnUserNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime RequestedDate
        {
            get
            {
                return _RequestedDate;
            }
            set
            {
                // No equality check here: reassigning the same date still fires both hooks and
                // both notifications, as in every setter of this class except SurrogateId.
                OnRequestedDateChanging(value);
                ReportPropertyChanging("RequestedDate");
                _RequestedDate = StructuralObject.SetValidValue(value, "RequestedDate");
                ReportPropertyChanged("RequestedDate");
                OnRequestedDateChanged();
            }
        }
        private global::System.DateTime _RequestedDate;
        partial void OnRequestedDateChanging(global::System.DateTime value);
        partial void OnRequestedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ExportingStatusId
        {
            get
            {
                return _ExportingStatusId;
            }
            set
            {
                OnExportingStatusIdChanging(value);
                ReportPropertyChanging("ExportingStatusId");
                // The int is stored exactly as given, with no range check, so any status number,
                // including zero or a negative one, is accepted by this setter.
                _ExportingStatusId = StructuralObject.SetValidValue(value, "ExportingStatusId");
                ReportPropertyChanged("ExportingStatusId");
                OnExportingStatusIdChanged();
            }
        }
        private global::System.Int32 _ExportingStatusId;
        partial void OnExportingStatusIdChanging(global::System.Int32 value);
        partial void OnExportingStatusIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ExportedDate
        {
            get
            {
                return _ExportedDate;
            }
            set
            {
                OnExportedDateChanging(value);
                ReportPropertyChanging("ExportedDate");
                // The only nullable DateTime member: it starts as null when a row comes from the
                // factory and can be set back to null later.
                _ExportedDate = StructuralObject.SetValidValue(value, "ExportedDate");
                ReportPropertyChanged("ExportedDate");
                OnExportedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ExportedDate;
        partial void OnExportedDateChanging(Nullable<global::System.DateTime> value);
        partial void OnExportedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsCustom
        {
            get
            {
                return _IsCustom;
            }
            set
            {
                OnIsCustomChanging(value);
                ReportPropertyChanging("IsCustom");
                // Like every value-type setter here, SetValidValue returns the bool as given.
                _IsCustom = StructuralObject.SetValidValue(value, "IsCustom");
                ReportPropertyChanged("IsCustom");
                OnIsCustomChanged();
            }
        }
        private global::System.Boolean _IsCustom;
        partial void OnIsCustomChanging(global::System.Boolean value);
        partial void OnIsCustomChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String FileFormat
        {
            get
            {
                return _FileFormat;
            }
            set
            {
                OnFileFormatChanging(value);
                ReportPropertyChanging("FileFormat");
                // Only null is rejected here; the text is not compared against any list of
                // formats, so any non-null string is stored.
                _FileFormat = StructuralObject.SetValidValue(value, false, "FileFormat");
                ReportPropertyChanged("FileFormat");
                OnFileFormatChanged();
            }
        }
        private global::System.String _FileFormat;
        partial void OnFileFormatChanging(global::System.String value);
        partial void OnFileFormatChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ReportType
        {
            get
            {
                return _ReportType;
            }
            set
            {
                OnReportTypeChanging(value);
                ReportPropertyChanging("ReportType");
                // Stored as a plain int with no mapping or range check in this class.
                _ReportType = StructuralObject.SetValidValue(value, "ReportType");
                ReportPropertyChanged("ReportType");
                OnReportTypeChanged();
            }
        }
        private global::System.Int32 _ReportType;
        partial void OnReportTypeChanging(global::System.Int32 value);
        partial void OnReportTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ReportName
        {
            get
            {
                return _ReportName;
            }
            set
            {
                OnReportNameChanging(value);
                ReportPropertyChanging("ReportName");
                // Passing false rejects a null name; empty or whitespace names are still stored.
                _ReportName = StructuralObject.SetValidValue(value, false, "ReportName");
                ReportPropertyChanged("ReportName");
                OnReportNameChanged();
            }
        }
        private global::System.String _ReportName;
        partial void OnReportNameChanging(global::System.String value);
        partial void OnReportNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String DocumentFilename
        {
            get
            {
                return _DocumentFilename;
            }
            set
            {
                OnDocumentFilenameChanging(value);
                ReportPropertyChanging("DocumentFilename");
                // Passing false rejects a null file name, so a row must carry some file name, even
                // an empty one, before it can be created through the factory.
                _DocumentFilename = StructuralObject.SetValidValue(value, false, "DocumentFilename");
                ReportPropertyChanged("DocumentFilename");
                OnDocumentFilenameChanged();
            }
        }
        private global::System.String _DocumentFilename;
        partial void OnDocumentFilenameChanging(global::System.String value);
        partial void OnDocumentFilenameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] DocumentData
        {
            get
            {
                return StructuralObject.GetValidValue(_DocumentData);
            }
            set
            {
                OnDocumentDataChanging(value);
                ReportPropertyChanging("DocumentData");
                // Passing true lets DocumentData be null, matching IsNullable=true on the
                // attribute; since the factory never sets it, a new row starts without document
                // bytes.
                _DocumentData = StructuralObject.SetValidValue(value, true, "DocumentData");
                ReportPropertyChanged("DocumentData");
                OnDocumentDataChanged();
            }
        }
        private global::System.Byte[] _DocumentData;
        partial void OnDocumentDataChanging(global::System.Byte[] value);
        partial void OnDocumentDataChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTimeOffset RowTime
        {
            get
            {
                return _RowTime;
            }
            set
            {
                OnRowTimeChanging(value);
                ReportPropertyChanging("RowTime");
                // RowTime is a DateTimeOffset, so the stored value keeps its offset from UTC
                // alongside the date and time.
                _RowTime = StructuralObject.SetValidValue(value, "RowTime");
                ReportPropertyChanged("RowTime");
                OnRowTimeChanged();
            }
        }
        private global::System.DateTimeOffset _RowTime;
        partial void OnRowTimeChanging(global::System.DateTimeOffset value);
        partial void OnRowTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] RowHash
        {
            get
            {
                return StructuralObject.GetValidValue(_RowHash);
            }
            set
            {
                OnRowHashChanging(value);
                ReportPropertyChanging("RowHash");
                // Passing false rejects a null hash, so the factory's rowHash argument must be a
                // real array.
                _RowHash = StructuralObject.SetValidValue(value, false, "RowHash");
                ReportPropertyChanged("RowHash");
                OnRowHashChanged();
            }
        }
        private global::System.Byte[] _RowHash;
        partial void OnRowHashChanging(global::System.Byte[] value);
        partial void OnRowHashChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] RowVersion
        {
            get
            {
                return StructuralObject.GetValidValue(_RowVersion);
            }
            set
            {
                OnRowVersionChanging(value);
                ReportPropertyChanging("RowVersion");
                _RowVersion = StructuralObject.SetValidValue(value, true, "RowVersion");
                ReportPropertyChanged("RowVersion");
                OnRowVersionChanged();
            }
        }
        private global::System.Byte[] _RowVersion;
        partial void OnRowVersionChanging(global::System.Byte[] value);
        partial void OnRowVersionChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SelsaRenCrdModel", "FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Const")]
        public ExportedReport_Const ExportedReport_Const
        {
            get
            {
                // Reads the Value of the same EntityReference that ExportedReport_ConstReference
                // exposes, so both properties always describe one link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExportedReport_Const>("SelsaRenCrdModel.FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Const").Value;
            }
            // Assigning a Const sets the reference's Value, which links this row into that Const's
            // ExportedReport_Var collection under the shared association; assigning null removes
            // the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExportedReport_Const>("SelsaRenCrdModel.FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Const").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ExportedReport_Const> ExportedReport_ConstReference
        {
            // Exposes the EntityReference itself for callers that need more than the related
            // object, such as Load or IsLoaded; Browsable(false) hides it from designer property
            // grids.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExportedReport_Const>("SelsaRenCrdModel.FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Const");
            }
            set
            {
                // A null assignment is ignored and the current reference kept; a non-null one is
                // passed to InitializeRelatedReference under the same association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ExportedReport_Const>("SelsaRenCrdModel.FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Const", value);
                }
            }
        }

        #endregion
    }
    
    #endregion
}
