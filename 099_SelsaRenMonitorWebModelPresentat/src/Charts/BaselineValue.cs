/*
 * One baseline point: nullable lower and upper bounds at a date.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Charts
{
    public class BaselineValue
    {
        public double? Min { get; set; }
        public double? Max { get; set; }
        public DateTime Date { get; set; }
    }
}
