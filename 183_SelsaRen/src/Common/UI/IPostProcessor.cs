/*
 * Contract for a disposable step started through Run, exposing an IsDeleted flag.
 */
using System;
namespace SelsaRen.Common.UI
{
    public interface IPostProcessor : IDisposable
    {
        void Run();
        bool IsDeleted { get; }
    }
}
