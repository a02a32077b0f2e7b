#pragma warning disable 1591

using System;

namespace SelsaRen.SourceControlTool.Annotations
{
  /// <summary>
  /// Describes assertion condition
  /// </summary>
  public enum AssertionConditionType
  {
    /// <summary>
    /// Condition that an asserted argument is expected to meet.
    /// </summary>
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3,
  }

  /// <summary>
  /// Usage kind classification
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags 
  {
    /// <summary>
    /// Default combines access, assignment and instantiation through a fixed constructor, that is 1
    /// | 2 | 4 = 7.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    /// <summary>Only entity marked with attribute considered used</summary>
    Access = 1,
    /// <summary>Indicates implicit assignment to a member</summary>
    Assign = 2, 
    /// <summary>
    /// Indicates implicit instantiation of a type with fixed constructor signature.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,
    /// <summary>
    /// Indicates implicit instantiation of a type without explicitly defined 
    /// constructor. This means that all members of this type considered used.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
  }

  /// <summary>
  /// Usage target kind classification. Could be ORed.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags 
  {
    /// <summary>
    /// By default only the marked entity counts as used, not its members.
    /// </summary>
    Default = Itself,
    /// <summary>
    /// Current entity considered used
    /// </summary>
    Itself = 1,
    /// <summary>Members of the type marked with attribute also considered used</summary>
    Members = 2,
    /// <summary>Type itself and all its members considered used</summary>
    WithMembers = Itself | Members
  }

  /// <summary>
  /// Specify how is the collection accessed
  /// </summary>
  [Flags]
  public enum CollectionAccessType  
  {
    /// <summary>Don't consider the type as a collection</summary>
    None = 0,
    /// <summary>The content of the marked type is read.</summary>
    Read = 1,
    /// <summary>The existing content of marked collection is modified.</summary>
    ModifyExistingContent = 2,
    /// <summary>Does not read elements but updates existing or adds new elements to marked collection.</summary>
    UpdatedContent = ModifyExistingContent | 4
  }
}
