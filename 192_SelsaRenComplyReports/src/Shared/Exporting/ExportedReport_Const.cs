/*
 * Maps the ExportedReport_Const entity of an Entity Framework model to a change-tracked object
 * with a Guid key, a row time, hash and version bytes, and a collection of related
 * ExportedReport_Var rows. Every setter follows one path: a partial OnXChanging hook,
 * ReportPropertyChanging, the validated write, ReportPropertyChanged, then OnXChanged, so the
 * object context sees the old value before it is replaced. The factory method routes its arguments
 * through these setters, so their checks and notifications also apply while a new object is being
 * built.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;

namespace SelsaRen.Comply.Reports.Shared.Exporting
{
    #region Contexts

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SelsaRenCrdModel", Name="ExportedReport_Const")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ExportedReport_Const : EntityObject
    {
        /// <summary>
        /// Create a new ExportedReport_Const object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="rowTime">Initial value of the RowTime property.</param>
        /// <param name="rowHash">Initial value of the RowHash property.</param>
        /// <param name="rowVersion">Initial value of the RowVersion property.</param>
        public static ExportedReport_Const CreateExportedReport_Const(global::System.Guid id, global::System.DateTimeOffset rowTime, global::System.Byte[] rowHash, global::System.Byte[] rowVersion)
        {
            // Each assignment below runs the full property setter, so a null rowHash throws here
            // and change notifications fire on the new, not yet attached object, which is returned
            // without being added to any context.
            ExportedReport_Const exportedReport_Const = new ExportedReport_Const();
            exportedReport_Const.Id = id;
            exportedReport_Const.RowTime = rowTime;
            exportedReport_Const.RowHash = rowHash;
            exportedReport_Const.RowVersion = rowVersion;
            return exportedReport_Const;
        }
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the key the object already holds is a no-op: no hooks or notifications
                // fire, while any other Guid runs the whole chain below.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    // ReportPropertyChanging has to come before the field write so the change
                    // tracker can record the old value, and ReportPropertyChanged afterwards
                    // closes the pair; swapping them breaks that bookkeeping.
                    ReportPropertyChanging("Id");
                    // For a Guid, SetValidValue returns the value as given; the call keeps every
                    // setter in the same shape.
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Guid _Id;
        /// <summary>
        /// Partial hooks: if no other part of this partial class implements them, the calls to them
        /// do nothing.
        /// </summary>
        partial void OnIdChanging(global::System.Guid value);
        partial void OnIdChanged();
    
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
                // Unlike Id, this setter has no equality check, so assigning the same time again
                // still raises both hooks and both notifications.
                OnRowTimeChanging(value);
                ReportPropertyChanging("RowTime");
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
                // Passing false tells SetValidValue to reject null, so a null array throws here
                // instead of being stored, in line with IsNullable=false on the attribute.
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
        [EdmRelationshipNavigationPropertyAttribute("SelsaRenCrdModel", "FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Var")]
        public EntityCollection<ExportedReport_Var> ExportedReport_Var
        {
            // XmlIgnore and SoapIgnore keep this collection out of XML and SOAP output, while
            // DataMember keeps it in data-contract serialization, where IsReference=true on both
            // entity classes lets the two-way link serialize without looping.
            get
            {
                // The collection is fetched from the relationship manager under the named
                // association; it is the many side of the link whose single side is
                // ExportedReport_Var.ExportedReport_Const, so one Const can hold many Var rows.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExportedReport_Var>("SelsaRenCrdModel.FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Var");
            }
            set
            {
                // A null assignment is ignored and the current collection stays in place; a
                // non-null collection is handed to InitializeRelatedCollection under the same
                // association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExportedReport_Var>("SelsaRenCrdModel.FK__ExportedRepo__Id__6B24EA82", "ExportedReport_Var", value);
                }
            }
        }

        #endregion
    }
    
    #endregion
}
