/*
 * Abstract base that keeps the server context passed at construction and exposes its Context,
 * Server and Site to derived generators such as GroupGenerator.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Documenter.TableauGenerators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    abstract class ObjectsGenerator : BaseObjectsGenerator
    {
        #region Private Fields

        /// <summary>
        /// Set only by the constructor, so Server and Site always read from this same context.
        /// </summary>
        private readonly TableauServerContex m_context;

        #endregion //Private Fields

        #region Constructors

        internal ObjectsGenerator(TableauServerContex context)
        {
            m_context = context;
        }

        #endregion //Constructors

        #region Internal properties

        protected override TableauServerContex Context
        {
            get
            {
                return m_context;
            }
        }

        /// <summary>
        /// Server and Site read through to the context on each access. A null context therefore
        /// raises NullReferenceException on the first access, not at construction.
        /// </summary>
        public override TableauServerDatasource Server
        {
            get
            {
                return m_context.Server;
            }
        }

        public override TableauSiteDatasource Site
        {
            get
            {
                return m_context.Site;
            }
        }

        #endregion //Internal properties
    }
}
