/*
 * Maps one row of the BeforeAfterChangeMatrixProxyView entity in the SelsaRenCrdModel model for
 * the Entity Framework object context. The row is keyed by the composite of Id,
 * BeforeAfterEventId, RowId and RowType, and ColumnName and Value are optional. Every setter
 * brackets the field write with ReportPropertyChanging and ReportPropertyChanged so that change
 * tracking sees the edit, and it calls partial hooks before and after. ValueText adds a read-only
 * view that turns the stored hex text into bytes and passes them to CryptoHelper.Decrypt. The
 * factory sets only the four key properties.
 */
using System;

namespace SelsaRen.Comply.Reports.Shared {

[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SelsaRenCrdModel", Name="BeforeAfterChangeMatrixProxyView")]
[Serializable()]
[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
public partial class BeforeAfterChangeMatrixProxyView : global::System.Data.Objects.DataClasses.EntityObject
{
    /// <summary>
    /// Carries neither DataMember nor EdmScalarProperty, so it is not part of the data contract and
    /// not mapped to a column; it is recomputed from Value on every read.
    /// </summary>
    public string ValueText
    {
        get
        {
            // A null Value yields null without calling the converter or Decrypt.
            if (Value == null)
            {
                return null;
            }
            return global::SelsaRen.Comply.Shared.Helpers.CryptoHelper.Decrypt(global::SelsaRen.Comply.Shared.HexConverter.StringToByteArray(Value));
        }
    }

    /// <summary>
    /// Creates a new BeforeAfterChangeMatrixProxyView object.
    /// </summary>
    /// <param name="id">Initial value of the Id property.</param>
    /// <param name="beforeAfterEventId">Initial value of the BeforeAfterEventId property.</param>
    /// <param name="rowId">Initial value of the RowId property.</param>
    /// <param name="rowType">Initial value of the RowType property.</param>
    public static BeforeAfterChangeMatrixProxyView CreateBeforeAfterChangeMatrixProxyView(global::System.Guid id, global::System.Guid beforeAfterEventId, int rowId, string rowType)
    {
        // ColumnName and Value are left null, which their IsNullable=true mapping allows.
        return new BeforeAfterChangeMatrixProxyView
        {
            Id = id,
            BeforeAfterEventId = beforeAfterEventId,
            RowId = rowId,
            RowType = rowType,
        };
    }
    #region Primitive Properties
    
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public global::System.Guid Id
    {
        get
        { 
            return _Id; 
        }
        set
        {
            // Key setters skip everything when the value is unchanged, so reassigning the same key
            // raises no notifications and runs no hooks.
            if (_Id != value)
            {
                OnIdChanging(value);
                // ReportPropertyChanging comes before the field write and ReportPropertyChanged
                // after it, so the context can note the old value before it is replaced.
                ReportPropertyChanging("Id");
                // For a Guid this returns the value as given, since a value type cannot be null.
                _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "Id");
                ReportPropertyChanged("Id");
                OnIdChanged();
            }
        }
    }
    private global::System.Guid _Id;
    /// <summary>
    /// Calls to these partial hooks do nothing unless another part of the class gives them bodies.
    /// </summary>
    partial void OnIdChanging(global::System.Guid value);
    partial void OnIdChanged();
    
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                OnBeforeAfterEventIdChanging(value);
                ReportPropertyChanging("BeforeAfterEventId");
                _BeforeAfterEventId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "BeforeAfterEventId");
                ReportPropertyChanged("BeforeAfterEventId");
                OnBeforeAfterEventIdChanged();
            }
        }
    }
    private global::System.Guid _BeforeAfterEventId;
    partial void OnBeforeAfterEventIdChanging(global::System.Guid value);
    partial void OnBeforeAfterEventIdChanged();
    
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public int RowId
    {
        get
        { 
            return _RowId; 
        }
        set
        {
            if (_RowId != value)
            {
                OnRowIdChanging(value);
                ReportPropertyChanging("RowId");
                // Any int is accepted here, including zero and negatives, and no range check is
                // applied.
                _RowId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "RowId");
                ReportPropertyChanged("RowId");
                OnRowIdChanged();
            }
        }
    }
    private int _RowId;
    partial void OnRowIdChanging(int value);
    partial void OnRowIdChanged();
    
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    public string RowType
    {
        get
        { 
            return _RowType; 
        }
        set
        {
            // String != compares values ordinally, so changing "A" to "a" counts as a change and
            // notifies.
            if (_RowType != value)
            {
                OnRowTypeChanging(value);
                ReportPropertyChanging("RowType");
                // The false argument marks RowType as not nullable, so assigning null makes
                // SetValidValue throw instead of storing it.
                _RowType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "RowType");
                ReportPropertyChanged("RowType");
                OnRowTypeChanged();
            }
        }
    }
    private string _RowType;
    partial void OnRowTypeChanging(string value);
    partial void OnRowTypeChanged();
    
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string ColumnName
    {
        get
        { 
            return _ColumnName; 
        }
        set
        {
            // Unlike the key properties there is no equality check, so assigning the current value
            // still raises both notifications and runs both hooks.
            OnColumnNameChanging(value);
            ReportPropertyChanging("ColumnName");
            // The true argument allows null, matching IsNullable=true on the mapping.
            _ColumnName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "ColumnName");
            ReportPropertyChanged("ColumnName");
            OnColumnNameChanged();
        }
    }
    private string _ColumnName;
    partial void OnColumnNameChanging(string value);
    partial void OnColumnNameChanged();
    
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    public string Value
    {
        get
        { 
            return _Value; 
        }
        set
        {
            OnValueChanging(value);
            ReportPropertyChanging("Value");
            // Value holds the hex text that ValueText converts, and storing it here does not check
            // that it is valid hex.
            _Value = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Value");
            ReportPropertyChanged("Value");
            OnValueChanged();
        }
    }
    private string _Value;
    partial void OnValueChanging(string value);
    partial void OnValueChanged();

    #endregion

}

}
