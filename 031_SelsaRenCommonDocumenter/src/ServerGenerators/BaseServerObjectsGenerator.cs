/*
 * Base for the server generators: keeps the ServerContext passed at construction in a protected
 * field that subclasses read while generating.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal abstract class BaseServerObjectsGenerator : Generator
    {
        protected ServerContext context;

        internal BaseServerObjectsGenerator(ServerContext context)
        {
            this.context = context;
        }
    }
}
