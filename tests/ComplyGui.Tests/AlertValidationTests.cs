using System.Collections.Generic;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using Xunit;

namespace ComplyGui.Tests
{
    public class AlertValidationTests
    {
        private class Editor : BaseValidationViewModel
        {
        }

        [Fact]
        public void ErrorsAreKeptPerPropertyOnceEachAndClearedWithTheLast()
        {
            var editor = new Editor();
            var changed = new List<string>();
            editor.ErrorsChanged += (s, e) => changed.Add(e.PropertyName);

            editor.AddError("Name", "empty");
            editor.AddError("Name", "empty");
            editor.AddError("Name", "too long");
            editor.AddError("Servers", "none");

            Assert.True(editor.HasErrors);
            Assert.Equal("empty,too long", editor.GetErrorsString("Name"));
            Assert.Equal(new[] { "Name", "Name", "Servers" }, changed);

            editor.RemoveError("Name", "empty");
            editor.RemoveError("Name", "too long");
            editor.RemoveError("Servers", "none");

            Assert.False(editor.HasErrors);
            Assert.Null(editor.GetErrorsString("Name"));
        }
    }
}
