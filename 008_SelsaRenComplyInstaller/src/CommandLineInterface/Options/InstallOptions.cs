/*
 * Turns the "Install" verb's command-line options into validated installer settings. Validate
 * checks the raw options first: component names, then service path and port, then required
 * parameters in silent mode. ValidateBaseViewModel runs the view model's checks for each selected
 * component. GetInstallerOptions copies the values onto the InstallerOptions built by the base
 * class. Every selection test reads ProductComponents, which parses Components again on each
 * access. Both validators reset and then fill the shared ValidationErrors list, so a caller that
 * gets false reads that list for the reasons.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using CommandLine;
using CommandLine.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Installer.CommandLineInterface.Options
{
    [CommandLine.Verb("Install", HelpText = "Install components.")]
    public class InstallOptions : BaseOptions
    {
        /// <summary>
        /// The ':' separator makes the parser split one argument into several names, so
        /// "Central:Auditing" gives two entries.
        /// </summary>
        [Option(Separator = ':', HelpText = "List of components in form \"comp1:comp2:comp3\" etc.")]
        public IEnumerable<string> Components { get; set; }

        [Option(HelpText = "Service path (without filename).")]
        public string ServicePath { get; set; }

        [Option(HelpText = "When installing CRD (Central instance), defines if targeted SQL Server instance should be audited.")]
        public bool AuditCentralInstance { get; set; }

        [Option(HelpText = "Central instance port.")]
        public int CentralInstancePort { get; set; }
        
        [Option(HelpText = "Target SQL Server instance name for installing CRD.")]
        public string FullInstanceNameCrd { get; set; }

        [Option(HelpText = "Username for target SQL Server instance for installing CRD.")]
        public string UsernameCrd { get; set; }

        [Option(HelpText = "Password for target SQL Server instance for installing CRD.")]
        public string PasswordCrd { get; set; }

        [Option(HelpText = "Service credentials - username.")]
        public string ServiceCredentialsUsername { get; set; }

        [Option(HelpText = "Service credentials - password.")]
        public string ServiceCredentialsPassword { get; set; }

        [Option(HelpText = "Create login for service credentials on all local SQL Server instances.")]
        public bool CreateSqlLoginForServiceCredentials { get; set; }

        [Option(HelpText = "Processor data folder.")]
        public string DataFolder { get; set; }

        [Option(HelpText = "Web Reports credentials - username.")]
        public string WebConsoleCredentialsUsername { get; set; }

        [Option(HelpText = "Web Reports credentials - password.")]
        public string WebConsoleCredentialsPassword { get; set; }

        [Option(HelpText = "Hostname or IP address (without port number) where Central instance is installed.")]
        public string CentralInstanceAddress { get; set; }

        public InstallOptions()
        {
            // This is the default port, kept unless something assigns another value. Validate
            // rejects zero or negative values when Central or Auditing is selected.
            CentralInstancePort = 64561;
        }

        /// <summary>
        /// Built anew on every read. Each entry keeps only the text after its last backslash before
        /// EnumHelper.ToEnum converts it, so "Setup\Central" becomes Central.
        /// </summary>
        public List<ProductComponents> ProductComponents
        {
            get
            {
                return Components
                    .Select(c => EnumHelper.ToEnum<ProductComponents>(c.Split('\\').LastOrDefault()))
                    .ToList();
            }
        }

        public bool IsCentralSelected
        {
            get { return ProductComponents.Contains(Installation.Enums.ProductComponents.Central); }
        }

        public bool IsWebConsoleSelected
        {
            get { return ProductComponents.Contains(Installation.Enums.ProductComponents.WebConsole); }
        }

        public bool IsAuditingSelected
        {
            get { return ProductComponents.Contains(Installation.Enums.ProductComponents.Auditing); }
        }

        public bool IsComponentStringValid(string componentName)
        {
            var availableComponents = Enum.GetNames(typeof(ProductComponents));
            // Compares only the last backslash-separated segment with the enum member names,
            // ignoring case, so "x\auditing" passes while "Audit" does not.
            return availableComponents.Any(n => string.Compare(n, componentName.Split('\\').LastOrDefault(), StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        public override bool Validate()
        {
            // A fresh list on each call means errors from an earlier validation never carry over.
            ValidationErrors = new List<string>();

            if (Components == null || Components.Count() == 0)
            {
                ValidationErrors.Add("At least one component must be specified with --Components option.");
                return false;
            }

            foreach (var c in Components)
            {
                if (!IsComponentStringValid(c))
                {
                    ValidationErrors.Add(
                        "Component name \"{0}\" is unrecognized.".With(c));
                }
            }

            // Returning here, before any Is...Selected check, means ProductComponents only ever
            // converts names that matched an enum member.
            if (ValidationErrors.Any()) return false;

            if (IsCentralSelected || IsAuditingSelected)
            {
                if (String.IsNullOrEmpty(ServicePath))
                {
                    ValidationErrors.Add(
                        "When central or auditing instance is being installed, --ServicePath is required.");
                }

                if (CentralInstancePort <= 0)
                {
                    ValidationErrors.Add("Central instance port must be greater than zero.");
                }
            }

            // Extra checks from silent installation parameter file
            if (IsSilent)
            {
                if (IsCentralSelected)
                {
                    ValidateCrdConnectionOptions();
                }

                if (IsWebConsoleSelected)
                {
                    ValidateCrdConnectionOptions();

                    // 5. <WEB BROWSE USERNAME> (CheckSilentParameter)
                    CheckSilentModeParameter((o => o.WebConsoleCredentialsUsername));

                    // 6. <WEB BROWSE PASS> (CheckSilentParameter)
                    CheckSilentModeParameter((o => o.WebConsoleCredentialsPassword));
                }

                if (IsAuditingSelected)
                {
                    // 13. <WBUSINESS LOGIC ADDRESS> (CheckSilentParameter)
                    CheckSilentModeParameter(o => o.CentralInstanceAddress);
                }

                if (IsCentralSelected || IsAuditingSelected)
                {
                    // 11. <EXISTING SERVICE ACCOUNT NAME> (CheckSilentParameter)
                    CheckSilentModeParameter(o => o.ServiceCredentialsUsername);
                    // For example, "NT AUTHORITY\Network Service" or "Network Service" needs no
                    // password. "CORP\svc" with a blank password adds this error. A blank username
                    // was already reported by the check above.
                    if (!DomainCredentials.IsUsernameNetworkService(ServiceCredentialsUsername) &&
                        !ServiceCredentialsUsername.IsNullOrWhiteSpace() &&
                        ServiceCredentialsPassword.IsNullOrWhiteSpace())
                    {
                        ValidationErrors.Add("In silent mode, ServiceCredentialPassword is required when ServiceCredentialsUsername is set to username other than \"{0}\" account, and it was set to \"{1}\""
                            .With(DomainCredentials.GetNetworkServiceUsername(), ServiceCredentialsUsername));
                    }
                }
            }

            // The silent-mode checks add to the list instead of returning early, so one call
            // reports every missing parameter.
            return ValidationErrors.Count == 0;
        }

        /// <summary>
        /// Rejects a username without a password, or a password without a username. Leaving both
        /// blank means Windows Authentication, which UpdateSessionParameters then keeps by leaving
        /// TrustedConnection set.
        /// </summary>
        private void ValidateCrdConnectionOptions()
        {
            // 9. <AUDIT DATABASE SERVER\INSTANCE> (CheckSilentParameter)
            CheckSilentModeParameter(o=>o.FullInstanceNameCrd);

            // 10. <AUDIT DB CONNECTION USERNAME> (CheckSilentParameter)
            // 11. <AUDIT DB CONNECTION PASSWORD> (CheckSilentParameter)
            if ((!UsernameCrd.IsNullOrWhiteSpace() && PasswordCrd.IsNullOrWhiteSpace())
                || (UsernameCrd.IsNullOrWhiteSpace() && !PasswordCrd.IsNullOrWhiteSpace()))
            {
                ValidationErrors.Add("In silent mode, if username is specified, the password must be too, and vice versa. To use Windows Authentication, leave both blank.");
            }
        }

        private void CheckSilentModeParameter(Expression<Func<InstallOptions, string>> propertyExpression)
        {
            // The property name comes from the expression itself, so the message names the exact
            // option. The compiled expression then reads that property's current value from this
            // instance.
            var propertyName = Meta.GetName(propertyExpression);
            var propertyValue = propertyExpression.Compile().Invoke(this);
            if (propertyValue.IsNullOrWhiteSpace())
            {
                ValidationErrors.Add("In silent mode parameter {0} is required.".With(propertyName));
            }
        }

        /// <summary>
        /// This second validation stage runs against a view model rather than the raw options. Each
        /// check returns an error string, which is blank when the check passes.
        /// </summary>
        public override bool ValidateBaseViewModel(BaseViewModel baseViewModel)
        {
            ValidationErrors = new List<string>();

            if (IsCentralSelected)
            {
                CheckFunction(baseViewModel.ValidateLogin);
                // The SQL Server version check is skipped whenever an error is already recorded,
                // and at this point that error can only come from ValidateLogin.
                if (!ValidationErrors.Any())
                {
                    CheckFunction(baseViewModel.ValidateSqlServerVersion);
                }
                CheckFunction(() => baseViewModel.ValidateFolderPath(baseViewModel.InstallerOptions.DataFolder));
            }

            if (IsWebConsoleSelected)
            {
                CheckFunction(baseViewModel.ValidateLogin);
                CheckFunction(baseViewModel.ValidateWebCredentials);

                // When Central is installed in the same run, the CRD check is skipped. Only Web
                // Console on its own validates an existing CRD.
                if (!IsCentralSelected)
                {
                    CheckFunction(baseViewModel.ValidateCrd);
                }
            }

            if (IsCentralSelected || IsAuditingSelected)
            {
                CheckFunction(baseViewModel.ValidateCredentials);
            }

            if(IsAuditingSelected)
            {
                CheckFunction(baseViewModel.ValidateCaAddress);
            }
            return ValidationErrors.Count == 0;
        }

        /// <summary>
        /// Adds the returned message only when it contains non-whitespace text; null or blank
        /// counts as success.
        /// </summary>
        private void CheckFunction(Func<string> func)
        {
            var result = func.Invoke();
            if (!result.IsNullOrWhiteSpace())
            {
                ValidationErrors.Add(result);
            }
        }

        public override InstallerOptions GetInstallerOptions()
        {
            var options = base.GetInstallerOptions();

            // Each selected component adds its flag and each unselected one adds 0. For example,
            // Central plus Auditing gives InstallCentral | InstallAuditing.
            options.InstallType =
                (IsCentralSelected ? InstallType.InstallCentral : 0) |
                (IsWebConsoleSelected ? InstallType.InstallWebConsole : 0) |
                (IsAuditingSelected ? InstallType.InstallAuditing : 0);

            options.ServicePath = ServicePath;

            // Outside silent mode, only the install type and service path come from these options;
            // everything else stays as the base class produced it.
            if (IsSilent)
            {
                if (IsCentralSelected)
                {
                    UpdateSessionParameters(options);
                    // Central and Auditing both write the same CentralInstancePort, so selecting
                    // both still gives one value.
                    options.CentralInstancePort = CentralInstancePort;
                    options.AuditCentralComplyInstance = AuditCentralInstance;

                    UpdateServiceCredentials(options);

                    // A blank DataFolder leaves the value from the base options unchanged.
                    if (!DataFolder.IsNullOrWhiteSpace())
                    {
                        options.DataFolder = DataFolder;
                    }
                }

                if (IsWebConsoleSelected)
                {
                    options.Web.Username = WebConsoleCredentialsUsername;
                    options.Web.Password = WebConsoleCredentialsPassword;

                    // Web Console shares the CRD session settings with Central, so when both are
                    // selected the same values are written twice.
                    UpdateSessionParameters(options);
                }

                if (IsAuditingSelected)
                {
                    options.CentralComplyInstanceAddress = CentralInstanceAddress;
                    options.CentralInstancePort = CentralInstancePort;

                    UpdateServiceCredentials(options);

                    if (!DataFolder.IsNullOrWhiteSpace())
                    {
                        options.DataFolder = DataFolder;
                    }
                }
            }

            return options;
        }

        /// <summary>
        /// The session always targets master on the CRD instance. SQL authentication replaces
        /// Windows Authentication only when both username and password are non-blank, so "sa" with
        /// a blank password still gives a trusted connection.
        /// </summary>
        private void UpdateSessionParameters(InstallerOptions options)
        {
            options.Session.ServerName = FullInstanceNameCrd;
            options.Session.DatabaseName = "master";
            options.Session.TrustedConnection = true;

            if (!UsernameCrd.IsNullOrWhiteSpace() && !PasswordCrd.IsNullOrWhiteSpace())
            {
                options.Session.Login = UsernameCrd;
                options.Session.Password = PasswordCrd;
                options.Session.TrustedConnection = false;
            }
        }
        
        /// <summary>
        /// For a blank or Network Service username, options.Credentials is left untouched, so the
        /// credentials from the base options stay in effect.
        /// </summary>
        private void UpdateServiceCredentials(InstallerOptions options)
        {
            if (!DomainCredentials.IsUsernameNetworkService(ServiceCredentialsUsername) &&
                    !ServiceCredentialsUsername.IsNullOrWhiteSpace() &&
                    !ServiceCredentialsUsername.IsNullOrWhiteSpace())
            {
                var credentials = new DomainCredentials();
                credentials.AccountType = DomainCredentials.AccountTypes.AccountOther;
                credentials.Domain = string.Empty;
                credentials.Username = ServiceCredentialsUsername;
                credentials.Password = ServiceCredentialsPassword;
                // Copies the --CreateSqlLoginForServiceCredentials flag, replacing the true that
                // the DomainCredentials constructor sets by default.
                credentials.CreateSqlLogin = CreateSqlLoginForServiceCredentials;

                options.Credentials = credentials;
            }
        }
    }
}
