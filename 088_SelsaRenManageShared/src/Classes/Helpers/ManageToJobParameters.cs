/*
 * Carries a connection string, a UI flag, job names and a Jobs value. The parameterless
 * constructor leaves JobName as an empty list, while the other takes the caller's list as given.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.Classes.Helpers
{
  public class ManageToJobParameters
  {
    public string ConnectionString { get; set; }
    public bool IsUI { get; set; }
    public List<string> JobName { get; set; } = new List<string>();
    public SelsaRen.Manage.Shared.Classes.Helpers.Jobs Job { get; set; }

    public ManageToJobParameters() { }
    public ManageToJobParameters(bool isUI, string connectionString, List<string> jobName, Jobs job)
    {
      IsUI = isUI;
      ConnectionString = connectionString;
      JobName = jobName;
      Job = job;
    }

  }
}
