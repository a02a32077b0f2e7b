/*
 * A disposable whose constructor and Dispose have empty bodies, so wrapping code in it changes
 * nothing.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Search;
using SelsaRen.Search.Forms;

namespace SelsaRen.Search.Controls
{
    internal class WaitingOperation : IDisposable
    {
        public WaitingOperation(object form)
        {}

        public void Dispose()
        { }
    }
}
