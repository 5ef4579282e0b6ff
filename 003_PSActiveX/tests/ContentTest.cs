using cn.norvenex.ps.xml;
using Xunit;

namespace PSActiveX.Tests
{
    public class ContentTest
    {
        [Fact]
        public void FindsRowsByScopeAndId()
        {
            Content content = new Content(Xml.Of("sheetdetail#1", "consumeitem_name=可乐", "memo=",
                "sheetdetail#2", "consumeitem_name=雪碧", "paysheet#1", "pay_sum=5.00"));
            Assert.Equal(2, content.getRowsByScope("sheetdetail").Count);
            Assert.Equal("雪碧", content.getRow("sheetdetail", "2").getCellText("consumeitem_name"));
            Assert.Equal("5.00", content.getRow("paysheet", "1").getCellText("pay_sum"));
            Assert.Null(content.getRow("sheetdetail", "3"));
            Assert.Null(content.getRow("paysheet", "2"));
            // A cell that is present but empty reads as "". A cell the row lacks reads as null.
            Assert.Equal("", content.getRow("sheetdetail", "1").getCellText("memo"));
            Assert.Null(content.getRow("sheetdetail", "1").getCellText("during"));
        }

        [Fact]
        public void ShowsTextThatIsNotXml()
        {
            Content content = null;
            // Text that isn't XML is shown in a message box rather than thrown. The Content is
            // still built, with no csdetail rows.
            Assert.Equal("厨房请注意：A01加菜", MessageBoxes.While(() => content = new Content("厨房请注意：A01加菜")));
            Assert.Empty(content.getRowsByScope("csdetail"));
        }
    }
}
