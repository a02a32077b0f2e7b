/*
 * Adds a settable current ServerObject to the shared context base, so one generator instance can
 * document several objects by reassigning it between Generate calls.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal abstract class BaseServerObjectGenerator : BaseServerObjectsGenerator
    {
        protected ServerObject serverObject;

        internal BaseServerObjectGenerator(ServerContext context) : base(context)
        {
        }

        public ServerObject ServerObject
        {
            get { return serverObject; }
            set { serverObject = value; }
        }
    }
}
