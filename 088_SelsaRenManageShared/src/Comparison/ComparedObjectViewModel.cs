using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.ServerComparer;

namespace SelsaRen.Manage.Shared.Comparison
{
    /// <summary>
    /// One compared server object for the comparison grids: its category, result and the
    /// differences split into missing (source only), additional (destination only), different
    /// and equal values, with their counts.
    /// </summary>
    public class ComparedObjectViewModel
    {
        public ComparedObjectViewModel(ComparedObject comparedObject)
        {
            Obj = comparedObject;
            Type = comparedObject.Type.ToString();
            Result = comparedObject.Result.ToString();
            Master = comparedObject.MasterObject?.ToString() ?? string.Empty;
            Target = comparedObject.TargetObject?.ToString() ?? string.Empty;
            Missing = comparedObject.Differences.Where(d => d.MasterValueObject != null && d.TargetValueObject == null).ToList();
            AdditionalList = comparedObject.Differences.Where(d => d.MasterValueObject == null && d.TargetValueObject != null).ToList();
            DifferentList = comparedObject.Differences.Where(d => d.MasterValueObject != null && d.TargetValueObject != null
                && !Equals(d.MasterValueObject.ToString(), d.TargetValueObject.ToString())).ToList();
            EqualList = comparedObject.Differences.Where(d => d.MasterValueObject != null && d.TargetValueObject != null
                && Equals(d.MasterValueObject.ToString(), d.TargetValueObject.ToString())).ToList();
        }

        public ComparedObject Obj { get; }

        public string Type { get; }

        /// <summary>
        /// Equal, Different, Master (source only) or Target (destination only).
        /// </summary>
        public string Result { get; }

        public string ResultView { get; set; }

        public string Master { get; }

        public string Target { get; }

        public string MasterCaption { get; set; }

        public string DestinationCaption { get; set; }

        public List<Difference> Missing { get; }

        public List<Difference> AdditionalList { get; }

        public List<Difference> DifferentList { get; }

        public List<Difference> EqualList { get; }

        public int MissingCount => Missing.Count;

        public int AdditionalCount => AdditionalList.Count;

        public int DifferentCount => DifferentList.Count;

        public int EqualCount => EqualList.Count;

        public int TotalSourceCount => Obj.Differences.Count(d => d.MasterValueObject != null);

        public int TotalTargetCount => Obj.Differences.Count(d => d.TargetValueObject != null);
    }
}
