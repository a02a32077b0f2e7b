using System.Windows.Forms;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Forms;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.SSASLoader;
using SelsaRen.Common.SSISLoader;
using SelsaRen.Common.TableauAPI.UI;

namespace SelsaRen.Common.Documenter.Classes.Options
{
}
