using System;
using System.Drawing;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Shared
{
	#region Classes

	#region Public

	/// <summary>
	/// This class contains all actions that happens in project.
	/// </summary>
	public class AxProjectActions
	{
		/// <summary>
		/// Project accessor interface
		/// </summary>
		public interface IProjectAccessorFactory
		{
			/// <summary>
			/// Get project accessor.
			/// </summary>
			/// <param name="filePath">File path (with file name)</param>
			ProjectAccessor GetProjectAccessor(string filePath);
		}

		/// <summary>
		/// Project accessor interface v2.
		/// </summary>
		public interface IProjectAccessorFactory2 : IProjectAccessorFactory
		{
			/// <summary>
			/// Gets processed button title
			/// </summary>
			string ProcessedTitle { get; }

			/// <summary>
			/// Gets process now button title.
			/// </summary>
			string ProcessNowText { get; }
		}

		/// <summary>
		/// Project accessor.
		/// </summary>
		public abstract class ProjectAccessor : Project
		{
			/// <summary>
			/// Gets current extension.
			/// </summary>
			public override string CurrentExt => null;

			/// <summary>
			/// The project document.
			/// </summary>
			protected System.Xml.XmlDocument m_doc => doc;

			/// <summary>
			/// Gets database.
			/// </summary>
			public abstract string Database { get;  }

			

			/// <summary>
			/// Gets second database.
			/// </summary>
			public abstract string Database2 { get; }

			/// <summary>
			/// Gets image for data source 2 image.
			/// </summary>
			public virtual Image Datasource2Image => null;

			/// <summary>
			/// Gets image for data source 1. Actually in project is not used.
			/// </summary>
			public virtual Image DatasourceImage => null;

			/// <summary>
			/// Gets image index for data source 1.
			/// </summary>
			public virtual int DatasourceImageIndex1 => -1;

			/// <summary>
			/// Gets image index for data source 2.
			/// </summary>
			public virtual int DatasourceImageIndex2 => -1;

			/// <summary>
			/// Gets large image index for data source 1.
			/// </summary>
			public virtual int DatasourceLargeImageIndex1 => -1;

			/// <summary>
			/// Gets large image index for data source 2.
			/// </summary>
			public virtual int DatasourceLargeImageIndex2 => -1;

			/// <summary>
			/// Gets type of data source 1.
			/// Is used in sync data source dialog.
			/// </summary>
			public virtual string DatasourceType1 => null;

			/// <summary>
			/// Gets type of data source 2.
			/// Is used in sync data source dialog.
			/// </summary>
			public virtual string DatasourceType2 => null;

			/// <summary>
			/// Gets processed date.
			/// </summary>
			public virtual DateTime DateProcessed => DateTime.MinValue;

			/// <summary>
			/// Image index for direction image.
			/// </summary>
			public virtual int DirectionImageIndex => -1;

			/// <summary>
			/// Gets filter info.
			/// </summary>
			public override string Filter => null;

			/// <summary>
			/// Specifies whether Document/Project contains two sources or not.
			/// </summary>
			public virtual bool HasTwoDataSources => false;

			/// <summary>
			/// Fills data source details.
			/// </summary>
			/// <param name="secondDataSource">Specify whether you want first data source or second</param>
			/// <param name="dd">Data source details interface</param>
			public virtual void FillDataSourceDetails(bool secondDataSource, IDataSourceDetails dd)
			{
			}

			/// <summary>
			/// Fills properties with values from project
			/// </summary>
			public override void FillProjectDocument()
			{
			}

			/// <summary>
			/// Reads project document.
			/// </summary>
			/// <param name="firstTime">Defines first time called or is re-read</param>
			public override bool ReadProjectDocument(bool firstTime)
			{
				// Always reports success, as there is no file to read; subclasses override this to
				// load real data.
				return true;
			}
		}

		/// <summary>
		/// Action types enumerator.
		/// </summary>
		public enum ActionTypes
		{
			/// <summary>
			/// New
			/// </summary>
			New,

			/// <summary>
			/// Edit
			/// </summary>
			Edit,

			/// <summary>
			/// Open
			/// </summary>
			Open
		}
	}

	#endregion

	#endregion
}
