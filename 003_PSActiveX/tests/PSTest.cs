using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using cn.norvenex.ps;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PSActiveX.Tests
{
    public class PSTest
    {
        // cups-pdf writes each ticket of the KitchenPrinter queue here
        static readonly string PdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        static string[] Pdfs()
        {
            return Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : new string[0];
        }

        static string NewPdfText(string[] before, int seconds)
        {
            for (int i = 0; i < seconds * 4; i++)
            {
                string pdf = Pdfs().Except(before).FirstOrDefault();
                if (pdf != null)
                {
                    Thread.Sleep(500);
                    Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
                    string text = pdftotext.StandardOutput.ReadToEnd();
                    pdftotext.WaitForExit();
                    return text;
                }
                Thread.Sleep(250);
            }
            return null;
        }

        [Fact]
        public void PrintsTheTicketOnTheNamedPrinter()
        {
            string[] before = Pdfs();
            using (PS ps = new PS())
            {
                ps.print("KitchenPrinter", "BONS", Xml.Of(
                    "accountdetail", "member_no=M0001", "in_bonus_num=120", "out_bonus_num=20", "cur_bonus_num=100", "emp_name=王小明"));
            }
            string text = NewPdfText(before, 30);
            Assert.NotNull(text);
            Assert.Contains("积分单", text);
            Assert.Contains("会员号：M0001", text);
            Assert.Contains("现积分：100", text);
            Assert.Contains("扣减人：王小明", text);
        }

        [Fact]
        public void NamesAMissingPrinterAndPrintsNothing()
        {
            string[] before = Pdfs();
            string shown;
            using (PS ps = new PS())
            {
                shown = MessageBoxes.While(() => ps.print("NoSuchPrinter", "BONS", Xml.Of("accountdetail", "member_no=M0001")));
            }
            Assert.Equal("系统没有名称为NoSuchPrinter的打印机，请仔细检查您的设置是否正确！", shown);
            Assert.Null(NewPdfText(before, 5));
        }
    }
}
