namespace SelsaRen.Trigger.Core
{
	using System;
	/// <summary>
	/// Represents a intellisense attribute, which we use for autogenerationg intellisences token for our language feature
	/// This is very specific .NET idea.
	/// use [Intellisence] atrribute, to tag method or property which must be exposed in our intellisencec
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
	public class IntellisenceAttribute:Attribute
	{
	}
}
