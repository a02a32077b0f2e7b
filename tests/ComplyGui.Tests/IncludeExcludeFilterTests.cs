using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply;
using SelsaRen.Comply.Gui.Filter;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;
using Xunit;

namespace ComplyGui.Tests
{
    public class IncludeExcludeFilterTests
    {
        // The model's constructor makes a WPF collection view (not in Mono): the model is made
        // without it, its bases' constructors run, and its value sets are given as the constructor would.
        private static IncludeExcludeFilterModel NewModel()
        {
            var model = (IncludeExcludeFilterModel)FormatterServices.GetUninitializedObject(typeof(IncludeExcludeFilterModel));
            typeof(BaseViewModel<IncludeExcludeFilterModel>)
                .GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null)
                .Invoke(model, null);
            model.Items = new HashSetEx<string>();
            return model;
        }

        [Fact]
        public void TheChosenValuesBecomeAConditionOnTheFilteredColumn()
        {
            var model = NewModel();
            model.SourceProperty = e => e.LoginName;
            model.Items.AddRange(new[] { "SHOP\\ann", "sa" });

            model.IsInclude = true;
            Condition included = model.GetCondition();
            Assert.Equal("LoginName", included.PropertyName);
            Assert.Equal(MatchingOperation.Equals, included.MatchingOperation);
            Assert.Equal(new[] { "SHOP\\ann", "sa" }, included.Values.Cast<string>().OrderBy(v => v, System.StringComparer.Ordinal));

            model.IsExclude = true;
            Assert.False(model.IsInclude);
            Assert.Equal(MatchingOperation.NotEquals, model.GetCondition().MatchingOperation);

            model.IsAll = true;
            Assert.False(model.IsExclude);
            Assert.Empty(model.Items);
            Assert.Equal(MatchingOperation.NotEquals, model.GetCondition().MatchingOperation);
        }
    }
}
