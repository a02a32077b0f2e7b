/*
 * Three [Flags] enums with power-of-two values, so members combine with bitwise OR. Only the
 * y-axis and line enums define a None member for zero.
 */
using System;

namespace SelsaRen.Monitor.Reporting.Types
{
    [Flags]
    public enum HCType
    {
        LineBar = 1,
        Categorical = 2,
        Pie = 4,
        ScatterPlot = 8,
        Drawing = 16
    }

    [Flags]
    public enum HCYAxisType
    {
        None = 0,
        Linear = 1,
        Percentage = 2,
        Logarithmic = 4
    }

    [Flags]
    public enum HCLineType
    {
        None = 0,
        Spline = 1,
        Step = 2
    }
}
