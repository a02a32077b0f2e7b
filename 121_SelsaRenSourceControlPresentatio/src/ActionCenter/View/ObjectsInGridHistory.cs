// The action center's rows kept per link (their action and tick), which its view model reads back when the list is
// rebuilt, dropped with the link. Nothing in the sources adds rows to it.
using System.Collections.Generic;
using System.Linq;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public class ObjectsInGridHistory
    {
        private readonly Dictionary<LinkDatabaseInfo, LinkHistory> m_history = new Dictionary<LinkDatabaseInfo, LinkHistory>();

        public LinkHistory GetHistory(LinkDatabaseInfo linkDatabaseInfo)
        {
            LinkHistory history;
            if (!m_history.TryGetValue(linkDatabaseInfo, out history))
            {
                history = new LinkHistory();
                m_history[linkDatabaseInfo] = history;
            }
            return history;
        }

        public void Remove(LinkDatabaseInfo linkDatabaseInfo)
        {
            m_history.Remove(linkDatabaseInfo);
        }

        public class LinkHistory : List<ActionCenterObject>
        {
            public ActionCenterObject Search(ActionCenterObject actionCenterObject)
            {
                return this.FirstOrDefault(o => o.Type == actionCenterObject.Type && o.Schema == actionCenterObject.Schema &&
                                                o.Name == actionCenterObject.Name);
            }
        }
    }
}
