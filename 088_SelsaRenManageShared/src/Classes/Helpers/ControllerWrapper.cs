/*
 * Takes the Server, Project, ActiveRules and Options of a Controller when built and exposes them
 * as settable properties; assigning one here leaves the Controller unchanged.
 */
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Enforce.SqlServer;
using SelsaRen.Manage.Shared.Classes.Helpers;

namespace SelsaRen.Manage.Shared.Classes.Helpers
{
  /// <summary>
  /// Class used only for job.
  /// </summary>
  public class ControllerWrapper
  {

    public Server Server { get; set; }
    public EnforceProject Project { get; set; }
    public EnforceRulePrincipals ActiveRules { get; set; }
    public Options Options { get; set; }

    public ControllerWrapper(Controller cont)
    {
      this.Server = cont.Server;
      this.Project = cont.Project;
      this.ActiveRules = cont.ActiveRules;
      this.Options = cont.Options;
    }

  }
}
