/*
 * Email configuration row: an integer id and a byte payload in column object.
 */
namespace SelsaRen.Manage.CRD
{
  public class emailconfigurationSQL
  {
    public int id { get; set; }

    public byte[] @object { get; set; }
  }
}
