using System.Collections.Generic;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// One line of a plan operator's property list: name, value as text and the lines under it;
    /// in a plan comparison it is marked when the other plan's value differs.
    /// </summary>
    public class PlanPropertyItemViewModel : ViewModelBase
    {
        private bool _isNotEqualVisible;

        public string Name { get; set; }

        public string Value { get; set; }

        public List<PlanPropertyItemViewModel> ChildsModels { get; set; }

        public bool IsNotEqualVisible
        {
            get => _isNotEqualVisible;
            set
            {
                _isNotEqualVisible = value;
                RaisePropertyChanged(() => IsNotEqualVisible);
            }
        }
    }
}
