using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using cn.norvenex.ps.processor;
using Xunit;

namespace PSActiveX.Tests
{
    // Each ticket type as PS.print reaches it: the factory's processor, then its pages drawn as PrintDocument would.
    public class TicketTest
    {
        static readonly string[] Chamber = { "chamber", "chamberName=示例餐厅", "chamber_line2=创于一九九四年",
            "address=示例市示例路一号美食广场二楼", "telphone=010-55500100" };
        /// <summary>
        /// Three rows: an 11-character name that tickets wrap or cut, a present whose fact_sum is
        /// 0.00, and a zero-priced suit item.
        /// </summary>
        static readonly string[] Details = {
            "sheetdetail", "consumeitem_name=宫保鸡丁盖浇饭加蛋加辣", "unit_price=28.0", "quantity=2", "unit_name=份", "sub_sum=56.00", "fact_sum=50.40",
            "sheetdetail", "consumeitem_name=可乐", "unit_price=5.0", "quantity=1", "unit_name=瓶", "sub_sum=5.00", "fact_sum=0.00",
                "ispresent_flag=Y", "isdiscount_flag=Y", "isautotime_flag=Y", "during=11:30-12:45",
            "sheetdetail", "consumeitem_name=小菜", "unit_price=0.0", "quantity=1", "unit_name=碟", "sub_sum=0.00", "issuititem_flag=Y" };

        // a bill, as the balance tickets read it
        static readonly string Bill = Xml.Of(Chamber.Concat(new[] {
            "balancesheet#B001", "consumesheet_no=C001", "consume_time=2026-12-10 11:30:00", "balance_time=2026-12-10 12:45:00",
            "newemp_name=张三", "balemp_name=李四", "member_no=M0001", "acc_sum=200.00", "bonus_num=61", "customer_no=18",
            "promotionticket_name=周末八折优惠券", "promotionticket_quantity=1", "promotionticket_no=Q100",
            "discount=90%", "input_discount=90%", "discount_sum=6.10", "zero=0.00", "servicefee_sum=5.00", "service_rate=10%",
            "cal_sum=61.00", "balance_sum=49.90", "free_sum=10.00", "freeemp_name=王五", "place_no=A01", "person_num=4",
            "paysheet", "paymethod=现金人民币", "pay_sum=50.00", "charge_sum=0.10" }).Concat(Details).ToArray());

        // an order of a room or table, as the place tickets read it
        static string Place(string togo, string printSums, int dishes)
        {
            // The togo flag goes on both the sum row and the togo row; printSums sets
            // isprintsums_flag.
            List<string> xml = new List<string> { "chamber", "chamberName=一号包间",
                "sum#C001", "isprintsums_flag=" + printSums, "istogo_flag=" + togo, "balance_sums=61.00", "balanced_sums=0.00",
                    "balance_sum=61.00", "consume_time=2026-12-10 11:30:00", "newemp_name=张三", "place_nos=A01,A02", "fellow_num=4",
                "togo", "istogo_flag=" + togo, "customer_name=赵六", "call_no=13800138000", "destination=示例路2号", "memo=少辣" };
            // Even dishes cost 56.00; odd ones cost 5.00 and are presents. Two dishes make the
            // 61.00 in the sum row, which stays 61.00 for any count.
            for (int i = 0; i < dishes; i++)
            {
                xml.AddRange(new[] { "csdetail", "consumesheet_no=C001", "addemp_name=张三", "input_time=11:35", "place_no=A01",
                    "consumeitem_name=" + (i % 2 == 0 ? "宫保鸡丁盖浇饭加蛋加辣" : "可乐"), "unit_price=28.00", "quantity=2", "unit_name=份",
                    "sub_sum=" + (i % 2 == 0 ? "56.00" : "5.00"), "ispresent_flag=" + (i % 2 == 0 ? "N" : "Y") });
            }
            return Xml.Of(xml.ToArray());
        }

        static IEnumerable<string> Texts(ArrayList items)
        {
            // Each item must be a PrintItem, or Cast throws.
            return items.Cast<cn.norvenex.ps.processor.PrintItem>().Select(item => item.Text);
        }

