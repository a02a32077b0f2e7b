using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui;
using SelsaRen.Comply.Shared.Alerts;
using Xunit;

namespace ComplyGui.Tests
{
    public class ConditionTreeTests
    {
        private static ItemCondition Add(ItemCondition parent)
        {
            var item = new ItemCondition();
            item.SetParent(parent, -1);
            return item;
        }

        [Fact]
        public void NestAndUnNestMoveAConditionBetweenLevelsAndTheRootHearsEveryChange()
        {
            var root = new ItemCondition();
            var added = new List<ItemCondition>();
            var removed = new List<ItemCondition>();
            root.ChildAdded += (s, e) => added.Add(e.Value);
            root.ChildRemoved += (s, e) => removed.Add(e.Value);

            var first = Add(root);
            var second = Add(root);
            var third = Add(root);

            first.Nest();
            Assert.Same(root, first.Parent);

            third.Nest();
            Assert.Same(second, third.Parent);
            Assert.Equal(new[] { first, second }, root.ChildConditions);
            Assert.Equal(3, root.GetTotalChildrenCount());
            Assert.Equal(new[] { first, second, third, third }, added);
            Assert.Equal(new[] { third }, removed);

            third.UnNest();
            Assert.Same(root, third.Parent);
            Assert.Equal(new[] { first, second, third }, root.ChildConditions);
            Assert.Empty(second.ChildConditions);

            first.UnNest();
            Assert.Same(root, first.Parent);
            Assert.Equal(0, first.Position);
        }

        [Fact]
        public void AbsolutePositionsCountEachConditionBeforeItsChildren()
        {
            var root = new ItemCondition();
            var a = Add(root);
            var a1 = Add(a);
            var a2 = Add(a);
            var b = Add(root);

            Assert.Equal(new[] { a, a1, a2, b }, root.GetChildrenFlattened());
            Assert.Equal(2, root.GetAbsoulutePosition(a1));
            Assert.Equal(4, root.GetAbsoulutePosition(b));
            Assert.Equal(0, root.GetAbsoulutePosition(new ItemCondition()));
            Assert.Same(a2, root.GetChildFromAbsolutePosition(3));
            Assert.Null(root.GetChildFromAbsolutePosition(5));
            Assert.Null(root.GetChildFromAbsolutePosition(0));

            b.SetParent(a, 1);
            Assert.Equal(new[] { a1, b, a2 }, a.ChildConditions);
            Assert.Equal(3, root.GetAbsoulutePosition(b));
        }

        [Fact]
        public void AnEditBelowReachesTheRootAsDirtyAndTheSavedCopyKeepsTheTreeAsItWas()
        {
            // As the advanced filter saves its state (Copy) and marks itself dirty (Chain* events on the root).
            var properties = new[] { new ItemConditionProperty { Name = "LoginName" } };
            var root = new ItemCondition { Properties = properties };
            var login = Add(root);
            login.CurrentPropertyPath = "LoginName";
            login.MatchingOperation = MatchingOperation.NotEquals;
            login.Values = new List<object> { "sa" };
            var child = Add(login);
            child.CurrentPropertyPath = "LoginName";

            var saved = login.Copy();
            var changed = new List<object>();
            root.ChainValuesChanged += (s, e) => changed.Add(s);
            root.ChainMatchingOperationChanged += (s, e) => changed.Add(s);

            child.Values = new List<object> { "bob" };
            login.MatchingOperation = MatchingOperation.Equals;
            login.Values = new List<object> { "ann" };

            Assert.Equal(new object[] { child, login, login }, changed);
            Assert.Null(saved.Parent);
            Assert.Equal(MatchingOperation.NotEquals, saved.MatchingOperation);
            Assert.Equal(new object[] { "sa" }, saved.Values.Cast<object>());
            Assert.Null(saved.ChildConditions.Single().Values);
            Assert.Same(properties[0], login.GetPropertyItem());
            Assert.Same(properties[0], child.GetPropertyItem());
        }
    }
}
