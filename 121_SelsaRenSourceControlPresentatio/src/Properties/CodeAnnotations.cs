/*
 * Flag enums that describe how a member is used implicitly and which targets that use applies to.
 * In ImplicitUseKindFlags, Default is 1 | 2 | 4 = 7. In ImplicitUseTargetFlags, Default is Itself
 * (1) and WithMembers is 1 | 2 = 3.
 */
using System;
// ReSharper disable All

namespace SelsaRen.SourceControl.Presentation.Properties
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
