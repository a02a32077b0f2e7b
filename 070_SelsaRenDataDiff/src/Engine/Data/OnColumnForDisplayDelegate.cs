/*
 * Turns one column value, passed as Object, into display text.
 */
using System;

namespace SelsaRen.DataDiff.Engine.Data
{
    internal delegate String OnColumnForDisplayDelegate(Object obj);
}
