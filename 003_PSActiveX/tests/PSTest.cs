using cn.norvenex.ps;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PSActiveX.Tests
{
    /// <summary>
    /// These print to real queues and judge by new files in ~/PDF, so the assembly runs its tests
    /// one at a time.
    /// </summary>
    public class PSTest
    {
        [Fact]
        public void PrintsTheTicketOnTheNamedPrinter()
        {
            string[] before = Printed.Pdfs();
            using (PS ps = new PS())
            {
                ps.print("KitchenPrinter", "BONS", Xml.Of(
                    "accountdetail", "member_no=M0001", "in_bonus_num=120", "out_bonus_num=20", "cur_bonus_num=100", "emp_name=王小明"));
            }
            string text = Printed.NewPdfText(before, 30);
            Assert.NotNull(text);
            Assert.Contains("积分单", text);
            Assert.Contains("会员号：M0001", text);
            Assert.Contains("现积分：100", text);
            Assert.Contains("扣减人：王小明", text);
        }

        [Fact]
        public void NamesAMissingPrinterAndPrintsNothing()
        {
            string[] before = Printed.Pdfs();
            string shown;
            using (PS ps = new PS())
            {
                shown = MessageBoxes.While(() => ps.print("NoSuchPrinter", "BONS", Xml.Of("accountdetail", "member_no=M0001")));
            }
            Assert.Equal("系统没有名称为NoSuchPrinter的打印机，请仔细检查您的设置是否正确！", shown);
            // Five seconds with no new PDF counts as nothing printed.
            Assert.Null(Printed.NewPdfText(before, 5));
        }

        [Fact]
        public void IsSafeToScriptAndEnablesOnlyWhatItSupports()
        {
            int supported, enabled;
            using (PS ps = new PS())
            {
                ((IObjectSafety)ps).GetInterfacceSafyOptions(0, out supported, out enabled);
            }
            // Enabled must equal supported: no option is turned on beyond what the control offers.
            Assert.Equal(1, supported);
            Assert.Equal(1, enabled);
        }
    }
}
