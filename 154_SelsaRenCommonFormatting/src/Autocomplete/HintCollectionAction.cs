/*
 * Hint collection actions that carry data: one pairs an action type with a hint data source, and
 * the update-event kind also keeps the event's arguments.
 */
namespace SelsaRen.Common.Formatting.Autocomplete
{
    using SelsaRen.Common.Formatting.Autocomplete.Types;
    using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

    internal class HintCollectionActionDataSource : HintCollectionAction
    {
        private readonly IHintDataSource m_dataSource;

        public HintCollectionActionDataSource(HintCollectionActionType actionType, IHintDataSource dataSource)
            : base(actionType)
        {
            m_dataSource = dataSource;
        }

        public IHintDataSource DataSource
        {
            get
            {
                return m_dataSource;
            }
        }
    }
    
    internal class HintCollectionActionUpdateEvent : HintCollectionActionDataSource
    {
        private readonly HintCollectionUpdateEventArgs m_arguments;

        public HintCollectionActionUpdateEvent(object sender, HintCollectionUpdateEventArgs arguments)
            : base(HintCollectionActionType.UpdateEvent, sender as HintDataSource)
        {
            m_arguments = arguments;
        }

        public HintCollectionUpdateEventArgs Arguments
        {
            get
            {
                return m_arguments;
            }
        }
    }
}
