using System;


namespace SelsaRen.Shared.Engine
{
    /// <summary>
    /// Implements several convenience methods for performing visitation.
    /// </summary>
    public sealed class VisitorPatternHelper
    {
        #region [ API ]

        /// <summary>
        /// Accepts the <paramref name="visitor"/>, causing it to visit the <paramref name="visited"/> abject, in a type appropriate manner.
        /// </summary>
        /// <typeparam name="TVisitedType">The type of the visited artifact.</typeparam>
        /// <typeparam name="TConcreteVisitedType">The concrete type of the visited object.</typeparam>
        /// <param name="visited">The object to visit.</param>
        /// <param name="visitor">The visitor visiting the <paramref name="visited"/> object.</param>
        public static void AcceptVisitor<TVisitedType , TConcreteVisitedType>(TConcreteVisitedType visited , IVisitor<TVisitedType> visitor) where TConcreteVisitedType:TVisitedType
        {
            // Prefers a visitor that also implements the interface for the concrete type. The "as"
            // cast gives null when it does not, and the code then falls back to the general Visit
            // overload.
            IVisitor<TConcreteVisitedType> concreteVisitor = visitor as IVisitor<TConcreteVisitedType>;
            if (concreteVisitor == null)
            {
                // Allowed because the constraint makes TConcreteVisitedType convertible to
                // TVisitedType.
                visitor.Visit(visited);
            }
            else
            {
                concreteVisitor.Visit(visited);
            }
        }

        /// <summary>
        /// Accepts the <paramref name="visitor"/>, causing it to visit the <paramref name="visited"/> abject, in a type appropriate manner.
        /// </summary>
        /// <typeparam name="TVisitedType">The type of the visited artifact.</typeparam>
        /// <typeparam name="TConcreteVisitedType">The concrete type of the visited object.</typeparam>
        /// <typeparam name="TVisitResultType">The type of the result created during the visitation process.</typeparam>
        /// <param name="visited">The object to visit.</param>
        /// <param name="visitor">The visitor visiting the <paramref name="visited"/> object.</param>
        /// <returns>
        /// The <typeparamref name="TVisitResultType"/> result of the visitation process.
        /// </returns>
        public static TVisitResultType  AcceptVisitor<TVisitedType, TConcreteVisitedType , TVisitResultType >(TConcreteVisitedType visited , IVisitor<TVisitedType , TVisitResultType> visitor) where TConcreteVisitedType : TVisitedType
        {
            // Same dispatch as the overload without a result. A visitor for the concrete type wins
            // only if its result type is exactly TVisitResultType, because the cast needs both
            // type arguments to match.
            IVisitor<TConcreteVisitedType, TVisitResultType> concreteVisitor = visitor as IVisitor<TConcreteVisitedType, TVisitResultType>;
            if (concreteVisitor == null)
            {
                return visitor.Visit(visited);
            }
            else
            {
                return concreteVisitor.Visit(visited);
            }
        }


        /// <summary>
        /// Determines whether [is visitation implemented] [the specified visited].
        /// </summary>
        /// <typeparam name="TVisitedType">The type of the artifact visited by the visitor</typeparam>
        /// <typeparam name="TConcreteVisitedType">The concrete <typeparamref name="TVisitedType"/> of the <paramref name="visited"/> object. It may be a subtype of <typeparamref name="TConcreteVisitedType"/>.</typeparam>
        /// <param name="visited">The object to check for appropriate visitation.</param>
        /// <param name="visitor">The visitor to check for appropriate visitation.</param>
        /// <returns>
        /// True if <paramref name="visitor"/> implements the appropriate IVisitor interface for the concrete type of the <paramref name="visited"/> object, or False otherwise.
        /// </returns>
        public static bool ImplementsVisitation<TVisitedType , TConcreteVisitedType>(TConcreteVisitedType visited , IVisitor<TVisitedType> visitor)
        {
            // These checks run only in Debug builds. In Release, a null visitor gives false from
            // the type test instead of failing.
            System.Diagnostics.Debug.Assert(visited!=null , "visited artifact cannot be null");
            System.Diagnostics.Debug.Assert(visitor!=null, "visitor cannot be null");

            // Tests the visitor only against the static type argument TConcreteVisitedType. The
            // runtime type of visited is not used, so a subtype passed as its base type is judged
            // by the base.
            return visitor is IVisitor<TConcreteVisitedType>; 
        }


        /// <summary>
        /// Determines whether [is visitation implemented] [the specified visited].
        /// </summary>
        /// <typeparam name="TVisitedType">The type of the artifact visited by the visitor</typeparam>
        /// <typeparam name="TConcreteVisitedType">The concrete <typeparamref name="TVisitedType"/> of the <paramref name="visited"/> object. It may be a subtype of <typeparamref name="TConcreteVisitedType"/>.</typeparam>
        /// <param name="visited">The object to check for appropriate visitation.</param>
        /// <param name="visitor">The visitor to check for appropriate visitation.</param>
        /// <returns>
        /// True if <paramref name="visitor"/> implements the appropriate IVisitor interface for the concrete type of the <paramref name="visited"/> object, or False otherwise.
        /// </returns>
        public static bool ImplementsVisitation<TVisitedType, TConcreteVisitedType , TVisitResultType >(TConcreteVisitedType visited, IVisitor<TVisitedType , TVisitResultType> visitor) where TConcreteVisitedType:TVisitedType
        {
            System.Diagnostics.Debug.Assert(visited != null, "visited artifact cannot be null");
            System.Diagnostics.Debug.Assert(visitor != null, "visitor cannot be null");

            // Both type arguments must match. A visitor for the concrete type with a different
            // result type counts as not implemented.
            return visitor is IVisitor<TConcreteVisitedType ,TVisitResultType >;
        }


        /// <summary>
        /// Throws the standard excption to be thrown when an expected Visit() mthod is not implemented for a given visitor class.
        /// </summary>
        /// <typeparam name="TVisitorType">The type of the visitor.</typeparam>
        /// <typeparam name="TVisitedType">The type of the visited object.</typeparam>
        /// <param name="visitor">The visitor.</param>
        /// <param name="visited">The visited object.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public static void ThrowVisitorMethodNotImplemented<TVisitorType ,TVisitedType >(TVisitorType visitor , TVisitedType visited)
        {
            // Throws unconditionally. It calls GetType on both arguments, so a null argument
            // throws NullReferenceException instead of NotImplementedException.
            throw new NotImplementedException(String.Format("{0}.Visit({1} visited) is not implemented.", visitor.GetType(), visited.GetType()));
        }


        #endregion
    }
}
