using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
	/// <summary>
	/// The scripting class of each object type that the script metadata keeps.
	/// </summary>
	internal static class GeneralHelper
	{
		internal static readonly Dictionary<SqlTypes, SqlObjClass> TypeTransform = new Dictionary<SqlTypes, SqlObjClass>
		{
			{ SqlTypes.Function, SqlObjClass.Function },
			{ SqlTypes.View, SqlObjClass.View },
			{ SqlTypes.Table, SqlObjClass.Table },
			{ SqlTypes.Procedure, SqlObjClass.Procedure },
			{ SqlTypes.Role, SqlObjClass.Role },
			{ SqlTypes.Default, SqlObjClass.Default },
			{ SqlTypes.Rule, SqlObjClass.Rule },
			{ SqlTypes.Trigger, SqlObjClass.Trigger },
			{ SqlTypes.AppRole, SqlObjClass.AppRole },
			{ SqlTypes.DataType, SqlObjClass.DataType },
			{ SqlTypes.User, SqlObjClass.User },
			{ SqlTypes.Schema, SqlObjClass.Schema },
			{ SqlTypes.XmlSchemaCollection, SqlObjClass.XmlSchemaCollection },
			{ SqlTypes.FulltextCatalog, SqlObjClass.FulltextCatalog },
			{ SqlTypes.Synonym, SqlObjClass.Synonym },
			{ SqlTypes.Credential, SqlObjClass.Credential },
			{ SqlTypes.DdlTrigger, SqlObjClass.DDLTrigger },
			{ SqlTypes.PartitionFunction, SqlObjClass.PartitionFunction },
			{ SqlTypes.PartitionScheme, SqlObjClass.PartitionScheme },
			{ SqlTypes.Service, SqlObjClass.Service },
			{ SqlTypes.Route, SqlObjClass.Route },
			{ SqlTypes.Queue, SqlObjClass.Queue },
			{ SqlTypes.MessageType, SqlObjClass.MessageType },
			{ SqlTypes.Contract, SqlObjClass.Contract },
			{ SqlTypes.Assembly, SqlObjClass.Assembly },
			{ SqlTypes.FileGroup, SqlObjClass.FileGroup },
			{ SqlTypes.Certificate, SqlObjClass.Certificate },
			{ SqlTypes.EventNotification, SqlObjClass.EventNotification },
			{ SqlTypes.RemoteServiceBinding, SqlObjClass.RemoteServiceBinding },
			{ SqlTypes.SymmetricKey, SqlObjClass.SymmetricKey },
			{ SqlTypes.AsymmetricKey, SqlObjClass.AsymmetricKey },
			{ SqlTypes.FulltextStopList, SqlObjClass.FulltextStopList },
			{ SqlTypes.TableType, SqlObjClass.DataType },
			{ SqlTypes.Sequence, SqlObjClass.Sequence },
			{ SqlTypes.SearchPropertyList, SqlObjClass.SearchPropertyList },
			{ SqlTypes.ExternalDataSource, SqlObjClass.ExternalDataSource },
			{ SqlTypes.ExternalFileFormat, SqlObjClass.ExternalFileFormat },
		};
	}
}
