using System.Reflection;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
  /// <summary>
  /// Visitor of fields, handed to IField.Accept. Implementations add IVisitor for each concrete field
  /// type they handle; the general Visit takes the rest.
  /// </summary>
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public interface IFieldVisitor : IVisitor<IField, object>
  {
  }
}
