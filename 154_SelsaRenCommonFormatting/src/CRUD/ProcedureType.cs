/*
 * Kinds of CRUD procedure: select, insert, update and delete.
 */
namespace SelsaRen.Common.Formatting.CRUD 
{
  public enum ProcedureType
  {
    Select,
    Insert,
    Update,
    Delete
  }
}
