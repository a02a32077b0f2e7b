/*
 * Defines the console scheduler's command-line switches and groups them into two categories on the
 * shared CliSwitchCollection base. The constructor first registers a command-options category
 * holding the command switch. It then builds a scan category with domain credential, IP range,
 * port range, protocol toggle and scheduler ID switches. Each switch gets a short name, a long
 * name and help text. Internal properties keep references to the switches so code in this assembly
 * can reach them after construction.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Discover.ConsoleScheduler.Properties;

namespace SelsaRen.Discover.ConsoleScheduler.CLI
{
    public class ManageSwitchCollection : CliSwitchCollection
    {
        internal CliCategory CommandOptions { get; set; }
        internal CliMultiStringSwitch CommandName { get; set; }

        internal CliCategory Scan { get; set; }
        internal CliStringSwitch Scaning { get; set; }
        internal CliStringSwitch DomainLogin { get; set; }
        internal CliStringSwitch DomainName { get; set; }
        internal CliStringSwitch Password { get; set; }
        internal CliBooleanSwitch DomainScanEnabled { get; set; }
        internal CliStringSwitch IpRangeFrom { get; set; }
        internal CliStringSwitch IpRangeTo { get; set; }
        internal CliBooleanSwitch IpScanEnabled { get; set; }
        internal CliStringSwitch PortRangeFrom { get; set; }
        internal CliStringSwitch PortRangeTo { get; set; }
        internal CliBooleanSwitch PortRangeEnabled { get; set; }
        internal CliBooleanSwitch ScmScanEnabled { get; set; }
        internal CliBooleanSwitch SsrpScanEnabled { get; set; }
        internal CliBooleanSwitch WmiScanEnabled { get; set; }
        internal CliStringSwitch SchedulerID { get; set; }

        public ManageSwitchCollection() : base()
        {

            // The category key is nameof(CliStrings.CommandOptions), which is the literal text
            // "CommandOptions", while the display text comes from the resource string; the Scan
            // category below follows the same key/text split with a literal key.
            CommandOptions = AddCategory(nameof(CliStrings.CommandOptions), CliStrings.CommandOptions);
            CommandName = new CliMultiStringSwitch("c", "cmd", CliStrings.HelpCommand);
            CommandOptions.Add(CommandName);
            
            Scan = AddCategory("Scan", CliStrings.Scann);
            Scaning = new CliStringSwitch("s", "scn", "Snaning process");
            DomainLogin = new CliStringSwitch("dln", "logname", CliStrings.DomainLogin);
            DomainName = new CliStringSwitch("dn", "domname", CliStrings.DomainName);
            Password = new CliStringSwitch("pass", "password", CliStrings.Password);
            // All five boolean switches in this block pass false as their last constructor
            // argument.
            DomainScanEnabled = new CliBooleanSwitch("dse", "domscn", CliStrings.DomainScanEnabled, false);
            IpRangeFrom = new CliStringSwitch("ipsf", "iprangefrom", CliStrings.IpRangeFrom);
            IpRangeTo = new CliStringSwitch("ipst", "iprangeto", CliStrings.IpRangeTo);
            IpScanEnabled = new CliBooleanSwitch("ipse", "ipscnen", CliStrings.IpScanEnabled, false);
            PortRangeFrom = new CliStringSwitch("prsf", "portscnf", CliStrings.PortRangeFrom);
            PortRangeTo = new CliStringSwitch("prst", "portscnt", CliStrings.PortRangeTo);
            PortRangeEnabled = new CliBooleanSwitch("prse", "portscnen", CliStrings.PortRangeEnabled, false);
            ScmScanEnabled = new CliBooleanSwitch("scm", "scmscn", CliStrings.ScmScanEnabled, false);
            SsrpScanEnabled = new CliBooleanSwitch("ssrp", "ssrpscn", CliStrings.SsrpScanEnabled, false);
            WmiScanEnabled = new CliBooleanSwitch("wmi", "wmiscn", CliStrings.WmiScanEnabled, false);
            SchedulerID = new CliStringSwitch("id", "ID", "Scheduler ID");

            // Adding to Scan happens only after every switch exists; the port switches are added
            // with the enable flag first, unlike their construction order.
            Scan.Add(DomainLogin);
            Scan.Add(DomainName);
            Scan.Add(Password);
            Scan.Add(DomainScanEnabled);
            Scan.Add(IpRangeFrom);
            Scan.Add(IpRangeTo);
            Scan.Add(IpScanEnabled);
            Scan.Add(PortRangeEnabled);
            Scan.Add(PortRangeFrom);
            Scan.Add(PortRangeTo);
            Scan.Add(ScmScanEnabled);
            Scan.Add(SsrpScanEnabled);
            Scan.Add(WmiScanEnabled);
            // Program reads args[3] as the scheduler ID when reporting a failure, so that lookup
            // depends on the ID value sitting at that argument position.
            Scan.Add(SchedulerID);
        }
    }
}
