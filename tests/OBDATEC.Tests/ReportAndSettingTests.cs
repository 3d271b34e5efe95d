/*
 * Unit tests that pin down the observable behaviour of the shared report helpers, the print page
 * settings, the saved settings object and the file tree nodes. Each test builds its objects fresh
 * and checks results through public members and PropertyChanged events only, so no state passes
 * between tests.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using OBDATEC;
using Xunit;

namespace OBDATEC.Tests
{
    public class ReportAndSettingTests
    {
        [Fact]
        public void KeysSortInOrdinalOrderAndMemsetClearsOnlyTheCount()
        {
            // CarmpareString answers whether the first key sorts after the second: "B02" beats
            // "A10" on the first character, the reverse pair is false, and equal keys are false
            // too.
            Assert.True(ShareElement.CarmpareString("B02", "A10"));
            Assert.False(ShareElement.CarmpareString("A10", "B02"));
            Assert.False(ShareElement.CarmpareString("A10", "A10"));

            byte[] bytes = { 7, 7, 7, 7, 7 };
            // Only the first three of the five bytes become zero, so the count bounds the write
            // and the tail keeps its 7s.
            ShareElement.memset(bytes, 0, 3);
            Assert.Equal(new byte[] { 0, 0, 0, 7, 7 }, bytes);
        }

        [Fact]
        public void UsedPageAreaFollowsMarginsAndPageNumbers()
        {
            PrintPageInfo pageInfo = new PrintPageInfo();
            Assert.Equal(559, pageInfo.UsedPageWidth);
            Assert.Equal(952, pageInfo.UsedPageHeight);

            pageInfo.IsPrintNumber = true;
            // Turning on page numbers takes 24 units from the usable height (952 to 928), while
            // the width is left alone.
            Assert.Equal(928, pageInfo.UsedPageHeight);
        }

        [Fact]
        public void CancelCopiesTheSavedSettingsBack()
        {
            PrintPageInfo pageInfo = new PrintPageInfo();
            pageInfo.PageNumHeight = 10;
            // The copy constructor snapshots the state at this point, including PageNumHeight 10,
            // so Cancel can restore it later.
            PrintPageInfo backup = new PrintPageInfo(pageInfo);
            pageInfo.LeftMargin = 40;
            pageInfo.PageTotal = 5;
            pageInfo.IsCheckFoot = true;
            pageInfo.HeadContent = "页眉";
            pageInfo.PageNumHeight = 20;
            List<string> changed = new List<string>();
            pageInfo.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            pageInfo.Copy(backup);
            // Either a notification for every property (a null or empty name) or one naming
            // LeftMargin is accepted, so the view refreshes after the copy.
            Assert.Contains(changed, name => string.IsNullOrEmpty(name) || name == "LeftMargin");
            Assert.Equal(10, pageInfo.PageNumHeight);
            // These are the constructor defaults that the backup carried, so every later edit is
            // undone.
            Assert.Equal(31, pageInfo.LeftMargin);
            Assert.Equal(1, pageInfo.PageTotal);
            Assert.False(pageInfo.IsCheckFoot);
            Assert.Equal("", pageInfo.HeadContent);
        }

        [Fact]
        public void PageSetupSurvivesTheSettingsFile()
        {
            SystemSet saved = new SystemSet();
            saved.PrintPageInfo.TopMargin = 15;
            saved.PrintPageInfo.PageTotal = 3;
            saved.PrintPageInfo.IsCheckHead = true;
            saved.PrintPageInfo.FootContent = "第1页";
            string strJson = JsonConvert.SerializeObject(saved);

            SystemSet current = new SystemSet();
            PrintPageInfo shown = current.PrintPageInfo;
            current.Copy(JsonConvert.DeserializeObject<SystemSet>(strJson));

            // Copy fills the existing PrintPageInfo instead of replacing it, so code holding the
            // old reference sees the loaded values.
            Assert.Same(shown, current.PrintPageInfo);
            Assert.Equal(15, shown.TopMargin);
            Assert.Equal(3, shown.PageTotal);
            Assert.True(shown.IsCheckHead);
            Assert.Equal("第1页", shown.FootContent);
        }

        [Fact]
        public void TreeNodeNotifiesOnlyForANewValue()
        {
            FileTreeNode node = new FileTreeNode();
            List<string> changed = new List<string>();
            node.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            node.Name = "A01";
            // Assigning the same value again raises no second event.
            node.Name = "A01";
            Assert.Equal(new[] { "Name" }, changed);
        }

        [Fact]
        public void TreeNodesAreEqualWhenStringsAndEveryChildMatch()
        {
            FileTreeNode leafA = new FileTreeNode { Name = "A01", DispayName = "A01" };
            FileTreeNode leafB = new FileTreeNode { Name = "A01", DispayName = "A01" };
            Assert.True(leafA.Equals(leafA));
            Assert.True(leafA.Equals(leafB));

            FileTreeNode child1 = new FileTreeNode();
            FileTreeNode child2 = new FileTreeNode();
            FileTreeNode child3 = new FileTreeNode();
            leafA.Children.AddRange(new[] { child1, child2 });
            leafB.Children.AddRange(new[] { child3, child2 });
            // Two separately created empty children at index 0 do not count as a match, but
            // sharing the same instance in the same position does.
            Assert.False(leafA.Equals(leafB));

            leafB.Children[0] = child1;
            Assert.True(leafA.Equals(leafB));
        }
    }
}
