using System;
namespace SelsaRen.SourceControl.Domain.Properties
{
	// JetBrains.Annotations namespace has been used to support code annotations throughout ReSharper 
	/// <summary>
	/// Specifies what is considered to be used implicitly when marked
	///     with <see cref="ImplicitUseKindAttribute"/> or <see cref="ImplicitUseTargetFlagsAttribute"/>.
    /// </summary>
	[Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// The default.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Itself.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members.
        /// </summary>
	    Members = 2,
        // This enum is a bit flag, so multiple values should be representable with "|", not "+"
        // ReSharper disable once ArrangeStaticMemberQualifier
        WithMembers = Itself | Members
    }
}
