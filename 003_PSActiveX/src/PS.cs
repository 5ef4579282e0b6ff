/*
 * Hosts a COM-visible printing control. The print method chooses a printer by name, takes an
 * IPrintProcessor from PrintProcessorFactory loaded with the content, then calls
 * PrintDocument.Print. Each PrintPage event that Print raises passes its page to that processor.
 * currentProcessor is the state shared between the two steps, so it must be set before Print runs.
 * Failures are shown in message boxes rather than thrown to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using cn.norvenex.ps.processor;

namespace cn.norvenex.ps
{
	/// <summary>
	/// PS   Printer Server .
	/// </summary>
	[Guid("95F0E6C2-2F91-49ae-B55F-29D7A0073EE4")]
	public class PS : System.Windows.Forms.UserControl, IObjectSafety
	{
		private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 1;
		private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 2;

		private PrintDocument printDocument;
		private NotifyIcon notifyIcon;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Written by each print call and read in printDocument_PrintPage.
		/// </summary>
		private IPrintProcessor currentProcessor;

		public PS()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // notifyIcon was created inside components, so disposing components also removes the
            // tray icon.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// 打印的方法
        /// </summary>
        /// <param name="printer_name">打印机名称</param>
        /// <param name="printtype_code">打印类型代码</param>
        /// <param name="print_content">打印内容</param>
        public void print(String printer_name, String printtype_code, String print_content)
		{
            // A null or empty name leaves this false without any message, so nothing prints; a
            // name the system does not know shows an error box instead.
            bool isPrinterValid = true;
            if ((printer_name != null) && (printer_name.Length > 0))
            {
                try
                {
                    printDocument.PrinterSettings.PrinterName = printer_name;
                }
                catch (NullReferenceException)
                {
                    // Mono keeps the name, then fails to read the settings of a printer it doesn't have
                }
                if (!printDocument.PrinterSettings.IsValid)
                {
                    isPrinterValid = false;
                    System.Windows.Forms.MessageBox.Show("系统没有名称为" + printer_name + "的打印机，请仔细检查您的设置是否正确！", "错误");
                }
            }
            else
            {
                isPrinterValid = false;
            }

            bool isPrintProcessValid = true;
            try
            {
                // Runs even when the printer check failed, so the content is still parsed. An
                // unknown code gives null and no message, while a null code or unparsable content
                // throws into the catch below.
                this.currentProcessor = PrintProcessorFactory.getInstance().getPrintProcessor(printtype_code, print_content);
                if (this.currentProcessor == null)
                {
                    isPrintProcessValid = false;
                }
            }
            catch (Exception)
            {
                isPrintProcessValid = false;
                System.Windows.Forms.MessageBox.Show("获取打印处理器中出现错误！", "错误");
            }

            if (isPrintProcessValid)
            {
                if (isPrinterValid)
                {
                    try
                    {
                        printDocument.Print();
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("打印过程中出现错误！", "错误");
                    }
                }
            }
		}

		
		/// <summary>
		/// Answers flag 1 as both supported and enabled, whatever riid is asked about.
		/// </summary>
		public void GetInterfacceSafyOptions(System.Int32 riid, out System.Int32  pdwSupportedOptions, out System.Int32 pdwEnabledOptions)
		{
			pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER;
			pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER;
		}

		public void SetInterfaceSafetyOptions(System.Int32 riid, System.Int32 dwOptionsSetMask, System.Int32 dwEnabledOptions)
		{
		}

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PS));

            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);

            // add event listener
            this.printDocument.PrintPage +=new PrintPageEventHandler(printDocument_PrintPage);

			//载入图片到notifyicon
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "恒远打印控制台";
			this.notifyIcon.Visible = true;
			
			//
            // PS
            // 
            this.Name = "PS";

        }

		/// <summary>
		/// Called for each page while Print runs, always with the processor fetched by the latest
		/// print call.
		/// </summary>
		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			currentProcessor.print(e);
		}
	}

	#region 对象安全接口
	/// <summary>
	/// This GUID is the COM IObjectSafety interface ID. As an IUnknown-based interface it binds by
	/// method order, not by name, so the two methods must keep this order.
	/// </summary>
	[Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IObjectSafety
	{
		void GetInterfacceSafyOptions(
			int		riid,	// interface id
			out int		pdwSupportedOptions, 
			out int		pdwEnabledOptions);

		void SetInterfaceSafetyOptions(
			int		riid, 
			int		dwOptionsSetMask,
			int		dwEnabledOptions);
	}
	#endregion
}
