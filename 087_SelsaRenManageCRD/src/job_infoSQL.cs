/*
 * Job information row: a key, machine address, SQL Server instance text and a byte payload.
 */
namespace SelsaRen.Manage.CRD
{
  public class job_infoSQL
  {
    public int Id { get; set; }

    public string machine_address { get; set; }

    public string sql_server_instance { get; set; }

    public byte[] @object { get; set; }
  }
}