        // the lines that the processor computes; the ticket ends within a few pages
        static List<string> Ticket(string code, string xml)
        {
            // Only processors derived from PrintProcessAdapter expose their item lists here.
            PrintProcessAdapter processor = (PrintProcessAdapter)PrintProcessorFactory.getInstance().getPrintProcessor(code, xml);
            // Pre, body and post items, in that order. So lines[0] is the first pre item, and the
            // last two lines end the post items.
            List<string> lines = Texts(processor.getPreItemList()).Concat(Texts(processor.getPrintItemList()))
                .Concat(Texts(processor.getPostItemList())).ToList();
            using (Bitmap page = new Bitmap(400, 2000))
            {
                // pages counts the pages that asked for another. A fourth such page fails, so a
                // ticket may take up to four pages.
                for (int pages = 1; PrintPage(processor, page); pages++)
                {
                    Assert.InRange(pages, 1, 3);
                }
            }
            return lines;
        }

        static bool PrintPage(IPrintProcessor processor, Bitmap page)
        {
            bool more = false;
            using (Graphics graphics = Graphics.FromImage(page))
            {
                // The same bitmap serves every page, so it is cleared to white first.
                graphics.Clear(Color.White);
                Rectangle bounds = new Rectangle(0, 0, page.Width, page.Height);
                // The margins equal the page bounds, and there are no page settings.
                PrintPageEventArgs e = new PrintPageEventArgs(graphics, bounds, bounds, null);
                // Any message box shown while drawing fails the test.
                Assert.Null(MessageBoxes.While(() => processor.print(e)));
                more = e.HasMorePages;
            }
            return more;
        }

        [Fact]
        public void I74PTakeAway()
        {
            List<string> lines = Ticket("I74P", Place("Y", "Y", 2));
            Assert.Contains("消费单号：C001(外卖)", lines);
            Assert.Contains("姓名：赵六", lines);
            Assert.Contains("地址：示例路2号", lines);
            Assert.Contains("入单人　：张三", lines);
            Assert.Equal(2, lines.Count(line => line == "示例路2号"));
            // Here the 11-character name wraps after six characters.
            Assert.Contains("宫保鸡丁盖浇", lines);
            Assert.Contains("饭加蛋加辣", lines);
            Assert.Contains("5.00(送)", lines);
            Assert.Equal(new[] { "合计：", "61.00" }, lines.Skip(lines.Count - 2));
        }

        [Fact]
        public void I74CWithItsSums()
        {
            List<string> lines = Ticket("I74C", Place("N", "Y", 2));
            Assert.Contains("消费单号：C001", lines);
            Assert.Contains("消费总金额　：61.00", lines);
            Assert.Contains("已结算总金额：0.00", lines);
            Assert.DoesNotContain("姓名：赵六", lines);
            Assert.Equal(2, lines.Count(line => line == "A01"));
        }

        [Fact]
        public void I54PWithoutSums()
        {
            List<string> lines = Ticket("I54P", Place("N", "N", 2));
            Assert.Equal("一号包间", lines[0]);
            Assert.Contains("入单人　：张三", lines);
            Assert.Contains("入单时间：11:35", lines);
            // I54P wraps the same name after five characters.
            Assert.Contains("宫保鸡丁盖", lines);
            Assert.Contains("浇饭加蛋加辣", lines);
            Assert.Contains("2/份", lines);
            Assert.Contains("5.00(送)", lines);
            Assert.Equal(new[] { "合计：", "61.00" }, lines.Skip(lines.Count - 2));
        }

        [Fact]
        public void I54QHidesTheDishes()
        {
            List<string> lines = Ticket("I54Q", Place("Y", "Y", 2));
            Assert.Contains("消费单：C001(外卖)", lines);
            Assert.DoesNotContain("消费总金额　：61.00", lines);
            // The year is dropped: "2026-12-10 11:30:00" prints as "12-10 11:30:00".
            Assert.Contains("时间：12-10 11:30:00", lines);
            Assert.Contains("房台号：A01,A02", lines);
            // Two dishes give two "***", and no dish name appears.
            Assert.Equal(2, lines.Count(line => line == "***"));
            Assert.DoesNotContain("可乐", lines);
            Assert.Contains("5.00(送)", lines);
        }

