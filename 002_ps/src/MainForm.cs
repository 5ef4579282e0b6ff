using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using cn.norvenex.ps.data;
using cn.norvenex.ps.processor;

namespace cn.norvenex.ps {
	/// <summary>
	/// 打印服务器主窗口：定时查询打印任务并打印
	/// </summary>
	public class MainForm : Form {
		private PrintDocument printDocument;
		private Timer timer;
		private ListBox listBox;
		private Button rePrintButton;
		private IPrintProcessor currentProcessor;

		public MainForm() {
			InitializeComponent();
			timer.Start();
		}

		private void InitializeComponent() {
			this.printDocument = new PrintDocument();
			this.timer = new Timer();
			this.listBox = new ListBox();
			this.rePrintButton = new Button();

			this.printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
			this.timer.Interval = 3000;
			this.timer.Tick += new EventHandler(timer_Tick);

			this.listBox.Dock = DockStyle.Fill;
			this.rePrintButton.Dock = DockStyle.Bottom;
			this.rePrintButton.Text = "重新打印";
			this.rePrintButton.Click += new EventHandler(rePrintButton_Click);

			this.Controls.Add(this.listBox);
			this.Controls.Add(this.rePrintButton);
			this.Text = "打印服务器";
			this.Width = 480;
			this.Height = 360;
			this.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
		}

		//查询打印任务并打印，打印失败的任务存入重打表
		private void timer_Tick(object sender, EventArgs e) {
			// Stopped while the queue is processed so that ticks can't overlap. It is restarted in
			// finally even after a database error.
			timer.Stop();
			try {
				PrintDataReader reader = PrintDataReader.getInstance();
				foreach(PrintVO printVO in reader.findPrintVOs()) {
					if (!print(printVO)) {
						// The failed job is copied to sys_reprint before it is deleted from
						// sys_print. If the insert throws, the delete is skipped and the job is
						// read again on the next tick.
						reader.insertRePrintVO(printVO);
					}
					reader.deletePrintVO(printVO.PRINT_PKNO);
				}
			} catch(Exception exc) {
				log(exc.Message);
			} finally {
				timer.Start();
			}
		}

		//重新打印重打表中的任务，打印成功的删除
		private void rePrintButton_Click(object sender, EventArgs e) {
			try {
				PrintDataReader reader = PrintDataReader.getInstance();
				foreach(PrintVO printVO in reader.findRePrintVOs()) {
					// Only jobs that print are removed. Failures stay in sys_reprint for the next
					// press.
					if (print(printVO)) {
						reader.deleteRePrintVO(printVO.PRINT_PKNO);
					}
				}
			} catch(Exception exc) {
				log(exc.Message);
			}
		}

		/// <summary>
		/// Answers false for an empty printer name, an invalid printer, an unregistered type code
		/// or any exception.
		/// </summary>
		private bool print(PrintVO printVO) {
			bool printed = false;
			try {
				if (printVO.PRINTER_NAME.Length > 0) {
					try {
						printDocument.PrinterSettings.PrinterName = printVO.PRINTER_NAME;
					} catch(NullReferenceException) {
						// Mono keeps the name, then fails to read the settings of a printer it doesn't have
					}
					if (printDocument.PrinterSettings.IsValid) {
						// Must be set before Print, because the PrintPage handler draws through
						// currentProcessor.
						currentProcessor = PrintProcessorFactory.getInstance().getPrintProcessor(printVO.PRINTTYPE_CODE, printVO.PRINT_CONTENT);
						if (currentProcessor != null) {
							// Raises PrintPage once per page until the processor reports no more
							// pages.
							printDocument.Print();
							printed = true;
						}
					}
				}
			} catch(Exception) {
				printed = false;
			}
			log(printVO.PRINT_PKNO + " " + printVO.PRINTTYPE_CODE + " " + printVO.PRINTER_NAME + " " + (printed ? "已打印" : "打印失败"));
			return printed;
		}

		private void log(string text) {
			listBox.Items.Add(DateTime.Now.ToString("HH:mm:ss") + " " + text);
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e) {
			currentProcessor.print(e);
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
			// Stopped first, so no tick runs against the connection after it closes.
			timer.Stop();
			try {
				DataExecutor.closeSqlConnection();
			} catch(Exception) {
				// the connection failed to close: the window closes all the same
			}
		}
	}
}
