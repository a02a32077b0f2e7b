/*
 * Provides double-dispatch helpers. Given a visited object and a visitor of the general type, each
 * AcceptVisitor tries at run time to treat the visitor as one specialised for the concrete type
 * and calls that Visit; otherwise it falls back to the general Visit. ImplementsVisitation reports
 * whether that specialisation exists, and ThrowVisitorMethodNotImplemented raises
 * NotImplementedException naming both runtime types.
 */
using System;

namespace SelsaRen.Common
{
  public sealed class VisitorPatternHelper
  {
    /// <summary>
    /// TConcreteVisitedType comes from the caller's static type, not the object's runtime type, so
    /// the lookup is only as specific as the call site.
    /// </summary>
    public static void AcceptVisitor<TVisitedType, TConcreteVisitedType>(TConcreteVisitedType    visited,
                                                                         IVisitor<TVisitedType> visitor)
        where TConcreteVisitedType : TVisitedType
    {
      var concreteVisitor = visitor as IVisitor<TConcreteVisitedType>;

      if (concreteVisitor == null)
      {
        visitor.Visit(visited);
      }
      else
      {
        concreteVisitor.Visit(visited);
      }
    }

    public static TVisitResultType AcceptVisitor<TVisitedType, TConcreteVisitedType, TVisitResultType>(TConcreteVisitedType visited, IVisitor<TVisitedType, TVisitResultType> visitor) where TConcreteVisitedType : TVisitedType
    {
      var concreteVisitor = visitor as IVisitor<TConcreteVisitedType, TVisitResultType>;

      if (concreteVisitor == null)
      {
        return visitor.Visit(visited);
      }

      return concreteVisitor.Visit(visited);
    }

    /// <summary>
    /// The visited argument only fixes TConcreteVisitedType; its value is never read.
    /// </summary>
    public static bool ImplementsVisitation<TVisitedType, TConcreteVisitedType>(TConcreteVisitedType    visited,
                                                                                 IVisitor<TVisitedType> visitor)
    {
      return ((visitor as IVisitor<TConcreteVisitedType>) != null);
    }

    public static bool ImplementsVisitation<TVisitedType, TConcreteVisitedType, TVisitResultType>(TConcreteVisitedType visited, IVisitor<TVisitedType, TVisitResultType> visitor) where TConcreteVisitedType : TVisitedType
    {
      return ((visitor as IVisitor<TConcreteVisitedType, TVisitResultType>) != null);
    }

    public static void ThrowVisitorMethodNotImplemented<TVisitorType, TVisitedType>(TVisitorType visitor, TVisitedType visited)
    {
      throw new NotImplementedException(string.Format("{0}.Visit({1} visited) is not implemented.", visitor.GetType(), visited.GetType()));
    }
  }
}
