using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.WebForms.Reports.Options
{
	/// <summary>
	/// The central's reports handler (011's ReportsActor): the options of the console user a message names.
	/// </summary>
	public partial class UserOptionsData
	{
		public static UserOptionsData Load(string username)
		{
			var manager = SqlSettings.GetNewDbManager();
			manager.UserOptions.AppendFilter(uo => uo.UserName, EntitySetFilterConstants.Equal, username);
			var user_options_db = manager.UserOptions.FirstOrDefault();

			if (user_options_db == null)
			{
				var uo = GetDefaultUserOptions();
				uo.Save(username);
				return uo;
			}

			var uo_deserialized = user_options_db.Data.CryptoDeserialize<UserOptionsData>();
			if (string.IsNullOrWhiteSpace(uo_deserialized.QuickExportFormat))
			{
				uo_deserialized.QuickExportFormat = DEFAULT_QUICK_EXPORT_FORMAT;
			}

			return uo_deserialized;
		}

		public void Save(string username)
		{
			var manager = SqlSettings.GetNewDbManager();
			manager.UserOptions.AppendFilter(uo => uo.UserName, EntitySetFilterConstants.Equal, username);
			var user_options_db = manager.UserOptions.FirstOrDefault();

			if (user_options_db == null)
			{
				user_options_db = new UserOptionsEntity { Id = System.Guid.NewGuid(), UserName = username };
				manager.UserOptions.Add(user_options_db);
			}

			user_options_db.Data = this.CryptoSerialize();
			manager.Save();
		}

		public static ManagerContext GetManagerContext(string username)
		{
			return Load(username).GetManagerContextData();
		}

		public ManagerContext GetManagerContextData()
		{
			return new ManagerContext
			{
				ShowTimeAsUtc = ShowTimeAsUtc,
				DateTimeFormatString = DateTimeFormatString,
				CaseSensitive = CaseSensitiveSearch
			};
		}
	}
}
