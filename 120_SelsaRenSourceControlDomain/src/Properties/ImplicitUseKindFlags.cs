using System;
namespace SelsaRen.SourceControl.Domain.Properties
{
	// JetBrains.Annotations namespace has been used to support code annotations throughout ReSharper 
	/// <summary>
	/// Specifies the usage type of conditional or default expression in code.
    /// </summary>
	[Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// The default.
        /// </summary>
	    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Indicates implicit access.
        /// </summary>
        ///     Indicates implicit access to the target (read, write, or method call).
	    Access = 1 << 0,

        /// <summary>
        /// Indicates implicit assignment to write only property.
        /// </summary>
        Assign = 1 << 1,

        /// <summary>
        /// Indicates implicit instantiation by framework with fixed constructor signature.
        /// </summary>
	    ///     <para>The attribute could be used in following scenarios:</para>
	    ///     <list type="">
	    ///         <item>WCF Service could be instantiated by WCF infrastructure</item>
	    ///         <item>XmlSerializer infrastructure could instantiate type with default constructor</item>
	    ///         <item>TestRunner infrastructure could instantiate test class</item>
	    ///         <item>NUnit.TestCaseSource attribute could use type out of project</item>
	    /// </list>
        InstantiatedWithFixedConstructorSignature = 1 << 2,

        /// <summary>
        /// Indicates implicit instantiation by framework without fixed constructor signature. 
        /// For example, MVC Controller could be implicitly instantiated via some convention.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 1 << 3
    }
}
