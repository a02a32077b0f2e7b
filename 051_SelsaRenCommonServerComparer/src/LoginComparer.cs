/*
 * Compares one login across the master and target servers. It returns null, and so no entry, when
 * both sides are null, or when IgnoreSystemObjects is set and either side is a system login.
 * Otherwise the base comparison builds the entry and it is tagged LOGIN. On an Equal result the
 * role and credential links are compared as linked collections, text fields go through
 * CompareString with the options, plain values go through CompareProps, and the Sid goes through
 * CompareBytes.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Exceptions;

namespace SelsaRen.Common.ServerComparer
{
    public class LoginComparer : BaseComparer<Login>
    {
        public override ComparedObject CompareObjects(Login master, Login target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            if (options.IgnoreSystemObjects)
            {
                // One side is enough: if the master login is a system object and the target login
                // of the same pair is not, the pair is still dropped rather than reported.
                if ((master != null && master.IsSystemObject) ||
                    (target != null && target.IsSystemObject))
                {
                    return null;
                }
            }

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.LOGIN;

            // Property checks run only when both sides are present.
            if (obj.Result == ComparisonResult.Equal)
            {
                CompareSqlObjectLinksCollection<ServerRole, ServerRoleCollection>(nameof(Login.Roles), obj, options);

                CompareString(nameof(Login.AsymmetricKey), obj, options);
                CompareString(nameof(Login.Certificate), obj, options);
                CompareProps(nameof(Login.CreateDate), obj);
                CompareString(nameof(Login.Credential), obj, options);
                CompareSqlObjectLinksCollection<Credential, CredentialCollection>(nameof(Login.Credentials), obj, options);
                CompareProps(nameof(Login.DateLastModified), obj);
                CompareString(nameof(Login.DefaultDatabase), obj, options);
                CompareProps(nameof(Login.DenyWindowsLogin), obj);
                CompareProps(nameof(Login.HasAccess), obj);
                CompareProps(nameof(Login.ID), obj);
                CompareProps(nameof(Login.IsDisabled), obj);
                CompareProps(nameof(Login.IsLocked), obj);
                CompareProps(nameof(Login.IsPasswordExpired), obj);
                // IsSystemObject is still compared, but when IgnoreSystemObjects is set, both
                // logins that reach this point are non-system.
                CompareProps(nameof(Login.IsSystemObject), obj);
                CompareString(nameof(Login.Language), obj, options);
                CompareString(nameof(Login.LanguageAlias), obj, options);
                CompareProps(nameof(Login.LoginType), obj);
                CompareProps(nameof(Login.MustChangePassword), obj);
                CompareProps(nameof(Login.PasswordExpirationEnabled), obj);
                CompareProps(nameof(Login.PasswordHashAlgorithm), obj);
                CompareProps(nameof(Login.PasswordPolicyEnforced), obj);
                // Sid is the only property in these comparers passed to CompareBytes.
                CompareBytes(nameof(Login.Sid), obj);
                CompareProps(nameof(Login.WindowsLoginAccessType), obj);
                CompareString(nameof(Login.Name), obj, options);

            }
            return obj;
        }
    }
}
