namespace SelsaRen.Common
{
	using System;


	/// <summary>
	/// Contains static helper methods to simplify implementations of visitor pattern.
	/// </summary>
	public sealed class VisitorPatternHelper
	{
		/// <summary>
		/// Makes visit to concrete type if visitor implements IVisitor&lt;TConcreteVisitedType&gt; otherwise visits using primary visitor type.
		/// </summary>
		/// <typeparam name="TVisitedType">Base visited type (Must be base class of TConcreteType)</typeparam>
		/// <typeparam name="TConcreteVisitedType">Registered visited type (concrete visited type. Must inherit from TVisitedType)</typeparam>
		/// <param name="visited">Visited object</param>
		/// <param name="visitor">Visitor Object</param>
		public static void AcceptVisitor<TVisitedType, TConcreteVisitedType>(TConcreteVisitedType visited, IVisitor<TVisitedType> visitor)
			where TConcreteVisitedType : TVisitedType
		{
			// The "as" test picks the most specific Visit. A visitor without
			// IVisitor<TConcreteVisitedType> gets the base Visit, with visited passed as
			// TVisitedType. A null visitor throws on the fallback call.
			IVisitor<TConcreteVisitedType> formattedVisitor = visitor as IVisitor<TConcreteVisitedType>;
			if (formattedVisitor == null)
			{
				visitor.Visit(visited);
			}
			else
			{
				formattedVisitor.Visit(visited);
			}
		}


		/// <summary>
		/// Makes visit to concrete type if visitor implements IVisitor&lt;TConcreteVisitedType&gt;, otherwise visits using primary visitor type and
		/// returns result of visitation.
		/// </summary>
		/// <typeparam name="TVisitedType">Base visited type (Must be base class of TConcreteType)</typeparam>
		/// <typeparam name="TConcreteVisitedType">Registered visited type (concrete visited type. Must inherit from TVisitedType)</typeparam>
		/// <typeparam name="TVisitResultType">Type of result of visitation</typeparam>
		/// <param name="visited">Visited object</param>
		/// <param name="visitor">Visitor Object</param>
		/// <returns>Result of visitation</returns>
		public static TVisitResultType AcceptVisitor<TVisitedType, TConcreteVisitedType, TVisitResultType>(
				TConcreteVisitedType visited,
				IVisitor<TVisitedType, TVisitResultType> visitor)
			where TConcreteVisitedType : TVisitedType
		{
			// Same dispatch as the void overload. The result comes from whichever Visit ran.
			IVisitor<TConcreteVisitedType, TVisitResultType> formattedVisitor = visitor as IVisitor<TConcreteVisitedType, TVisitResultType>;
			if (formattedVisitor == null)
			{
				return visitor.Visit(visited);
			}
			else
			{
				return formattedVisitor.Visit(visited);
			}
		}


		/// <summary>
		/// Determines whether visitor implements visitation for given object description.  
		/// </summary>
		/// <typeparam name="TVisitedType">Base visited type (Must be base class of TConcreteType)</typeparam>
		/// <typeparam name="TConcreteVisitedType">Registered visited type (concrete visited type. Must inherit from TVisitedType)</typeparam>
		/// <param name="visited">Visited object</param>
		/// <param name="visitor">Visitor Object</param>
		/// <returns>Returns true if visitor implements visitation for given object; otherwise false.</returns>
		public static bool ImplementsVisitation<TVisitedType, TConcreteVisitedType>(
				TConcreteVisitedType visited,
				IVisitor<TVisitedType> visitor)
		{
			// The visited value is never read. It only lets the compiler infer
			// TConcreteVisitedType, and the answer depends on the visitor's type alone.
			return visitor is IVisitor<TConcreteVisitedType>;
		}


		/// <summary>
		/// Determines whether visitor implements visitation for given object  description.
		/// </summary>
		/// <typeparam name="TVisitedType">Base visited type (Must be base class of TConcreteType)</typeparam>
		/// <typeparam name="TConcreteVisitedType">Registered visited type (concrete visited type. Must inherit from TVisitedType)</typeparam>
		/// <typeparam name="TVisitResultType">Type of result of visitation</typeparam>
		/// <param name="visited">Visited object</param>
		/// <param name="visitor">Visitor Object</param>
		/// <returns>Returns true if visitor implements visitation for given object; otherwise false.</returns>
		public static bool ImplementsVisitation<TVisitedType, TConcreteVisitedType, TVisitResultType>(
				TConcreteVisitedType visited,
				IVisitor<TVisitedType, TVisitResultType> visitor)
			where TConcreteVisitedType : TVisitedType
		{
			// As above, the answer depends only on the types, including the result type.
			return visitor is IVisitor<TConcreteVisitedType, TVisitResultType>;
		}


		/// <summary>
		/// Throws NotImplementedException
		/// </summary>
		/// <typeparam name="TVisitorType">Type of visitor</typeparam>
		/// <typeparam name="TVisitedType">Type of visited object</typeparam>
		/// <param name="visitor">Visitor</param>
		/// <param name="visited">Vissited object</param>
		public static void ThrowVisitorMethodNotImplemented<TVisitorType, TVisitedType>(TVisitorType visitor, TVisitedType visited)
		{
			// A null visitor or visited makes GetType throw NullReferenceException before this
			// exception is built. The message uses full type names.
			throw new NotImplementedException(string.Format("{0}.Visit({1} visited) is not implemented.", visitor.GetType(), visited.GetType())); ;
		}
	}
}
