using System.Collections.Generic;
using Monitor.View.TimeControl.Item;
using Xunit;

namespace Embedded.Tests
{
    public class ViewCoreTests
    {
        // The view models' bindings follow ViewModelBase.SetProperty: one notification per real
        // change, none when the same value is set again.
        [Fact]
        public void SetPropertyNotifiesEachChangeOnce()
        {
            var item = new ListItem();
            var changed = new List<string>();
            item.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            item.Title = "08";
            item.Title = "08";
            item.Value = 8;
            item.IsChecked = true;
            item.IsChecked = true;

            Assert.Equal(new[] { "Title", "Value", "IsChecked" }, changed);
        }
    }
}