        [Fact]
        public void P12()
        {
            List<string> lines = Ticket("P12", Bill);
            Assert.Contains("结算单：B001", lines);
            Assert.Contains("开单时间：12-10 11:30:00", lines);
            // The coupon name is cut to its first six characters: 周末八折优惠券 becomes 周末八折优惠.
            Assert.Contains("优 惠 券：周末八折优惠 1张", lines);
            // The dish name is cut to its first ten characters.
            Assert.Contains("宫保鸡丁盖浇饭加蛋加", lines);
            // These three markers must appear in this order.
            Assert.Equal(new[] { "1", "2#", "*" }, lines.Where(line => line == "1" || line == "2#" || line == "*"));
            Assert.Contains("5.00(送)", lines);
            Assert.Contains("11:30-12:45", lines);
            Assert.Contains("减 免 人：王五", lines);
            // The discount, followed by discount_sum in brackets.
            Assert.Contains("90%(6.10)", lines);
            Assert.Contains("现金人民币", lines);
            Assert.Contains("找零：0.10", lines);
        }

        [Fact]
        public void P54SForTheCustomer()
        {
            List<string> lines = Ticket("P54S", Bill);
            Assert.Contains("会  员：M0001", lines);
            // acc_sum and bonus_num, joined by one space.
            Assert.Contains("200.00 61", lines);
            // Three detail rows give three "***".
            Assert.Equal(3, lines.Count(line => line == "***"));
            // P54S shows fact_sum rather than sub_sum: 50.40 and 0.00(送).
            Assert.Contains("50.40", lines);
            Assert.Contains("0.00(送)", lines);
            Assert.Contains("结算人：李四", lines);
            Assert.Contains("地址：示例市示例路一号美食广场二楼", lines);
        }

        [Fact]
        public void CUSO()
        {
            List<string> lines = Ticket("CUSO", Bill);
            Assert.Equal("A01", lines[0]);
            Assert.Contains("12-10 12:45:00", lines);
            Assert.Contains("结算单：B001", lines);
            Assert.Contains("宫保鸡丁盖浇饭加蛋加", lines);
            Assert.Contains("2#", lines);
            Assert.Contains("折 扣：", lines);
            Assert.Equal(new[] { "总 计：", "49.90" }, lines.Skip(lines.Count - 2));
        }

        [Fact]
        public void CUNN()
        {
            List<string> lines = Ticket("CUNN", Bill);
            Assert.Equal("示例餐厅", lines[0]);
            Assert.Contains("结算人/时间：李四 12-10 12:45:00", lines);
            Assert.Contains("宫保鸡丁盖浇", lines);
            Assert.Contains("5.00(送)", lines);
            Assert.Contains("折 扣：", lines);
            Assert.Contains("地址：示例市示例路一号美食广场二楼", lines);
        }

        [Fact]
        public void P8()
        {
            List<string> lines = Ticket("P8", Bill);
            Assert.Contains("宫保鸡丁盖浇饭加蛋加辣", lines);
            Assert.Contains("优 惠 券：周末八折优惠券 1张", lines);
            Assert.Contains("90%(6.10)", lines);
            Assert.Contains("减免金额：", lines);
            Assert.Contains("现金人民", lines);
            Assert.Contains("收：50.00", lines);
        }

        [Fact]
        public void P8NW()
        {
            List<string> lines = Ticket("P8NW", Bill);
            // P8NW cuts the name to nine characters.
            Assert.Contains("宫保鸡丁盖浇饭加蛋", lines);
            Assert.Contains("56.00", lines);
            Assert.Contains("5.00(送)", lines);
            Assert.Contains("90%", lines);
            Assert.Contains("6.10", lines);
            Assert.DoesNotContain("减免金额：", lines);
        }

        [Fact]
        public void CUST()
        {
            List<string> lines = Ticket("CUST", Bill);
            Assert.Contains("结算人/时间：李四 12-10 12:45:00", lines);
            Assert.Contains("宫保鸡丁盖浇", lines);
            // unit_price 28.0 prints as 28, followed by quantity 2.
            Assert.Contains("28/2", lines);
            Assert.Contains("赠送可乐", lines);
            Assert.Contains("折 扣：", lines);
            Assert.Contains("总 计：", lines);
        }

