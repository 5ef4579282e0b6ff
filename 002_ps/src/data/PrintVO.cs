namespace cn.norvenex.ps.data
{
	/// <summary>
	/// PrintVO 的摘要说明。
	/// </summary>
	public class PrintVO
	{
		//打印信息实体对象
		private string print_pkno;
		private string printer_name;
		private string printtype_code;
		private string print_content;
        /// <summary>
        /// 打印信息是一个简单数据类
        /// </summary>
        /// <param name="print_pkno">主键</param>
        /// <param name="printer_name">打印机名</param>
        /// <param name="printtype_code">票据类型</param>
        /// <param name="print_content">打印内容</param>
		public PrintVO(string print_pkno,string printer_name,string printtype_code,string print_content)
		{
            //初始化
			this.print_pkno    = print_pkno;
			// No argument is checked, so null or empty values are stored as given and returned
			// unchanged by the properties.
			this.printer_name  = printer_name;
			this.printtype_code= printtype_code;
			this.print_content = print_content;
		}
		/// <summary>
		/// Setters skip checks too, so any field can be replaced after construction and every
		/// holder sees the change.
		/// </summary>
		public string PRINT_PKNO
		{
			get{
				return this.print_pkno;
			}
			set{
				this.print_pkno = value;
			}
		}
		
		public string PRINTER_NAME
		{
			get{
				return this.printer_name;
			}
			set{
				this.printer_name = value;
			}
		} 
		public string PRINT_CONTENT
		{
			get{
				return this.print_content;
			}
			set{
				this.print_content = value;
			}
		}
		public string PRINTTYPE_CODE
		{
			get{
				return this.printtype_code;
			}
			set{
				this.printtype_code = value;
			}
		}
	}
}
