/*
 * Identifies an audited instance by a name plus a central flag. Equality and hashing both use the
 * same "Name.IsCentral" text compared without regard to case, so ids that are equal also hash
 * alike. The id can be turned into auditing or before/after communication ids, and it resolves a
 * per-instance folder under the audit file system's default folder, creating that folder on disk.
 */
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Common.Logging;
using System;
using System.IO;

namespace SelsaRen.Audit
{
    public class InstanceId
    {
        public InstanceId()
        {
        }

        public InstanceId(InstanceName fullInstance, bool isCentral = false) : this()
        {
            Name = fullInstance;
            IsCentral = isCentral;
        }

        public bool IsCentral { get; set; }

        public InstanceName Name { get; set; }

        public static bool operator !=(InstanceId a, InstanceId b)
        {
            return (!(a == b));
        }

        /// <summary>
        /// ReferenceEquals does the null checks here because using == inside this operator would
        /// call the operator again.
        /// </summary>
        public static bool operator ==(InstanceId a, InstanceId b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public CommunicationId AsAuditingClientId()
        {
            return new AuditingCommunicationId(Name);
        }

        public CommunicationId AsBeforeAfterClientId()
        {
            return new BeforeAfterCommunicationId(Name);
        }

        public InstanceId Clone()
        {
            return new InstanceId(Name, IsCentral);
        }

        public override bool Equals(object obj)
        {
            var other = obj as InstanceId;

            if (other == null)
            {
                return false;
            }

            // For example, Name "Db1" that is not central gives "Db1.False", which matches
            // "db1.false" from another id.
            var thisCaptureClientId = string.Format("{0}.{1}", Name, IsCentral);

            var otherCaptureClientId = string.Format("{0}.{1}", other.Name, other.IsCentral);

            return thisCaptureClientId.Equals(otherCaptureClientId, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Lower-casing with the invariant culture keeps the hash consistent with the
            // case-insensitive comparison in Equals.
            return string.Format("{0}.{1}", Name, IsCentral).ToLowerInvariant().GetHashCode();
        }

        public string GetInternalFolder(string subFolder = null)
        {
            var lb_dir = Path.Combine( AuditFileSystem.DefaultFolder, AuditFileSystem.GetInstanceSubFolderPart(this));

            // A subfolder with an extension is only logged. The path is still combined and created
            // as a directory.
            if (Path.HasExtension(subFolder))
            {
                Logger.Error("GetInternalFolder expects a relative directory path, not a relative filename path: {0}", subFolder);
            }

            if (!string.IsNullOrWhiteSpace(subFolder))
            {
                lb_dir = Path.Combine(lb_dir, subFolder);
            }

            // Because the directory is created on every call, callers always get back a folder
            // that exists.
            IOHelper.EnsureDirectoryExists(lb_dir);

            return lb_dir;
        }

        public override string ToString()
        {
            return string.Format("{0}\\{1}", Name, IsCentral);
        }
    }
}
