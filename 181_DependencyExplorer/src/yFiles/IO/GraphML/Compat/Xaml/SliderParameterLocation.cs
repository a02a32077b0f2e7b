/*
 * Flags enum with power-of-two values that combine bitwise: Left | FromSource gives 5.
 */
using System;
using System.Reflection;

namespace yFiles.IO.GraphML.Compat.Xaml
{
    [Flags]
    [Obfuscation(ApplyToMembers = true, StripAfterObfuscation = false, Exclude = true)]
    public enum SliderParameterLocation
    {
        Left = 1,
        Right = 2,
        FromSource = 4,
        FromTarget = 8
    }
}
