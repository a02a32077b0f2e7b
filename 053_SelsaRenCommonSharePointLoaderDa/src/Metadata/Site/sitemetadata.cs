/*
 * Enumerations for site-level metadata: sandboxed code activation, external embedding, upgrade
 * status and type, custom action registration and scope, and user solution status. Each member has
 * an explicit value, so the numbers stay fixed whatever the member order.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum SandboxedCodeActivationCapabilities
    {
      /// <summary>
      /// Check starts at 1, so default(SandboxedCodeActivationCapabilities) is 0, which matches no
      /// named member.
      /// </summary>
      Check = 1,
      Disabled = 2,
      Enabled = 3,
    }

    public enum ScriptSafeExternalEmbedding
    {
      None = 0,
      AllowedDomains = 1,
      All = 2,
    }

    public enum SiteUpgradeStatus
    {
      None = 0,
      InProgress = 1,
      Failed = 2,
      Completed = 3,
    }

    public enum SiteUpgradeType
    {
      BuildUpgrade = 0,
      VersionUpgrade = 1,
    }

    public enum UserCustomActionRegistrationType
    {
      None = 0,
      List = 1,
      ContentType = 2,
      ProgId = 3,
      FileType = 4,
    }

    public enum UserCustomActionScope
    {
      Unknown = 0,
      Site = 1,
      Web = 2,
      List = 3,
    }

    public enum UserSolutionStatus
    {
      Deactivated = 0,
      Activated = 1,
      Disabled = 2,
      Installing = 3,
    }
}
