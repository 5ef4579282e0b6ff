using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using cn.norvenex.ps.processor;
using PSActiveX.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ps.Tests
{
    // Each ticket type as MainForm reaches it: the factory's processor, then its pages drawn as PrintDocument would.
    public class TicketTest
    {
        /// <summary>
        /// Cells are grouped under "sum#C001" and each "csdetail". The first detail sets every flag
        /// and has an over-long name and method, so wrapping shows. The second detail has an empty
        /// method.
        /// </summary>
        static readonly string[] Order = {
            "sum#C001", "consumesheet_no=C001", "istogo_flag=Y", "place_nos=A01", "fellow_num=4", "customer_nos=18",
                "operator_name=张三", "addemp_name=张三", "input_time=11:35",
            "csdetail", "consumesheet_no=C001", "istogo_flag=Y", "destination=示例路2号", "place_no=A01", "customer_no=18",
                "consumeitem_name=宫保鸡丁盖浇饭加蛋加辣加葱", "quantity=2", "unit_name=份", "ispresent_flag=Y", "isUpdate=true",
                "domethods=少辣少油少盐多醋多葱多蒜", "addemp_name=张三", "input_time=11:35",
            "csdetail", "consumesheet_no=C001", "istogo_flag=Y", "place_no=A02", "consumeitem_name=可乐", "quantity=1",
                "unit_name=瓶", "ispresent_flag=N", "isUpdate=false", "domethods=", "istitle=N" };

        // the lines that the processor computes; the ticket ends on its page
        static List<string> Ticket(string code, params string[] xml)
        {
            // The factory returns one shared processor per code and replaces its content on each
            // call, so these tests must not run in parallel.
            PrintProcessAdapter processor = (PrintProcessAdapter)PrintProcessorFactory.getInstance().getPrintProcessor(code, Xml.Of(xml));
            // Texts are read before print, because print removes every item it draws from the list
            // built by setContent.
            List<string> lines = processor.getPrintItemList().Cast<PrintItem>().Select(item => item.Text).ToList();
            using (Bitmap page = new Bitmap(400, 1000))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                Rectangle bounds = new Rectangle(0, 0, page.Width, page.Height);
                PrintPageEventArgs e = new PrintPageEventArgs(graphics, bounds, bounds, null);
                // print catches its own exceptions and passes the message to MessageBox.Show, so
                // this expects no message.
                Assert.Null(MessageBoxes.While(() => processor.print(e)));
                // False means every item fit within the line count of this first page.
                Assert.False(e.HasMorePages);
            }
            return lines;
        }

        [Fact]
        public void O75TakeAway()
        {
            // Names wrap every 10 characters here. The take-away flag adds (外卖) and prints the
            // destination in place of the place number.
            List<string> lines = Ticket("O75", Order);
            Assert.Equal(new[] { "消费单号：C001(外卖)", "房台号：示例路2号", "宫保鸡丁盖浇饭加蛋加", "辣加葱", "数量：2份(送)（退）",
                "做法：少辣少油少盐多醋", "多葱多蒜", "入单人姓名：张三", "入单时间：11:35" }, lines);
        }

        [Fact]
        public void O54()
        {
            // With the flag cleared, the place number prints and names wrap every 7 characters.
            List<string> lines = Ticket("O54", Order.Select(cell => cell.Replace("istogo_flag=Y", "istogo_flag=N")).ToArray());
            Assert.Equal(new[] { "消费单号：C001", "房台号：A01", "宫保鸡丁盖浇饭", "加蛋加辣加葱", "数量：2份(送)（退）",
                "少辣少油少盐多", "醋多葱多蒜", "入单人姓名：张三", "时间：11:35" }, lines);
        }

        [Fact]
        public void GEN2()
        {
            List<string> lines = Ticket("GEN2", Order);
            Assert.Equal(new[] { "出品单", "消费单：C001(外卖)", "房台号：A01", "人数：4", "",
                "宫保鸡丁盖浇饭加", "蛋加辣加", "数量：2/份送改", "做法：少辣少油少盐多醋多葱多蒜", "",
                "可乐", "数量：1/瓶", "", "", "", "入单人姓名：张三", "入单时间：11:35" }, lines);
        }

        [Fact]
        public void PO75()
        {
            List<string> lines = Ticket("PO75", Order);
            Assert.Equal(new[] { "消费单号：C001", "号码牌：18", "宫保鸡丁盖浇饭加蛋加", "辣加葱", "数量：2份(送)（退）",
                "做法：少辣少油少盐多醋", "多葱多蒜", "入单人姓名：张三", "入单时间：11:35" }, lines);
        }

        [Fact]
        public void PO54()
        {
            List<string> lines = Ticket("PO54", Order);
            Assert.Equal(new[] { "消费单号：C001", "号码牌：18", "宫保鸡丁盖浇饭加蛋加", "辣加葱", "数量：2份(送)（退）",
                "口味：少辣少油少盐多醋", "多葱多蒜", "入单人姓名：张三", "入单时间：11:35", new string('*', 86) }, lines);
        }

        [Fact]
        public void PEG2()
        {
            List<string> lines = Ticket("PEG2", Order);
            Assert.Equal(new[] { "出品单", "消费单：C001", "号码牌：18", "",
                "宫保鸡丁盖浇饭加", "蛋加辣加", "数量：2/份送改", "做法：少辣少油少盐多醋多葱多蒜", "",
                "可乐", "数量：1/瓶", "", "", "", "入单人姓名：张三", "入单时间：11:35" }, lines);
        }

        [Fact]
        public void H54PWithATitleRow()
        {
            List<string> lines = Ticket("H54P", Order.Concat(new[] { "csdetail", "istitle=Y", "consumeitem_name=凉菜" }).ToArray());
            Assert.Equal(new[] { "划菜单", "消费单号：C001", "入单人　：张三", "入单时间：11:35", "--------------------------------------",
                "房台", "菜品", "数量", "A01", "宫保鸡丁盖浇饭", "2", "加蛋加辣加葱", "少辣少油少盐多醋多葱", "多蒜",
                "A02", "可乐", "1", "", "凉菜" }, lines);
            // an order without its sum row prints without the order's header
            Assert.Equal(new[] { "划菜单", "--------------------------------------", "房台" },
                Ticket("H54P", Order.SkipWhile(cell => cell != "csdetail").ToArray()).Take(3));
        }

        [Fact]
        public void H74P()
        {
            List<string> lines = Ticket("H74P", Order);
            // The first 8 lines are the header. The name breaks after 8 characters, with the
            // quantity on the same line.
            Assert.Equal(new[] { "A01", "宫保鸡丁盖浇饭加", "2", "蛋加辣加葱", "少辣少油少盐多醋多葱多蒜" }, lines.Skip(8).Take(5));
        }
    }
}
