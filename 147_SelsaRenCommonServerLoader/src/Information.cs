/*
 * Exposes the server information of a SQL Server instance, taken either from a live SMO
 * Information object or from a saved XML snapshot, and writes it back out as XML. Every property
 * getter first calls InternalLoad with the shared snapshot reader. When a reader is present, all
 * snapshot attributes are read once and the value comes from
 * XmlSerializationHelper.GetPropertyCached. Otherwise the getter reads the wrapped SMO object
 * through GetProperty or, for instance name, service name and full version string, runs a T-SQL
 * query on its connection. FromXml must run before the snapshot path can be used, because it is
 * what stores the reader. ToXml goes through the same getters, so it works in both modes.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Class that represents the Information SMO object.
	/// </summary>
    public class Information : SqlObject<Microsoft.SqlServer.Management.Smo.Information>, ISqlObject
    {
        /// <summary>
        /// Wraps an SMO object already obtained from a live server, with the parent that links it
        /// into its owner's tree. The public parameterless constructor passes null for both
        /// instead, leaving an object whose snapshot path is used only once FromXml supplies a
        /// reader.
        /// </summary>
        internal Information(Microsoft.SqlServer.Management.Smo.Information OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

		/// <summary>
		/// Creates a new Information object.
		/// </summary>
        public Information()
            : base(null, null)
        {
        }

        /// <summary>
        /// ビルド時の CLR バージョン
        /// </summary>
		public System.Version	BuildClrVersion
		{
			// Pattern shared by every getter below: InternalLoad returns true only when a snapshot
			// reader is set, and on its first such call reads every attribute at once; later calls
			// skip the reads because m_loaded is already set. The property name passed as a string
			// must match the attribute name used by ToXml and InternalLoad.
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Snapshot path: the value is looked up by the attribute name
					// "BuildClrVersion" with SnapOptions.OptionsTemplateLazyLoad, the same options
					// every getter uses, not the options handed to FromXml.
					return XmlSerializationHelper.GetPropertyCached<System.Version>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BuildClrVersion", true);
				}

				// Live path, taken when no reader is set: GetProperty applies the selector to the
				// wrapped SMO Information object.
				return GetProperty<System.Version>(x => x.BuildClrVersion);
			}
		}

        /// <summary>
        /// ビルド時の CLR バージョン (文字列)
        /// </summary>
		public string	BuildClrVersionString
		{
			// The string form is stored as its own attribute, separate from BuildClrVersion, so
			// neither value is derived from the other when read back.
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BuildClrVersionString", true);
				}

				return GetProperty<string>(x => x.BuildClrVersionString);
			}
		}

        /// <summary>
        /// ビルド番号
        /// </summary>
		public int	BuildNumber
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BuildNumber", true);
				}

				return GetProperty<int>(x => x.BuildNumber);
			}
		}

        /// <summary>
        /// 照合順序名
        /// </summary>
		public string	Collation
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation", true);
				}

				return GetProperty<string>(x => x.Collation);
			}
		}

        /// <summary>
        /// 照合順序の LCID
        /// </summary>
		public int	CollationID
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CollationID", true);
				}

				return GetProperty<int>(x => x.CollationID);
			}
		}

        /// <summary>
        /// 比較スタイル
        /// </summary>
		public int	ComparisonStyle
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ComparisonStyle", true);
				}

				return GetProperty<int>(x => x.ComparisonStyle);
			}
		}

        /// <summary>
        /// SQL Server がインストールされているコンピュータ
        /// </summary>
		public string	ComputerNamePhysicalNetBIOS
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ComputerNamePhysicalNetBIOS", true);
				}

				return GetProperty<string>(x => x.ComputerNamePhysicalNetBIOS);
			}
		}

        /// <summary>
        /// エディション
        /// </summary>
        public string Edition
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // InstanceName and ServiceName also read Edition on their live path to choose
                    // which query to run, so a change to what this returns changes those two as
                    // well.
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Edition", true);
                }

                return GetProperty<string>(x => x.Edition);
            }
        }

        /// <summary>
        /// エンジンエディション
        /// </summary>
		public Edition EngineEdition
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Here Edition in the type argument names the SMO Edition enum, not this
					// class's string property of the same name, because a type argument is
					// resolved only among types; the live path below spells out the full name.
					return XmlSerializationHelper.GetPropertyCached<Edition>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EngineEdition", true);
				}

				return GetProperty<Microsoft.SqlServer.Management.Smo.Edition>(x => x.EngineEdition);
			}
		}

        /// <summary>
        /// エラーログのパス
        /// </summary>
		public string	ErrorLogPath
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ErrorLogPath", true);
				}

				return GetProperty<string>(x => x.ErrorLogPath);
			}
		}

        /// <summary>
        /// SQL Server が開始される NetBIOS ネームの完全修飾名
        /// </summary>
		public string	FullyQualifiedNetName
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullyQualifiedNetName", true);
				}

				return GetProperty<string>(x => x.FullyQualifiedNetName);
			}
		}

        /// <summary>
        /// インスタンス名
        /// </summary>
		public string	InstanceName
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "InstanceName", true);
				}

				// Live path only: the edition text is lower-cased and searched for "azure". So an
				// edition of "SQL Azure" becomes "sql azure" and takes the @@SERVERNAME query,
				// while any other edition asks SERVERPROPERTY('InstanceName'). The Edition read
				// here also goes through the live object, since the reader is absent.
				if (Edition.ToLower().Contains("azure"))
					return GetProperty<string>(x => x.ExecutionManager.ConnectionContext.ExecuteScalar("SELECT  @@SERVERNAME").ToString());

				// Reached only when the edition text lacks "azure"; like the Azure branch, the
				// query runs on the wrapped object's connection and its scalar result is turned
				// into text with ToString.
				return GetProperty<string>(x => x.ExecutionManager.ConnectionContext.ExecuteScalar("select SERVERPROPERTY('InstanceName')").ToString());
			}
		}

        /// <summary>
        /// データも検索条件の大文字/小文字の区別の有無
        /// </summary>
		public bool	IsCaseSensitive
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsCaseSensitive", true);
				}

				return GetProperty<bool>(x => x.IsCaseSensitive);
			}
		}

        /// <summary>
        /// フェールオーバークラスタ
        /// </summary>
		public bool	IsClustered
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsClustered", true);
				}

				return GetProperty<bool>(x => x.IsClustered);
			}
		}

        /// <summary>
        /// 全文検索
        /// </summary>
		public bool	IsFullTextInstalled
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFullTextInstalled", true);
				}

				return GetProperty<bool>(x => x.IsFullTextInstalled);
			}
		}

        /// <summary>
        /// HADR (Always On Availability Groups)
        /// </summary>
		public bool	IsHadrEnabled
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsHadrEnabled", true);
				}

				return GetProperty<bool>(x => x.IsHadrEnabled);
			}
		}

        /// <summary>
        /// シングルユーザー
        /// </summary>
		public bool	IsSingleUser
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSingleUser", true);
				}

				return GetProperty<bool>(x => x.IsSingleUser);
			}
		}

        /// <summary>
        /// In-Memory のサポート
        /// </summary>
		public bool	IsXTPSupported
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsXTPSupported", true);
				}

				return GetProperty<bool>(x => x.IsXTPSupported);
			}
		}

        /// <summary>
        /// サーバーのデフォルトの言語の言語名
        /// </summary>
		public string	Language
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Language", true);
				}

				return GetProperty<string>(x => x.Language);
			}
		}

        /// <summary>
        /// マスタートランザクションログファイルへのパス
        /// </summary>
		public string	MasterDBLogPath
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MasterDBLogPath", true);
				}

				return GetProperty<string>(x => x.MasterDBLogPath);
			}
		}

        /// <summary>
        /// マスター データベース ファイルへのパス
        /// </summary>
		public string	MasterDBPath
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MasterDBPath", true);
				}

				return GetProperty<string>(x => x.MasterDBPath);
			}
		}

        /// <summary>
        /// データベースでサポートされる最大の精度
        /// </summary>
		public byte	MaxPrecision
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// MaxPrecision is read as a byte, and SqlCharSet and SqlSortOrder below as
					// short; for a given attribute name the getter, InternalLoad and ToXml all
					// pass the same type argument.
					return XmlSerializationHelper.GetPropertyCached<byte>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxPrecision", true);
				}

				return GetProperty<byte>(x => x.MaxPrecision);
			}
		}

        /// <summary>
        /// サーバーが開始される NetBIOS ネーム
        /// </summary>
		public string	NetName
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NetName", true);
				}

				return GetProperty<string>(x => x.NetName);
			}
		}

        /// <summary>
        /// オペレーティング システムのバージョン
        /// </summary>
		public string OSVersion
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OSVersion", true);
				}

				return GetProperty<string>(x => x.OSVersion);
			}
		}

        /// <summary>
        /// コンピュータに物理的に搭載されているメモリの合計量 (MB)
        /// </summary>
		public int	PhysicalMemory
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Read as an int on both paths; a snapshot holds whatever number this getter
					// returned when ToXml wrote it.
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PhysicalMemory", true);
				}

				return GetProperty<int>(x => x.PhysicalMemory);
			}
		}

        /// <summary>
        /// オペレーティング システムのプラットフォーム
        /// </summary>
		public string	Platform
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Platform", true);
				}

				return GetProperty<string>(x => x.Platform);
			}
		}

        /// <summary>
        /// 現在、アクティブな論理プロセッサの数
        /// </summary>
		public int	Processors
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Processors", true);
				}

				return GetProperty<int>(x => x.Processors);
			}
		}

        /// <summary>
        /// 製品名
        /// </summary>
        public string	Product
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Product", true);
				}

				return GetProperty<string>(x => x.Product);
			}
		}

        /// <summary>
        /// サーバーの製品レベル
        /// </summary>
		public string	ProductLevel
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProductLevel", true);
				}

				return GetProperty<string>(x => x.ProductLevel);
			}
		}

        /// <summary>
        /// リソースの最終更新日
        /// </summary>
		public System.DateTime	ResourceLastUpdateDateTime
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ResourceLastUpdateDateTime", true);
				}

				return GetProperty<System.DateTime>(x => x.ResourceLastUpdateDateTime);
			}
		}

        /// <summary>
        /// リソースのバージョン
        /// </summary>
		public System.Version	ResourceVersion
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Version>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ResourceVersion", true);
				}

				return GetProperty<System.Version>(x => x.ResourceVersion);
			}
		}

        /// <summary>
        /// リソースのバージョン (文字列)
        /// </summary>
		public string	ResourceVersionString
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ResourceVersionString", true);
				}

				return GetProperty<string>(x => x.ResourceVersionString);
			}
		}

        /// <summary>
        /// ルート ディレクトリ
        /// </summary>
		public string	RootDirectory
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RootDirectory", true);
				}

				return GetProperty<string>(x => x.RootDirectory);
			}
		}

        /// <summary>
        /// サーバーの完全なバージョン文字列
        /// </summary>
		public string	ServerVersionFullString
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// The live path does not read an SMO property but runs SELECT @@VERSION on the
					// connection, so the value is the query's scalar result converted with
					// ToString.
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServerVersionFullString", true);
				}

				return GetProperty<string>(x => x.ExecutionManager.ConnectionContext.ExecuteScalar("SELECT  @@VERSION").ToString());
			}
		}

        /// <summary>
        /// サーバーのサービス名
        /// </summary>
        public string	ServiceName
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceName", true);
				}

				// Same edition test as InstanceName: an edition containing "azure" in any letter
				// case returns @@SERVERNAME, and any other edition queries @@servicename.
				if(Edition.ToLower().Contains("azure"))
					return GetProperty<string>(x => x.ExecutionManager.ConnectionContext.ExecuteScalar("SELECT  @@SERVERNAME").ToString());
				return GetProperty<string>(x => x.ExecutionManager.ConnectionContext.ExecuteScalar("SELECT  @@servicename").ToString());
			}
		}

        /// <summary>
        /// SQLCharSet index
        /// </summary>
		public short SqlCharSet
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<short>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlCharSet", true);
				}

				return GetProperty<short>(x => x.SqlCharSet);
			}
		}

        /// <summary>
        /// SQLCharSet name
        /// </summary>
		public string	SqlCharSetName
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlCharSetName", true);
				}

				return GetProperty<string>(x => x.SqlCharSetName);
			}
		}

        /// <summary>
        /// SQL Sort Order number
        /// </summary>
		public short SqlSortOrder
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<short>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlSortOrder", true);
				}

				return GetProperty<short>(x => x.SqlSortOrder);
			}
		}

        /// <summary>
        /// SQL Sort Order name
        /// </summary>
		public string	SqlSortOrderName
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlSortOrderName", true);
				}

				return GetProperty<string>(x => x.SqlSortOrderName);
			}
		}

        /// <summary>
        /// サーバーのバージョン (Major.Minor.Build.Revision 形式)
        /// </summary>
		public System.Version	Version
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Version, VersionMajor, VersionMinor and VersionString are each stored under
					// their own attribute, so on the snapshot path none of them is computed from
					// another.
					return XmlSerializationHelper.GetPropertyCached<System.Version>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Version", true);
				}

				return GetProperty<System.Version>(x => x.Version);
			}
		}

        /// <summary>
        /// サーバーの major バージョン
        /// </summary>
		public int	VersionMajor
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "VersionMajor", true);
				}

				return GetProperty<int>(x => x.VersionMajor);
			}
		}

        /// <summary>
        /// サーバーの minor バージョン
        /// </summary>
		public int	VersionMinor
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "VersionMinor", true);
				}

				return GetProperty<int>(x => x.VersionMinor);
			}
		}

        /// <summary>
        /// バージョンの完全な文字列
        /// </summary>
		public string	VersionString
		{
			get 
			{ 
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "VersionString", true);
				}

				return GetProperty<string>(x => x.VersionString);
			}
		}

        /// <summary>
        /// クラス名.
        /// </summary>
        public string Name
        {
            get 
            { 
                // A fixed label, the same for live and snapshot objects, and not one of the
                // attributes ToXml writes.
                return "Information"; 
            }
        }

        #region XML serialization

        /// <summary>
        /// Prepares this object for lazy reading from a snapshot by keeping the reader and the id
        /// of its parent element; attributes are read now only when ForceLoad is set. The options
        /// passed in are not stored, so a later lazy load through a getter uses
        /// SnapOptions.OptionsTemplateLazyLoad instead.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;            
            m_parentId = parentId;

            if (options.ForceLoad)
            {
                // A forced load reads everything now with the caller's options and sets m_loaded,
                // so later getters do not read again.
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {            
            // Writes this object as one element tied to parentId, with one attribute per property.
            // Each value is fetched through its getter inside GetValueSafe, so the same call
            // serializes either a live object, querying it, or a loaded snapshot, writing its
            // stored values back out.
            WriteStartElement(w, parentId);
            // These attribute names must stay identical to those InternalLoad and the getters
            // read, or a saved value is not found again on load.
            XmlSerializationHelper.WriteAttributeString(w, "BuildClrVersionString", GetValueSafe<string>(() => this.BuildClrVersionString)); 
            XmlSerializationHelper.WriteAttributeString(w, "BuildNumber", GetValueSafe<int>(() => this.BuildNumber)); 
            XmlSerializationHelper.WriteAttributeString(w, "Collation", GetValueSafe<string>(() => this.Collation)); 
            XmlSerializationHelper.WriteAttributeString(w, "CollationID", GetValueSafe<int>(() => this.CollationID)); 
            XmlSerializationHelper.WriteAttributeString(w, "ComparisonStyle", GetValueSafe<int>(() => this.ComparisonStyle)); 
            XmlSerializationHelper.WriteAttributeString(w, "ComputerNamePhysicalNetBIOS", GetValueSafe<string>(() => this.ComputerNamePhysicalNetBIOS)); 
            XmlSerializationHelper.WriteAttributeString(w, "Edition", GetValueSafe<string>(() => this.Edition)); 
            XmlSerializationHelper.WriteAttributeString(w, "ErrorLogPath", GetValueSafe<string>(() => this.ErrorLogPath)); 
            XmlSerializationHelper.WriteAttributeString(w, "FullyQualifiedNetName", GetValueSafe<string>(() => this.FullyQualifiedNetName)); 
            XmlSerializationHelper.WriteAttributeString(w, "IsCaseSensitive", GetValueSafe<bool>(() => this.IsCaseSensitive)); 
            XmlSerializationHelper.WriteAttributeString(w, "IsClustered", GetValueSafe<bool>(() => this.IsClustered)); 
            XmlSerializationHelper.WriteAttributeString(w, "IsFullTextInstalled", GetValueSafe<bool>(() => this.IsFullTextInstalled)); 
            XmlSerializationHelper.WriteAttributeString(w, "IsHadrEnabled", GetValueSafe<bool>(() => this.IsHadrEnabled)); 
            XmlSerializationHelper.WriteAttributeString(w, "IsSingleUser", GetValueSafe<bool>(() => this.IsSingleUser)); 
            XmlSerializationHelper.WriteAttributeString(w, "IsXTPSupported", GetValueSafe<bool>(() => this.IsXTPSupported)); 
            XmlSerializationHelper.WriteAttributeString(w, "Language", GetValueSafe<string>(() => this.Language)); 
            XmlSerializationHelper.WriteAttributeString(w, "MasterDBLogPath", GetValueSafe<string>(() => this.MasterDBLogPath)); 
            XmlSerializationHelper.WriteAttributeString(w, "MasterDBPath", GetValueSafe<string>(() => this.MasterDBPath)); 
            XmlSerializationHelper.WriteAttributeString(w, "MaxPrecision", GetValueSafe<byte>(() => this.MaxPrecision)); 
            XmlSerializationHelper.WriteAttributeString(w, "NetName", GetValueSafe<string>(() => this.NetName)); 
            XmlSerializationHelper.WriteAttributeString(w, "OSVersion", GetValueSafe<string>(() => this.OSVersion)); 
            XmlSerializationHelper.WriteAttributeString(w, "PhysicalMemory", GetValueSafe<int>(() => this.PhysicalMemory)); 
            XmlSerializationHelper.WriteAttributeString(w, "Platform", GetValueSafe<string>(() => this.Platform)); 
            XmlSerializationHelper.WriteAttributeString(w, "Processors", GetValueSafe<int>(() => this.Processors)); 
            XmlSerializationHelper.WriteAttributeString(w, "Product", GetValueSafe<string>(() => this.Product)); 
            XmlSerializationHelper.WriteAttributeString(w, "ProductLevel", GetValueSafe<string>(() => this.ProductLevel)); 
            XmlSerializationHelper.WriteAttributeString(w, "ResourceLastUpdateDateTime", GetValueSafe<System.DateTime>(() => this.ResourceLastUpdateDateTime)); 
            XmlSerializationHelper.WriteAttributeString(w, "ResourceVersionString", GetValueSafe<string>(() => this.ResourceVersionString)); 
            XmlSerializationHelper.WriteAttributeString(w, "RootDirectory", GetValueSafe<string>(() => this.RootDirectory)); 
            XmlSerializationHelper.WriteAttributeString(w, "SqlCharSet", GetValueSafe<short>(() => this.SqlCharSet)); 
            XmlSerializationHelper.WriteAttributeString(w, "SqlCharSetName", GetValueSafe<string>(() => this.SqlCharSetName)); 
            XmlSerializationHelper.WriteAttributeString(w, "SqlSortOrder", GetValueSafe<short>(() => this.SqlSortOrder)); 
            XmlSerializationHelper.WriteAttributeString(w, "SqlSortOrderName", GetValueSafe<string>(() => this.SqlSortOrderName)); 
            XmlSerializationHelper.WriteAttributeString(w, "VersionMajor", GetValueSafe<int>(() => this.VersionMajor)); 
            XmlSerializationHelper.WriteAttributeString(w, "VersionMinor", GetValueSafe<int>(() => this.VersionMinor)); 
            XmlSerializationHelper.WriteAttributeString(w, "VersionString", GetValueSafe<string>(() => this.VersionString)); 
            XmlSerializationHelper.WriteAttributeString(w, "Version", GetValueSafe<System.Version>(() => this.Version)); 
            XmlSerializationHelper.WriteAttributeString(w, "EngineEdition", GetValueSafe<Edition>(() => this.EngineEdition)); 
            XmlSerializationHelper.WriteAttributeString(w, "ResourceVersion", GetValueSafe<System.Version>(() => this.ResourceVersion)); 
            XmlSerializationHelper.WriteAttributeString(w, "BuildClrVersion", GetValueSafe<System.Version>(() => this.BuildClrVersion)); 
            XmlSerializationHelper.WriteAttributeString(w, "ServerVersionFullString", GetValueSafe<string>(() => this.ServerVersionFullString)); 
            // On a live object, ServiceName and InstanceName each read Edition and then run a
            // query on the connection, so writing these two attributes sends queries to the
            // server.
            XmlSerializationHelper.WriteAttributeString(w, "ServiceName", GetValueSafe<string>(() => this.ServiceName)); 
            XmlSerializationHelper.WriteAttributeString(w, "InstanceName", GetValueSafe<string>(() => this.InstanceName)); 
            // State and UserData are not declared in this class, but they are written here and
            // read back by InternalLoad under the same names as the other attributes.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State)); 
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => this.UserData)); 
            WriteEndElement(w);

            // Urn and Properties are written after this element is closed, so they follow it
            // rather than nest inside it. They are passed this object's UniqId as their parent id,
            // and InternalLoad reads them back under the names "Urn" and "Properties". Each is
            // skipped when null.
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Reads every snapshot attribute of this object, once. A null reader returns false, which
        /// sends each getter to the live SMO object; any other reader returns true, whether or not
        /// this call did the reading.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader there is nothing to read, and the false result makes callers fall
            // back to GetProperty.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before any read, so a repeat call returns at once, even one made
                // while these reads are still under way. It also means that if a read throws
                // partway, later calls do not attempt the remaining attributes again.
                m_loaded = true;
                // UniqId is the one value assigned here, and it is read with false as the last
                // argument where every other attribute passes true. The results of the other calls
                // are not kept here; each getter fetches its own value again by name.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "BuildClrVersionString", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "BuildNumber", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CollationID", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ComparisonStyle", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ComputerNamePhysicalNetBIOS", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Edition", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ErrorLogPath", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FullyQualifiedNetName", true); 
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsCaseSensitive", true); 
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsClustered", true); 
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFullTextInstalled", true); 
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsHadrEnabled", true); 
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSingleUser", true); 
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsXTPSupported", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Language", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MasterDBLogPath", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MasterDBPath", true); 
                XmlSerializationHelper.GetPropertyCached<byte>(reader, this, options, "MaxPrecision", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "NetName", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OSVersion", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "PhysicalMemory", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Platform", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Processors", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Product", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProductLevel", true); 
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "ResourceLastUpdateDateTime", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ResourceVersionString", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RootDirectory", true); 
                XmlSerializationHelper.GetPropertyCached<short>(reader, this, options, "SqlCharSet", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SqlCharSetName", true); 
                XmlSerializationHelper.GetPropertyCached<short>(reader, this, options, "SqlSortOrder", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SqlSortOrderName", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "VersionMajor", true); 
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "VersionMinor", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "VersionString", true); 
                XmlSerializationHelper.GetPropertyCached<System.Version>(reader, this, options, "Version", true); 
                // The type arguments here mirror the getters': byte, short, DateTime,
                // System.Version and the SMO Edition enum appear where the getter passes them, so
                // both reads of one attribute agree.
                XmlSerializationHelper.GetPropertyCached<Edition>(reader, this, options, "EngineEdition", true); 
                XmlSerializationHelper.GetPropertyCached<System.Version>(reader, this, options, "ResourceVersion", true); 
                XmlSerializationHelper.GetPropertyCached<System.Version>(reader, this, options, "BuildClrVersion", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ServerVersionFullString", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ServiceName", true); 
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "InstanceName", true); 
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true); 
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true); 
                // Urn and Properties are objects rather than plain attributes, so they go through
                // GetPropertyObjectCached, matching the elements ToXml writes after this object's
                // own element.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn"); 
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties");
            }

            // Returns true even when the attributes were already read, so every getter keeps
            // taking the snapshot path once a reader is set.
            return true;
        }

        #endregion
    }
}
