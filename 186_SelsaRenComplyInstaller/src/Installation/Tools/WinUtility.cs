/*
 * Grants a named user right or privilege to a Windows account through the LSA policy API. SetRight
 * resolves the account name to a SID with LookupAccountName, opens the local policy object, wraps
 * the right's name in an LSA_UNICODE_STRING and passes it to LsaAddAccountRights. NTSTATUS results
 * are converted with LsaNtStatusToWinError, so the caller receives a Win32 error code in which 0
 * means success. GetPrivilageTypeName maps the PrivilegeType enum to the right names that the API
 * expects.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SelsaRen.Comply.Installer.Installation.Tools
{
    /// <summary>
    /// Privileges
    /// </summary>
    public class WinUtility
    {
        #region Private Items

        /// <summary>
        /// Access bits for LsaOpenPolicy. SetRight ORs all thirteen of them, and since they run
        /// from 0x1 to 0x1000 the result is 0x1FFF.
        /// </summary>
        private enum LSA_AccessPolicy : long
        {
            POLICY_VIEW_LOCAL_INFORMATION = 0x00000001L,
            POLICY_VIEW_AUDIT_INFORMATION = 0x00000002L,
            POLICY_GET_PRIVATE_INFORMATION = 0x00000004L,
            POLICY_TRUST_ADMIN = 0x00000008L,
            POLICY_CREATE_ACCOUNT = 0x00000010L,
            POLICY_CREATE_SECRET = 0x00000020L,
            POLICY_CREATE_PRIVILEGE = 0x00000040L,
            POLICY_SET_DEFAULT_QUOTA_LIMITS = 0x00000080L,
            POLICY_SET_AUDIT_REQUIREMENTS = 0x00000100L,
            POLICY_AUDIT_LOG_ADMIN = 0x00000200L,
            POLICY_SERVER_ADMIN = 0x00000400L,
            POLICY_LOOKUP_NAMES = 0x00000800L,
            POLICY_NOTIFICATION = 0x00001000L
        }

        /// <summary>
        /// Laid out sequentially to match the native structure that LsaOpenPolicy takes; SetRight
        /// passes it with every field set to zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public LSA_UNICODE_STRING ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// Counted string used by LSA. Length and MaximumLength are byte counts, not character
        /// counts, and Length excludes the terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct LSA_UNICODE_STRING
        {
            public UInt16 Length;
            public UInt16 MaximumLength;
            public IntPtr Buffer;
        }

        [DllImport("advapi32.dll", PreserveSig = true)]
        private static extern UInt32 LsaOpenPolicy(
            ref LSA_UNICODE_STRING SystemName,
            ref LSA_OBJECT_ATTRIBUTES ObjectAttributes,
            int DesiredAccess,
            out IntPtr PolicyHandle
        );

        [DllImport("advapi32.dll", PreserveSig = true, SetLastError = true)]
        private static extern UInt32 LsaAddAccountRights(
            IntPtr PolicyHandle,
            IntPtr AccountSid,
            LSA_UNICODE_STRING[] UserRights,
            uint CountOfRights
        );

        [DllImport("advapi32")]
        public static extern void FreeSid(IntPtr pSid);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LookupAccountName(
            string lpSystemName,
            string lpAccountName,
            IntPtr psid,
            ref int cbSid,
            StringBuilder domainName,
            ref int cbdomainLength,
            ref int use);

        [DllImport("advapi32.dll", PreserveSig = true)]
        private static extern Int64 LsaClose(IntPtr ObjectHandle);

        [DllImport("kernel32.dll")]
        private static extern Int32 GetLastError();

        [DllImport("advapi32.dll", PreserveSig = true)]
        private static extern UInt32 LsaNtStatusToWinError(UInt32 status);

        #endregion

        #region Privilage functions

        /// <summary>
        /// Sets privilege for account 
        /// </summary>
        public static long SetRight(string accountName, PrivilegeType privilege)
        {
            LogHelper.Log("Setting privilege {0} for account {1}", privilege, accountName);
            // Stays 0 only if opening the policy and adding the right both succeed; otherwise it
            // holds the Win32 code of the step that failed.
            long winErrorCode = 0;

            IntPtr sid = IntPtr.Zero;
            int sidSize = 0;
            StringBuilder domainName = new StringBuilder();
            int nameSize = 0;
            int accountType = 0;

            // This first call uses a zero-size null buffer. It is expected to fail and only
            // reports the SID and domain buffer sizes that the second call needs.
            LookupAccountName(string.Empty, accountName, sid, ref sidSize, domainName, ref nameSize, ref accountType);
            domainName = new StringBuilder(nameSize);
            sid = Marshal.AllocHGlobal(sidSize);

            // If the lookup fails here, for example because the name cannot be resolved, the
            // lookup's Win32 error is returned directly.
            if (!LookupAccountName(string.Empty, accountName, sid, ref sidSize, domainName, ref nameSize, ref accountType))
            {
                return GetLastError();
            }

            // An empty system name with a null buffer selects the policy of the local machine.
            LSA_UNICODE_STRING systemName = new LSA_UNICODE_STRING();
            int access = (int)(LSA_AccessPolicy.POLICY_AUDIT_LOG_ADMIN |
                LSA_AccessPolicy.POLICY_CREATE_ACCOUNT |
                LSA_AccessPolicy.POLICY_CREATE_PRIVILEGE |
                LSA_AccessPolicy.POLICY_CREATE_SECRET |
                LSA_AccessPolicy.POLICY_GET_PRIVATE_INFORMATION |
                LSA_AccessPolicy.POLICY_LOOKUP_NAMES |
                LSA_AccessPolicy.POLICY_NOTIFICATION |
                LSA_AccessPolicy.POLICY_SERVER_ADMIN |
                LSA_AccessPolicy.POLICY_SET_AUDIT_REQUIREMENTS |
                LSA_AccessPolicy.POLICY_SET_DEFAULT_QUOTA_LIMITS |
                LSA_AccessPolicy.POLICY_TRUST_ADMIN |
                LSA_AccessPolicy.POLICY_VIEW_AUDIT_INFORMATION |
                LSA_AccessPolicy.POLICY_VIEW_LOCAL_INFORMATION);

            IntPtr policyHandle = IntPtr.Zero;
            LSA_OBJECT_ATTRIBUTES objectAttributes = new LSA_OBJECT_ATTRIBUTES();
            // LsaOpenPolicy takes a zeroed attributes structure, so each field is set explicitly
            // to zero.
            objectAttributes.Length = 0;
            objectAttributes.RootDirectory = IntPtr.Zero;
            objectAttributes.Attributes = 0;
            objectAttributes.SecurityDescriptor = IntPtr.Zero;
            objectAttributes.SecurityQualityOfService = IntPtr.Zero;

            //
            // Opens the policy on a local system
            //
            UInt32 ret = LsaOpenPolicy(ref systemName, ref objectAttributes, access, out policyHandle);
            winErrorCode = LsaNtStatusToWinError(ret);

            // The right is only added when the policy opened; otherwise the converted
            // LsaOpenPolicy status is returned.
            if (winErrorCode == 0)
            {
                //
                // Setting privilege
                //
                LSA_UNICODE_STRING[] userRights = new LSA_UNICODE_STRING[1];
                userRights[0] = new LSA_UNICODE_STRING();

                string typeName = GetPrivilageTypeName(privilege);
                userRights[0].Buffer = Marshal.StringToHGlobalUni(typeName);
                // For "SeServiceLogonRight", which has 19 characters, Length is 38 bytes and
                // MaximumLength is 40, leaving room for the terminator that StringToHGlobalUni
                // writes.
                userRights[0].Length = (ushort)(typeName.Length * sizeof(char));
                userRights[0].MaximumLength = (ushort)((typeName.Length + 1) * sizeof(char));

                // Add privilege for account
                UInt32 status = LsaAddAccountRights(policyHandle, sid, userRights, 1);
                winErrorCode = LsaNtStatusToWinError(status);
                // A nonzero code from adding the right is returned to the caller unchanged.
                if (winErrorCode == 0)
                {
                    LsaClose(policyHandle);
                }
            }

            Marshal.FreeHGlobal(sid);

            return winErrorCode;
        }

        /// <summary>
        /// Returns Privilage type Name
        /// </summary>
        /// <returns>Returns Privilage type Name</returns>
        private static String GetPrivilageTypeName(PrivilegeType type)
        {
            // The strings are the Windows names of these rights. SeDebugName maps to
            // SeDebugPrivilege and SeTcbName to SeTcbPrivilege, so enum names and returned names
            // do not always match. Any value not listed throws ArgumentException, and SetRight
            // does not catch it.
            switch (type)
            {
                case PrivilegeType.SeDebugName:
                    {
                        return "SeDebugPrivilege";
                    }
                case PrivilegeType.SeServiceLogonRight:
                    {
                        return "SeServiceLogonRight";
                    }
                case PrivilegeType.SeSystemtimePrivilege:
                    {
                        return "SeSystemtimePrivilege";
                    }
                case PrivilegeType.SeTcbName:
                    {
                        return "SeTcbPrivilege";
                    }
                case PrivilegeType.SeBatchLogonRight:
                    {
                        return "SeBatchLogonRight";
                    }
                default:
                    {
                        throw new ArgumentException("type");
                    }
            }
        }

        #endregion
    }
}
