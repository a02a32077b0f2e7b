/*
 * Defines one Entity Framework entity and two complex result types that carry the same six
 * columns: two Guids, an integer row number, a required row type string, and optional column name
 * and value strings. Each setter wraps its store in ReportPropertyChanging and
 * ReportPropertyChanged so the framework can track edits. It passes the value through
 * StructuralObject.SetValidValue, which enforces the given nullable flag for strings. Only the
 * entity makes the first four columns key properties, and only their setters skip work when the
 * new value equals the old. The entity also adds a read-only ValueText that turns the stored Value
 * into plain text.
 */
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Helpers;
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Reports.Shared
{
    #region Entities

    /// <summary>
    /// Maps to the BeforeAfterChangeMatrixProxyView type of the SelsaRenCrdModel model. Its key
    /// combines Id, BeforeAfterEventId, RowId and RowType, so two rows that differ only in
    /// ColumnName or Value have the same identity.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="SelsaRenCrdModel", Name="BeforeAfterChangeMatrixProxyView")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BeforeAfterChangeMatrixProxyView : EntityObject
    {
        /// <summary>
        /// Has no backing field and no model or data contract attribute, so it is computed on every
        /// read and neither serializer stores it. A null Value yields null without calling the
        /// helpers. Otherwise Value goes through HexConverter.StringToByteArray, the bytes go to
        /// CryptoHelper.Decrypt, and the result is returned. Any exception from either helper
        /// reaches the caller of the getter.
        /// </summary>
        public string ValueText
        {
            get
            {
                return Value == null ? null : CryptoHelper.Decrypt(HexConverter.StringToByteArray(Value));
            }
        }

        #region Factory Method
    
        /// <summary>
        /// Create a new BeforeAfterChangeMatrixProxyView object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="beforeAfterEventId">Initial value of the BeforeAfterEventId property.</param>
        /// <param name="rowId">Initial value of the RowId property.</param>
        /// <param name="rowType">Initial value of the RowType property.</param>
        public static BeforeAfterChangeMatrixProxyView CreateBeforeAfterChangeMatrixProxyView(global::System.Guid id, global::System.Guid beforeAfterEventId, global::System.Int32 rowId, global::System.String rowType)
        {
            // Fills only the four required columns, so ColumnName and Value stay null and
            // ValueText returns null. The key setters skip equal values, so rowType null, a
            // Guid.Empty id or rowId 0 leave the default field untouched, with no validation and
            // no notification.
            BeforeAfterChangeMatrixProxyView beforeAfterChangeMatrixProxyView = new BeforeAfterChangeMatrixProxyView();
            beforeAfterChangeMatrixProxyView.Id = id;
            beforeAfterChangeMatrixProxyView.BeforeAfterEventId = beforeAfterEventId;
            beforeAfterChangeMatrixProxyView.RowId = rowId;
            beforeAfterChangeMatrixProxyView.RowType = rowType;
            return beforeAfterChangeMatrixProxyView;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// First part of the entity key; a Guid cannot be null, so SetValidValue has nothing to
        /// reject and returns the value.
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
                // Assigning the value already held does nothing at all. The four key setters have
                // this check and the two optional columns below do not, so setting ColumnName or
                // Value to its current value still reports a change.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value, "Id");
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Guid _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid BeforeAfterEventId
        {
            get
            {
                return _BeforeAfterEventId;
            }
            set
            {
                if (_BeforeAfterEventId != value)
                {
                    ReportPropertyChanging("BeforeAfterEventId");
                    _BeforeAfterEventId = StructuralObject.SetValidValue(value, "BeforeAfterEventId");
                    ReportPropertyChanged("BeforeAfterEventId");
                }
            }
        }
        private global::System.Guid _BeforeAfterEventId;
    
        /// <summary>
        /// Integer part of the key, combined with the two Guids and RowType.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 RowId
        {
            get
            {
                return _RowId;
            }
            set
            {
                if (_RowId != value)
                {
                    ReportPropertyChanging("RowId");
                    _RowId = StructuralObject.SetValidValue(value, "RowId");
                    ReportPropertyChanged("RowId");
                }
            }
        }
        private global::System.Int32 _RowId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RowType
        {
            get
            {
                return _RowType;
            }
            set
            {
                // For strings, != compares contents rather than references, so an equal string
                // from another source is also skipped.
                if (_RowType != value)
                {
                    ReportPropertyChanging("RowType");
                    // The false flag marks RowType as required, so a null that passes the check
                    // above, because the field held a non-null string, throws instead of being
                    // stored.
                    _RowType = StructuralObject.SetValidValue(value, false, "RowType");
                    ReportPropertyChanged("RowType");
                }
            }
        }
        private global::System.String _RowType;
    
        /// <summary>
        /// Optional and outside the key; every assignment passes validation and reports a change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                ReportPropertyChanging("ColumnName");
                // The true flag lets null through unchanged.
                _ColumnName = StructuralObject.SetValidValue(value, true, "ColumnName");
                ReportPropertyChanged("ColumnName");
            }
        }
        private global::System.String _ColumnName;
    
        /// <summary>
        /// Stored form that ValueText decodes. The setter accepts any string or null, so a value
        /// the helpers cannot handle only fails later, when ValueText is read.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Value
        {
            get
            {
                return _Value;
            }
            set
            {
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value, true, "Value");
                ReportPropertyChanged("Value");
            }
        }
        private global::System.String _Value;
        #endregion
    }

    #endregion

    #region ComplexTypes

    /// <summary>
    /// Complex type for the BeforeAfterChangeMatrixSelect_Result shape. It has the entity's columns
    /// but no key, and all of its setters always validate and notify, even for an unchanged value.
    /// It has no ValueText, so holders of this type see only the stored Value.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="SelsaRenCrdModel", Name="BeforeAfterChangeMatrixSelect_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BeforeAfterChangeMatrixSelect_Result : ComplexObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new BeforeAfterChangeMatrixSelect_Result object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="beforeAfterEventId">Initial value of the BeforeAfterEventId property.</param>
        /// <param name="rowId">Initial value of the RowId property.</param>
        /// <param name="rowType">Initial value of the RowType property.</param>
        public static BeforeAfterChangeMatrixSelect_Result CreateBeforeAfterChangeMatrixSelect_Result(global::System.Guid id, global::System.Guid beforeAfterEventId, global::System.Int32 rowId, global::System.String rowType)
        {
            // Unlike the entity factory, a null rowType throws here because the RowType setter
            // always validates; ColumnName and Value stay null.
            BeforeAfterChangeMatrixSelect_Result beforeAfterChangeMatrixSelect_Result = new BeforeAfterChangeMatrixSelect_Result();
            beforeAfterChangeMatrixSelect_Result.Id = id;
            beforeAfterChangeMatrixSelect_Result.BeforeAfterEventId = beforeAfterEventId;
            beforeAfterChangeMatrixSelect_Result.RowId = rowId;
            beforeAfterChangeMatrixSelect_Result.RowType = rowType;
            return beforeAfterChangeMatrixSelect_Result;
        }
        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // With no equality check, assigning the same Guid still raises both notifications.
                ReportPropertyChanging("Id");
                _Id = StructuralObject.SetValidValue(value, "Id");
                ReportPropertyChanged("Id");
            }
        }
        private global::System.Guid _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid BeforeAfterEventId
        {
            get
            {
                return _BeforeAfterEventId;
            }
            set
            {
                ReportPropertyChanging("BeforeAfterEventId");
                _BeforeAfterEventId = StructuralObject.SetValidValue(value, "BeforeAfterEventId");
                ReportPropertyChanged("BeforeAfterEventId");
            }
        }
        private global::System.Guid _BeforeAfterEventId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 RowId
        {
            get
            {
                return _RowId;
            }
            set
            {
                ReportPropertyChanging("RowId");
                _RowId = StructuralObject.SetValidValue(value, "RowId");
                ReportPropertyChanged("RowId");
            }
        }
        private global::System.Int32 _RowId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RowType
        {
            get
            {
                return _RowType;
            }
            set
            {
                ReportPropertyChanging("RowType");
                // Null is rejected by the false flag, whatever the current value.
                _RowType = StructuralObject.SetValidValue(value, false, "RowType");
                ReportPropertyChanged("RowType");
            }
        }
        private global::System.String _RowType;
    
        /// <summary>
        /// Optional; null is accepted and a change is always reported.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                ReportPropertyChanging("ColumnName");
                _ColumnName = StructuralObject.SetValidValue(value, true, "ColumnName");
                ReportPropertyChanged("ColumnName");
            }
        }
        private global::System.String _ColumnName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Holds the same stored form as the entity's Value, but this type has no decoding
                // accessor.
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value, true, "Value");
                ReportPropertyChanged("Value");
            }
        }
        private global::System.String _Value;
        #endregion
    
    }

    /// <summary>
    /// Same columns and setter rules as BeforeAfterChangeMatrixSelect_Result, mapped to the
    /// BeforeAfterChangeMatrixSelectById_Result complex type. The two share no base besides
    /// ComplexObject, so code that relies on their shape must change both.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName="SelsaRenCrdModel", Name="BeforeAfterChangeMatrixSelectById_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class BeforeAfterChangeMatrixSelectById_Result : ComplexObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new BeforeAfterChangeMatrixSelectById_Result object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="beforeAfterEventId">Initial value of the BeforeAfterEventId property.</param>
        /// <param name="rowId">Initial value of the RowId property.</param>
        /// <param name="rowType">Initial value of the RowType property.</param>
        public static BeforeAfterChangeMatrixSelectById_Result CreateBeforeAfterChangeMatrixSelectById_Result(global::System.Guid id, global::System.Guid beforeAfterEventId, global::System.Int32 rowId, global::System.String rowType)
        {
            // As in the other complex factory, a null rowType throws and the optional columns stay
            // null.
            BeforeAfterChangeMatrixSelectById_Result beforeAfterChangeMatrixSelectById_Result = new BeforeAfterChangeMatrixSelectById_Result();
            beforeAfterChangeMatrixSelectById_Result.Id = id;
            beforeAfterChangeMatrixSelectById_Result.BeforeAfterEventId = beforeAfterEventId;
            beforeAfterChangeMatrixSelectById_Result.RowId = rowId;
            beforeAfterChangeMatrixSelectById_Result.RowType = rowType;
            return beforeAfterChangeMatrixSelectById_Result;
        }
        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid Id
        {
            get
            {
                return _Id;
            }
            set
            {
                ReportPropertyChanging("Id");
                // Every assignment notifies, even when the Guid is unchanged.
                _Id = StructuralObject.SetValidValue(value, "Id");
                ReportPropertyChanged("Id");
            }
        }
        private global::System.Guid _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid BeforeAfterEventId
        {
            get
            {
                return _BeforeAfterEventId;
            }
            set
            {
                ReportPropertyChanging("BeforeAfterEventId");
                _BeforeAfterEventId = StructuralObject.SetValidValue(value, "BeforeAfterEventId");
                ReportPropertyChanged("BeforeAfterEventId");
            }
        }
        private global::System.Guid _BeforeAfterEventId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 RowId
        {
            get
            {
                return _RowId;
            }
            set
            {
                ReportPropertyChanging("RowId");
                // Not a key here, so no equality check guards it.
                _RowId = StructuralObject.SetValidValue(value, "RowId");
                ReportPropertyChanged("RowId");
            }
        }
        private global::System.Int32 _RowId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String RowType
        {
            get
            {
                return _RowType;
            }
            set
            {
                ReportPropertyChanging("RowType");
                // Throws on null because of the false flag.
                _RowType = StructuralObject.SetValidValue(value, false, "RowType");
                ReportPropertyChanged("RowType");
            }
        }
        private global::System.String _RowType;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                ReportPropertyChanging("ColumnName");
                // Optional column; null is allowed.
                _ColumnName = StructuralObject.SetValidValue(value, true, "ColumnName");
                ReportPropertyChanged("ColumnName");
            }
        }
        private global::System.String _ColumnName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Value
        {
            get
            {
                return _Value;
            }
            set
            {
                ReportPropertyChanging("Value");
                // Optional stored value; null is allowed and every assignment reports a change.
                _Value = StructuralObject.SetValidValue(value, true, "Value");
                ReportPropertyChanged("Value");
            }
        }
        private global::System.String _Value;
        #endregion
    
    }

    #endregion
}
