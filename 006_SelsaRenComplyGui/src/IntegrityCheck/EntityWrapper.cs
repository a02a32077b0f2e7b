/*
 * Turns an integrity-check entity into strings for display. The hash, the detail text and the time
 * are computed once in the constructor. The id and the table name are read from the wrapped entity
 * each time they are asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Gui.IntegrityCheck
{
	public class EntityWrapper
	{
		public EntityWrapper(IBaseEntity entitySource)
		{
			EntitySource = entitySource;
			RowHash = StringValueConverter.GetObjectStringValue(entitySource.RowHash);
			RowDetail = GetDetailsRow(entitySource.GetShortListProperties());
			RowTime = entitySource.RowTime;
		}

		public IBaseEntity EntitySource { get; private set; }
		public object RowId{ get { return EntitySource.ObjectID; } }
		public string RowDetail { get; private set; }
		public string RowHash { get; private set; }
		public DateTimeOffset RowTime { get; private set; }
		public string Table { get { return EntitySource.TableName; } }
		
		/// <summary>
		/// Each value becomes one line; for example a field Name with value x yields "Name: x"
		/// followed by a newline.
		/// </summary>
		private string GetDetailsRow(List<SelsaRen.Comply.Shared.Security.ComplyValue> values)
		{
			StringBuilder sb = new StringBuilder();

			foreach (var item in values)
			{
				sb.Append(item.FieldName);
				sb.Append(": ");
				sb.Append(StringValueConverter.GetObjectStringValue(item.Value));

				sb.AppendLine();
			}

			return sb.ToString();
		}


	}
}
