/*
 * Server table row holding an integer id and its payload as raw bytes.
 */
namespace SelsaRen.Manage.CRD
{
  public class serverSQL
  {
    public int id { get; set; }

    public byte[] @object { get; set; }
  }
}