        [Fact]
        public void P54()
        {
            List<string> lines = Ticket("P54", Bill);
            Assert.Contains("客数：4位", lines);
            Assert.Contains("宫保鸡丁盖浇饭加蛋加辣", lines);
            Assert.Contains("共消费：", lines);
            Assert.Contains("减免人：王五", lines);
            // The 14-character address wraps after twelve characters.
            Assert.Contains("地址：示例市示例路一号美食广场", lines);
            Assert.Contains("二楼", lines);
            Assert.Contains("找：0.10", lines);
        }

        [Fact]
        public void P54N()
        {
            List<string> lines = Ticket("P54N", Bill);
            Assert.Contains("宫保鸡丁盖浇", lines);
            Assert.Contains("1/瓶", lines);
            Assert.Contains("减免：", lines);
        }

        [Fact]
        public void QQ54()
        {
            List<string> lines = Ticket("QQ54", Bill);
            Assert.Contains("200.00 61", lines);
            Assert.Contains("房台：A01", lines);
            Assert.Contains("宫保鸡丁盖浇", lines);
            Assert.Contains("11:30-12:45", lines);
            Assert.Contains("减免人：王五", lines);
        }

        [Fact]
        public void PEP8()
        {
            List<string> lines = Ticket("PEP8", Bill);
            Assert.Contains("号码牌：18", lines);
            Assert.Contains("券 编 号：Q100", lines);
            Assert.Contains("宫保鸡丁盖浇饭加蛋加辣", lines);
            Assert.Contains("减 免 人：王五", lines);
            Assert.Contains("90%(6.10)", lines);
        }

        [Fact]
        public void CARD()
        {
            List<string> lines = Ticket("CARD", Xml.Of("member", "member_no=M0001", "member_name=赵六", "own_sum=500.00",
                "presentcash=50", "bonus_num=61", "acc_sum=550.00", "transdate=2026-12-10"));
            Assert.Contains("持 卡 人：  赵六", lines);
            Assert.Contains("本次储值：500.00", lines);
            Assert.Contains("赠送：50", lines);
            Assert.Contains("卡中余额：550.00", lines);
        }

        [Fact]
        public void ATicketLongerThanAPageGoesOnToTheNext()
        {
            // Forty dishes are too long for one 2000-pixel page but fit on two.
            IPrintProcessor processor = PrintProcessorFactory.getInstance().getPrintProcessor("I54P", Place("N", "N", 40));
            using (Bitmap page = new Bitmap(400, 2000))
            {
                // The same processor keeps its place, so the second call draws the rest.
                Assert.True(PrintPage(processor, page));
                Assert.False(PrintPage(processor, page));
            }
        }

        [Fact]
        public void PreItemsAreDrawnAtTheirPrintY()
        {
            // CUNN draws "消费单：..." before the body at PrintY 90, below a top margin of 5
            int[] rows = ChangedRows("CUNN", Bill, Bill.Replace("C001", "C999"));
            // C001 occurs in Bill only as consumesheet_no, so only lines printing it can differ.
            // The first and last changed rows must both fall within 95-110.
            Assert.NotEmpty(rows);
            Assert.InRange(rows.Min(), 95, 110);
            Assert.InRange(rows.Max(), 95, 110);
        }

        static int[] ChangedRows(string code, string xml, string otherXml)
        {
            // Only the first page of each rendering is drawn.
            using (Bitmap one = new Bitmap(300, 400))
            using (Bitmap other = new Bitmap(300, 400))
            {
                PrintPage(PrintProcessorFactory.getInstance().getPrintProcessor(code, xml), one);
                PrintPage(PrintProcessorFactory.getInstance().getPrintProcessor(code, otherXml), other);
                // A row counts as changed if any pixel in it differs between the two renderings.
                return Enumerable.Range(0, one.Height)
                    .Where(y => Enumerable.Range(0, one.Width).Any(x => one.GetPixel(x, y) != other.GetPixel(x, y))).ToArray();
            }
        }
    }
}
