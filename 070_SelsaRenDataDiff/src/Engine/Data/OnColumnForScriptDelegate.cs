/*
 * Turns one column value, passed as Object, into script text.
 */
using System;

namespace SelsaRen.DataDiff.Engine.Data
{
    internal delegate String OnColumnForScriptDelegate(Object obj);
}
