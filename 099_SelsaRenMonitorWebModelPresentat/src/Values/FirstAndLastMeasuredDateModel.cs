/*
 * The first and last measured times, as DateTime values without an offset.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Values
{
    public class FirstAndLastMeasuredDateModel
    {
        public DateTime FirstDateTime { get; set; }
        public DateTime LastDateTime { get; set; }
    }
}
