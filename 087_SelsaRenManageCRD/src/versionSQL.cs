/*
 * Version table row storing the application version as an integer beside its id.
 */
namespace SelsaRen.Manage.CRD
{
  public class versionSQL
  {
    public int id { get; set; }

    public int app_version { get; set; }
  }
}
