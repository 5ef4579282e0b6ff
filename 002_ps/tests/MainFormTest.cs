using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using cn.norvenex.ps;
using PSActiveX.Tests;
using Xunit;

namespace ps.Tests
{
    // The print server's own job, from start to end: the SQL Server stand-in, config.xml, MainForm shown as Bootstrap does.
    public class MainFormTest : IClassFixture<StandIn>, IDisposable
    {
        static readonly string Order = Xml.Of("csdetail", "consumesheet_no=C001", "istogo_flag=N", "place_no=A01",
            "consumeitem_name=宫保鸡丁", "quantity=2", "unit_name=份", "ispresent_flag=N", "isUpdate=false",
            "addemp_name=张三", "input_time=11:35");

        readonly StandIn standIn;
        readonly IDisposable config;

        /// <summary>
        /// The StandIn fixture and its database serve the whole class, so each test empties both
        /// job tables first.
        /// </summary>
        public MainFormTest(StandIn standIn)
        {
            this.standIn = standIn;
            config = StandIn.UseConfig("127.0.0.1," + standIn.Port, "<printer name=\"KitchenPrinter\"/>", "<printer name=\"BarPrinter\"/>");
            standIn.Sql("delete from sys_print; delete from sys_reprint;");
        }

        public void Dispose()
        {
            // closing the window, as its user does, stops its timer
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
            config.Dispose();
        }

        static string Job(string table, string pkno, string printer)
        {
            // Columns are positional; nothing is escaped, so arguments and Order must hold no
            // single quote.
            return "insert into " + table + " values('" + pkno + "', '" + printer + "', 'O75', '" + Order + "');";
        }

        // MainForm, as Bootstrap shows it; the test's end closes it
        static MainForm Show()
        {
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        // waits until the condition holds, closing each message box; answers the last one's text
        static string Run(MainForm form, Func<bool> until)
        {
            return MessageBoxes.While(() =>
            {
                // At most 300 × 50 ms, about 15 s, then returns with the condition unmet and the
                // asserts after report it.
                for (int i = 0; i < 300 && !until(); i++)
                {
                    // Lets the form's timer tick on this thread between sleeps.
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            });
        }

        static string[] Lines(MainForm form)
        {
            // The form must have exactly one ListBox; Single throws otherwise.
            return form.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
        }

        [Fact]
        public void PrintsAJobAndDeletesIt()
        {
            string[] before = Printed.Pdfs();
            standIn.Sql(Job("sys_print", "K1", "KitchenPrinter"));
            MainForm form = Show();
            Run(form, () => Lines(form).Any(line => line.EndsWith(" K1 O75 KitchenPrinter 已打印")));
            Assert.Equal("0", standIn.Sql("select count(*) from sys_print"));
            string text = Printed.NewPdfText(before, 30);
            Assert.Contains("消费单号：C001", text);
            Assert.Contains("宫保鸡丁", text);
        }

        [Fact]
        public void KeepsAJobThatFailedToPrintForReprinting()
        {
            standIn.Sql(Job("sys_print", "B1", "BarPrinter"));
            MainForm form = Show();
            Run(form, () => Lines(form).Any(line => line.EndsWith(" B1 O75 BarPrinter 打印失败")));
            Assert.Equal("0", standIn.Sql("select count(*) from sys_print"));
            // The job moves to sys_reprint; sqlite3 joins columns with "|".
            Assert.Equal("B1|BarPrinter|O75", standIn.Sql("select print_pkno, printer_name, printtype_code from sys_reprint"));
        }

        [Fact]
        public void ReprintsAKeptJobAndRemovesIt()
        {
            string[] before = Printed.Pdfs();
            standIn.Sql(Job("sys_reprint", "R1", "KitchenPrinter") + Job("sys_reprint", "R2", "BarPrinter"));
            MainForm form = Show();
            // PerformClick runs the handler synchronously, so no Run is needed; one click reprints
            // R1 and leaves R2.
            form.Controls.OfType<Button>().Single(button => button.Text == "重新打印").PerformClick();
            Assert.Contains(Lines(form), line => line.EndsWith(" R1 O75 KitchenPrinter 已打印"));
            Assert.Equal("R2", standIn.Sql("select print_pkno from sys_reprint"));
            Assert.Contains("宫保鸡丁", Printed.NewPdfText(before, 30));
        }

        [Fact]
        public void GoesOnWhenTheDatabaseIsBack()
        {
            standIn.Stop();
            try
            {
                MainForm form = Show();
                // With the server down the first line must mention the database, and only one line
                // is shown.
                string shown = Run(form, () => Lines(form).Length > 0);
                Assert.Contains("数据库", shown);
                Assert.Single(Lines(form));
                standIn.Start();
                standIn.Sql(Job("sys_print", "K2", "KitchenPrinter"));
                Run(form, () => Lines(form).Any(line => line.EndsWith(" K2 O75 KitchenPrinter 已打印")));
                Assert.Equal("0", standIn.Sql("select count(*) from sys_print"));
            }
            finally
            {
                // Later tests share the fixture; Start skips a running server.
                standIn.Start();
            }
        }
    }
}
