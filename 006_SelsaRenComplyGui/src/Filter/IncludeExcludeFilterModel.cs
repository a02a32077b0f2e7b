/*
 * Holds the state of an include/exclude filter over one AuditEvent property for binding to a view.
 * Three mode flags (all, include, exclude) are kept mutually exclusive by their setters, and Items
 * holds the chosen values. Candidate values come from a server reply, fetched and parsed by two
 * delegates the caller supplies. They are shown through a sorted view that can be narrowed by
 * prefix. GetCondition turns the mode and chosen values into a Condition on SourceProperty, which
 * must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Packages;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Gui.Filter
{
    public class IncludeExcludeFilterModel : BaseViewModel<IncludeExcludeFilterModel>
    {
        InstanceId m_serverId;
        bool m_isAll;
        bool m_isInclude;
        bool m_isExclude;
        Expression<Func<AuditEvent, object>> m_sourceProperty;

        public IncludeExcludeFilterModel()
        {
            Items = new HashSetEx<string>();
            SourceItems = new HashSetEx<string>();
            DestinationItems = new HashSetEx<string>();
            // The view wraps this exact set instance, so LoadSourceItems refills it in place
            // rather than assigning a new set.
            SourceItemsCollectionView = CollectionViewSource.GetDefaultView(SourceItems);
            // An empty property name sorts the items by their own value, which here means
            // alphabetically by string.
            SourceItemsCollectionView.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
        }

        public InstanceId ServerId
        {
            get
            {
                return m_serverId;
            }
            set
            {
                SetProperty(p => p.ServerId, ref m_serverId, value);
            }
        }

        public bool IsCustom
        {
            get
            {
                return IsInclude || IsExclude;
            }
        }

        public bool IsAll
        {
            get
            {
                return m_isAll;
            }
            set
            {
                // Only a true value cascades. It clears the chosen values and drops both custom
                // modes. Setting false leaves the other flags alone.
                SetProperty(p => p.IsAll, ref m_isAll, value);
                OnPropertyChanged(p => p.IsCustom);

                if (value)
                {
                    Items.Clear();
                    IsExclude = false;
                    IsInclude = false;
                }
            }
        }

        public bool IsInclude
        {
            get
            {
                return m_isInclude;
            }
            set
            {
                SetProperty(p => p.IsInclude, ref m_isInclude, value);
                OnPropertyChanged(p => p.IsCustom);
                OnPropertyChanged(p => p.IsIncludeFormatted);

                if (value)
                {
                    // The nested setters receive false, so they do not cascade again. For example,
                    // IsInclude = true gives IsExclude = false and IsAll = false, and Items is
                    // kept.
                    IsExclude = false;
                    IsAll = false;
                }
            }
        }

        public bool IsExclude
        {
            get
            {
                return m_isExclude;
            }
            set
            {
                SetProperty(p => p.IsExclude, ref m_isExclude, value);
                OnPropertyChanged(p => p.IsCustom);
                OnPropertyChanged(p => p.IsIncludeFormatted);

                if (value)
                {
                    IsInclude = false;
                    IsAll = false;
                }
            }
        }

        public string IsIncludeFormatted
        {
            get
            {
                // Returns "Exclude" when neither custom mode is set.
                return IsInclude ? "Include" : "Exclude";
            }
        }

        public Expression<Func<AuditEvent, object>> SourceProperty
        {
            get
            {
                return m_sourceProperty;
            }
            set
            {
                SetProperty(p => p.SourceProperty, ref m_sourceProperty, value);
            }
        }

        public HashSetEx<string> Items
        {
            get;
            set;
        }

        public HashSetEx<string> SourceItems
        {
            get;
            set;
        }

        public HashSetEx<string> DestinationItems
        {
            get;
            set;
        }

        public ICollectionView SourceItemsCollectionView
        {
            get;
            private set;
        }

        public Func<ReplyMessage<CommMessageBase>> RequestSourceItemsFunction
        {
            get;
            set;
        }

        public Func<ReplyMessage<CommMessageBase>, IEnumerable<string>> ReadSourceItemsFromReplyFunction
        {
            get;
            set;
        }

        internal void ApplyFilter(string filterString)
        {
            // Blank entries always stay visible, and an empty filterString matches every item
            // because any string starts with "". For example, "ad" keeps "Admin" and drops "User".
            SourceItemsCollectionView.Filter = (a) => string.IsNullOrWhiteSpace((string)a) || ((string)a).StartsWith(filterString, StringComparison.InvariantCultureIgnoreCase);
        }

        public async Task<ReplyMessage<CommMessageBase>> LoadSourceItems()
        {
            if (RequestSourceItemsFunction != null)
            {
                // The request delegate runs on a thread-pool task rather than on the caller's
                // thread.
                var getReplyTask = Task<ReplyMessage<CommMessageBase>>.Factory.StartNew(RequestSourceItemsFunction);
                var reply = await getReplyTask;

                // On a failed reply the three sets are left as they were. The reply is still
                // returned so the caller can inspect it.
                if (reply.Success)
                {
                    SourceItems.Clear();
                    // Values already chosen are left out of the candidates using case-sensitive
                    // string equality. For example, reply {a,b,c} with Items {b} gives SourceItems
                    // {a,c} and DestinationItems {b}.
                    SourceItems.AddRange(ReadSourceItemsFromReplyFunction(reply).Except(Items));

                    DestinationItems.Clear();
                    DestinationItems.AddRange(Items);
                }

                return reply;
            }
            else
                return null;
        }

        public Condition GetCondition()
        {
            Condition condition = new Condition();
            condition.PropertyName = _<AuditEvent>.GetName(SourceProperty);
            condition.Values = Items.Cast<object>().ToList();
            // Any mode other than include yields NotEquals, including IsAll, whose Items were
            // cleared, giving an empty value list.
            condition.MatchingOperation = IsInclude ? MatchingOperation.Equals : MatchingOperation.NotEquals;
            
            return condition;
        }

        public string FilterName { get; set; }
    }
}
