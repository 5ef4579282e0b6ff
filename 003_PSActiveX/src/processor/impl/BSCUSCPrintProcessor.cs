using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// Builds the "CUSO" slip. Its header is placed by absolute y values in the pre list, and the
	/// body starts under it.
	/// </summary>
	public class BSCUSCPrintProcessor:PrintProcessAdapter
	{
		private System.Drawing.Font chamberFont = new System.Drawing.Font("宋体", 16, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font yearFont = new System.Drawing.Font("宋体", 14, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font textFont = new System.Drawing.Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Point, 134);
		
		public BSCUSCPrintProcessor()
		{
			
		}
		
		/**
		 * 打印模式标识
		 */
		public override String getIdentifier()
		{
			return "CUSO";
		}
		
		/**
		 * 前置打印项
		 */
		public override ArrayList getPreItemList()
		{
			ArrayList preCellItem = new ArrayList();
			ArrayList balances = content.getRowsByScope("balancesheet");
			Row balance = (Row)balances[0];
			
			
			
			String balancesheet_id = balance.Id;
			
			String place_no = balance.getCellText("place_no");
			// The table number is cut to 12 characters and marked with "...", so it prints as at
			// most 15 characters before the employee name at 220.
			if(place_no.Length > 12)
			{
				place_no = place_no.Substring(0,12);
				place_no += "...";
			}
			
			// In the pre list the third argument is a y coordinate: 0, 26 and 46 give three header
			// rows.
			preCellItem.Add(new PrintItem(place_no, 0 ,0 ,this.chamberFont));
			preCellItem.Add(new PrintItem(balance.getCellText("balemp_name"),220 ,0 , this.textFont));
			
			String balance_time = balance.getCellText("balance_time");
			if(balance_time != null && balance_time.Length > 10)
			{
				// As elsewhere, a time longer than 10 characters loses its first 5 characters.
				balance_time = balance_time.Substring(5);
			}
			
			preCellItem.Add(new PrintItem(balance_time,330 ,0 , this.textFont));
			
			preCellItem.Add(new PrintItem("消费单：" + balance.getCellText("consumesheet_no"),0, 26 ,this.textFont));
			preCellItem.Add(new PrintItem("结算单：" + balancesheet_id,250,26,this.textFont));
			// This separator is placed at y 46, the value getBodyY returns. Change both together
			// if header rows are added.
			preCellItem.Add(new PrintItem("------------------------------------------------------",0, 46, this.textFont));
			
			return preCellItem;
		}
		
		/**
		 * 获取正体打印项
		 */
		public override ArrayList getPrintItemList()
		{
			String discount_sum = "";
			String zero = "";
			String servicefee_sum = "";
			String service_rate = "";
			String balance_sum = "";
			String cal_sum = "";
			
			ArrayList printCellItem = new ArrayList();
			
			ArrayList balances = content.getRowsByScope("balancesheet");
			Row balance = (Row)balances[0];
			
			String balancesheet_id = balance.Id;
			
			// The discount shown here comes from "input_discount", not "discount_sum".
			discount_sum = balance.getCellText("input_discount");
			zero = balance.getCellText("zero");
			servicefee_sum = balance.getCellText("servicefee_sum");
			service_rate = balance.getCellText("service_rate");
			balance_sum = balance.getCellText("balance_sum");
			cal_sum = balance.getCellText("cal_sum");
			
			printCellItem.Add(new PrintItem("序号", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("菜品", 50, false, this.textFont));
			printCellItem.Add(new PrintItem("单价", 230, false, this.textFont));
			printCellItem.Add(new PrintItem("数量", 295, false, this.textFont));
			printCellItem.Add(new PrintItem("应收金额", 355, false, this.textFont));
			
			ArrayList sheetdetails = content.getRowsByScope("sheetdetail");
			int indexNo = 1;
			foreach(Row row in sheetdetails)
			{
					// Suite rows print "*" without using a number, and discount rows get "#". This
					// matches the other receipts.
					if(row.getCellText("issuititem_flag") != null && row.getCellText("issuititem_flag").Equals("Y"))
					{
						printCellItem.Add(new PrintItem("*", 0, true, this.textFont));
					}
					else if(row.getCellText("isdiscount_flag") != null && row.getCellText("isdiscount_flag").Equals("Y"))
					{
						printCellItem.Add(new PrintItem((indexNo ++)+ "#", 0, true, this.textFont));
					}
					else
					{
						printCellItem.Add(new PrintItem((indexNo ++) + "", 0, true, this.textFont));			
					}
				
				String name = row.getCellText("consumeitem_name");
				if(name.Length > 10)
				{
					name = name.Substring(0,10);
				}
				printCellItem.Add(new PrintItem(name, 40, false, this.textFont));
				printCellItem.Add(new PrintItem(row.getCellText("unit_price"), 215, false, this.textFont));
				// Only the quantity is printed here, without the unit name.
				printCellItem.Add(new PrintItem(row.getCellText("quantity"), 278, false, this.textFont));
				String sub_sum = row.getCellText("sub_sum");
				if(row.getCellText("ispresent_flag") != null && row.getCellText("ispresent_flag").Equals("Y"))
				{
					sub_sum = sub_sum + "(送)";
				}
				
				printCellItem.Add(new PrintItem(sub_sum, 340, false, this.textFont));
			}
			
			printCellItem.Add(new PrintItem("------------------------------------------------------", 0, true, this.textFont));
			
			// The discount row is skipped when the text is null or trims to exactly "100%". Any
			// other form of full price still prints it.
			if(discount_sum != null && !discount_sum.Trim().Equals("100%"))
			{
			printCellItem.Add(new PrintItem("折 扣：", 120, true, this.textFont));
			printCellItem.Add(new PrintItem(discount_sum, 200, false, this.textFont));
			}
			printCellItem.Add(new PrintItem("服务费：", 120, true, this.textFont));
			printCellItem.Add(new PrintItem(service_rate, 200, false, this.textFont));
			printCellItem.Add(new PrintItem(servicefee_sum, 340, false, this.textFont));
			printCellItem.Add(new PrintItem("总 计：", 120, true, this.textFont));
			printCellItem.Add(new PrintItem(balance_sum, 340, false, this.textFont));
			
			return printCellItem;
		}
		
		/**
		 * 后置打印项
		 */
		public override ArrayList getPostItemList()
		{
			return new ArrayList();
		}
		
		/**
		 * 打印正体起始行y坐标
		 */
		public override int getBodyY()
		{
			return 46;
		}
		
		/**
		 * 每页行数
		 */
		public override int getPageLineCount()
		{
			// Each page holds 27 body lines at the 12-point text size.
			return 27;
		}
		
		/**
		 * 打印边距
		 */
		public override float getTopMargin()
		{
			return 5;
		}

		/**
		 * 左边距
		 */
		public override float getLeftMargin()
		{
			return 2;
		}
		
		/**
		 * 垂直行间距
		 */
		public override float getRowInterval()
		{
			return 2;
		}
		
		
		/**
		 * 水平列间距
		 */
		public override float getColInterval()
		{
			return 1;
		}
	}
}
