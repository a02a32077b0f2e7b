namespace SelsaRen.Common
{
  // Visited object that does not require parameters in and does not 
  // deliver return value
  
  public interface IVisitable<VisitorType>
  {
    /// <summary>
    /// Implementations pass themselves to the visitor so that the overload for their concrete type
    /// is chosen.
    /// </summary>
    void Accept(VisitorType visitor);
  }

  // Visited object that requires parameters in and/or delivers return value
  
  public interface IVisitable<VisitorType, VisitResultType>
  {
    /// <summary>
    /// Same as the void form, but returns whatever the visitor's Visit returns.
    /// </summary>
    VisitResultType Accept(VisitorType visitor);
  }

  // Non-standard IVisitor interface that does not require parameters in and does not
  // deliver return values. Does not have a root interface of Visitor.

  public interface IVisitor<VisitedType>
  {
    /// <summary>
    /// One Visit per visited type. A visitor may implement this interface several times for
    /// different types.
    /// </summary>
    void Visit(VisitedType visited);
  }

  // Non-standard IVisitor interface that may require parameters in and/or deliver return values.
  // Does not have a root interface of Visitor.
  
  public interface IVisitor<VisitedType, VisitResultType>
  {
    VisitResultType Visit(VisitedType visited);
  }
}
