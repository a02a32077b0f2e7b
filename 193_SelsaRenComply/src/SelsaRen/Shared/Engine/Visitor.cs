namespace SelsaRen.Shared.Engine
{
    /// <summary>
    /// A visitable object interface.
    /// </summary>
    /// <typeparam name="VisitorType">The type of the Visitor.</typeparam>
    public interface IVisitable<VisitorType>
    {
        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        void Accept(VisitorType visitor);
    }

    /// <summary>
    /// A visitable object interface.
    /// </summary>
    /// <typeparam name="VisitorType">The type of the Visitor.</typeparam>
    /// <typeparam name="VisitResultType">The type of the visit result.</typeparam>
    public interface IVisitable<VisitorType, VisitResultType>
    {
        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        VisitResultType Accept(VisitorType visitor);
    }

    /// <summary>
    /// Base interface of a visitor
    /// </summary>
    /// <typeparam name="VisitedType">The type of the visited.</typeparam>
    public interface IVisitor<VisitedType>
    {
        /// <summary>
        /// Visits the specified visited type.
        /// </summary>
        /// <param name="visited">The visited type.</param>
        void Visit(VisitedType visited);
    }

    /// <summary>
    /// Base interface of a visitor
    /// </summary>
    /// <typeparam name="VisitedType">The type of the visited.</typeparam>
    /// <typeparam name="VisitResultType">The type of the result of the visit.</typeparam>
    public interface IVisitor<VisitedType, VisitResultType>
    {
        /// <summary>
        /// Visits the specified visited type.
        /// </summary>
        /// <param name="visited">The visited type.</param>
        /// <returns></returns>
        VisitResultType Visit(VisitedType visited);
    }
}
