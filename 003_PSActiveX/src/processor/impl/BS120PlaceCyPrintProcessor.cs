using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// Builds the "P12" receipt. All lines are produced by getPrintItemList, and the pre and post
	/// lists stay empty.
	/// </summary>
	public class BS120PlaceCyPrintProcessor:PrintProcessAdapter
	{
		/// <summary>
		/// Charset 134 is the GDI GB2312 charset, which the Chinese literals printed below need.
		/// </summary>
		private System.Drawing.Font chamberFont = new System.Drawing.Font("宋体", 16, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font yearFont = new System.Drawing.Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font textFont = new System.Drawing.Font("宋体", 10, FontStyle.Regular, GraphicsUnit.Point, 134);
		
		public BS120PlaceCyPrintProcessor()
		{
			
		}
		
		/**
		 * 打印模式标识
		 */
		public override String getIdentifier()
		{
			return "P12";
		}
		
		/**
		 * 前置打印项
		 */
		public override ArrayList getPreItemList()
		{
			return new ArrayList();
		}
		
		/**
		 * 获取正体打印项
		 */
		public override ArrayList getPrintItemList()
		{
			string discount = "";
			string balance_sum = "";
			string discount_sum = "";
			string zero = "";
			string servicefee_sum = "";
			string cal_sum = "";
			string free_sum = "";
			string freeemp = "";
			
			ArrayList printCellItem = new ArrayList();
			
			ArrayList chambers = content.getRowsByScope("chamber");
			// Only the first chamber row is used. An empty "chamber" scope makes this index throw.
			Row chamber = (Row)chambers[0];
			
			String chamberName = chamber.getCellText("chamberName");
			
			// The name is centred by its character count, capped at 16. Names of 16 or more
			// characters start at 0.
			int originSize = chamberName.Length;
			if(originSize > 16)
			{
				originSize = 16;
			}
			
			// The offset falls as the name grows, and integer division floors it: a 6-character
			// name gives (16 - 6) * 200 / 16 = 125.
			int leftoffset = (16 - originSize) * 200/16;
			printCellItem.Add(new PrintItem(chamberName, leftoffset, true, this.chamberFont));
			String chamber_line2 = chamber.getCellText("chamber_line2");
			if(null != chamber_line2 && chamber_line2.Length > 0)
			{
				originSize = chamber_line2.Length;
				if(originSize > 21)
				{
					originSize = 21;
				}
			
				// The second line is centred by the same rule with a cap of 21 and 10 per missing
				// character. An 11-character line starts at (21 - 11) * 10 = 100.
				leftoffset = (21 - originSize) * 10;
				printCellItem.Add(new PrintItem(chamber_line2, leftoffset, true, this.yearFont));
			}
			printCellItem.Add(new PrintItem("------------------------------------------------------", 0, true, this.textFont));
			
			String address = chamber.getCellText("address");
			String telphone = chamber.getCellText("telphone");

			ArrayList balances = content.getRowsByScope("balancesheet");
			Row balance = (Row)balances[0];
			
			String balancesheet_id = balance.Id;

			printCellItem.Add(new PrintItem("消费单：" + balance.getCellText("consumesheet_no"),0, true ,this.textFont));
			printCellItem.Add(new PrintItem("结算单：" + balancesheet_id,210,false,this.textFont));
			
			String consume_time = balance.getCellText("consume_time");
			// A value longer than 10 characters drops its first 5, so the pattern yyyy-MM-dd
			// HH:mm:ss prints as MM-dd HH:mm:ss. Values of 10 or fewer characters print whole.
			if(consume_time != null && consume_time.Length > 10)
			{
				consume_time = consume_time.Substring(5);
			}
			
			String balance_time = balance.getCellText("balance_time");
			if(balance_time != null && balance_time.Length > 10)
			{
				balance_time = balance_time.Substring(5);
			}
			
			
			printCellItem.Add(new PrintItem("开单人：" + balance.getCellText("newemp_name"), 0, true ,this.textFont));
			printCellItem.Add(new PrintItem("开单时间：" + consume_time,210,false,this.textFont));
			String promotionticket_name = balance.getCellText("promotionticket_name");
			if(promotionticket_name != null && promotionticket_name.Length > 0)
			{
				// The name is cut to 6 characters so the quantity and the ticket number at 210
				// still fit on the row.
				if(promotionticket_name.Length > 6)
				{
					promotionticket_name = promotionticket_name.Substring(0,6);
				}
				printCellItem.Add(new PrintItem("优 惠 券：" + promotionticket_name + " " + balance.getCellText("promotionticket_quantity") + "张",0, true ,this.textFont));
				printCellItem.Add(new PrintItem("券 编 号：" + balance.getCellText("promotionticket_no"),210,false,this.textFont));
			}
			printCellItem.Add(new PrintItem("会员卡：" + balance.getCellText("member_no"), 0, true ,this.textFont));
			// The account sum and bonus figures print without labels, at fixed x positions after
			// the member number.
			printCellItem.Add(new PrintItem( balance.getCellText("acc_sum"),140,false,this.textFont));
			printCellItem.Add(new PrintItem( balance.getCellText("bonus_num"),290,false,this.textFont));
			// These values are read here but printed only in the totals block after the item rows.
			discount = balance.getCellText("discount");
			discount_sum = balance.getCellText("discount_sum");
			zero = balance.getCellText("zero");
			servicefee_sum = balance.getCellText("servicefee_sum");
			balance_sum = balance.getCellText("balance_sum");
			cal_sum = balance.getCellText("cal_sum");
			free_sum = balance.getCellText("free_sum");
			freeemp = balance.getCellText("freeemp_name");
			
			printCellItem.Add(new PrintItem("------------------------------------------------------", 0, true, this.textFont));
			
			
			String place_no = balance.getCellText("place_no");
			// The table number is cut to 10 characters so it stays clear of the guest count at
			// 220.
			if(place_no.Length > 10)
			{
				place_no = place_no.Substring(0,10);
			}
			printCellItem.Add(new PrintItem("房台：" + place_no, 0, true, this.textFont));
			printCellItem.Add(new PrintItem("客数：" + balance.getCellText("person_num") + "位", 220, false, this.textFont));
			
			printCellItem.Add(new PrintItem("序号", 0, true, this.textFont));
			// Header offsets differ from the data offsets below (40/30, 200/185, 250/230,
			// 305/290). Move both together when shifting a column.
			printCellItem.Add(new PrintItem("菜品", 40, false, this.textFont));
			printCellItem.Add(new PrintItem("单价", 200, false, this.textFont));
			printCellItem.Add(new PrintItem("数量", 250, false, this.textFont));
			printCellItem.Add(new PrintItem("应收金额", 305, false, this.textFont));
			
			ArrayList sheetdetails = content.getRowsByScope("sheetdetail");
			// Only numbered rows advance indexNo. Suite rows print "*" and use no number, so the
			// row sequence normal, suite, discount prints 1, *, 2#.
			int indexNo = 1;
			foreach(Row row in sheetdetails)
			{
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
				// Item names are cut to 10 characters to keep them left of the price column.
				if(name.Length > 10)
				{
					name = name.Substring(0,10);
				}
				printCellItem.Add(new PrintItem(name, 30, false, this.textFont));
				printCellItem.Add(new PrintItem(row.getCellText("unit_price"), 185, false, this.textFont));
				printCellItem.Add(new PrintItem(row.getCellText("quantity") + "/" + row.getCellText("unit_name"), 230, false, this.textFont));
				
				String sub_sum = row.getCellText("sub_sum");
				// A present row keeps its amount and appends "(送)". The total is not changed here.
				if(row.getCellText("ispresent_flag") != null && row.getCellText("ispresent_flag").Equals("Y"))
				{
					sub_sum = sub_sum + "(送)";
				}
				
				printCellItem.Add(new PrintItem(sub_sum, 290, false, this.textFont));
				
				//如果为计时项目，添加时间说明
				if("Y".Equals(row.getCellText("isautotime_flag")))
				{
					printCellItem.Add(new PrintItem(row.getCellText("during"),50, true, this.textFont));
				}
			}
			
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			
			
			printCellItem.Add(new PrintItem("结 算 人：" + balance.getCellText("balemp_name"), 0, true, this.textFont));
			printCellItem.Add(new PrintItem("总金额：", 210, false , this.textFont));
			printCellItem.Add(new PrintItem(cal_sum, 258, false , this.textFont));
			printCellItem.Add(new PrintItem("结算时间：" + balance_time, 0, true, this.textFont));
			printCellItem.Add(new PrintItem("折  扣：", 210, false , this.textFont));
			printCellItem.Add(new PrintItem(discount + "(" + discount_sum + ")", 260, false , this.textFont));
			
			// The relief lines are skipped only for the exact trimmed text "0.00". A value such as
			// "0" or "0.0" still prints them.
			if(!free_sum.Trim().Equals("0.00"))
			{
				printCellItem.Add(new PrintItem("减 免 人：" + freeemp, 0, true, this.textFont));
				printCellItem.Add(new PrintItem("减  免：", 210, false , this.textFont));
				printCellItem.Add(new PrintItem(free_sum, 258, false , this.textFont));
			}
			
			printCellItem.Add(new PrintItem("服 务 费：", 0, true , this.textFont));
			printCellItem.Add(new PrintItem(servicefee_sum, 44, false , this.textFont));
			printCellItem.Add(new PrintItem("合  计：", 210, false , this.textFont));
			printCellItem.Add(new PrintItem(balance_sum, 258, false , this.textFont));
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			
			ArrayList paysheets = content.getRowsByScope("paysheet");
			// One row is printed per payment. With no payment rows, the two blank lines meet. A
			// null method becomes empty, and the method is cut to 6 characters.
			foreach(Row paysheet in paysheets)
			{
				String manner = paysheet.getCellText("paymethod");
				if(manner == null)
				{
					manner = "";
				}
				if(manner.Length > 6)
				{
					manner = manner.Substring(0,6);
				}
				printCellItem.Add(new PrintItem(manner, 0, true, this.textFont));
				printCellItem.Add(new PrintItem("收款：" + paysheet.getCellText("pay_sum"), 120, false, this.textFont));
				printCellItem.Add(new PrintItem("找零：" + paysheet.getCellText("charge_sum"), 250, false, this.textFont));
			}
			
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("地址：" + address, 0, true, this.textFont));
			printCellItem.Add(new PrintItem("电话：" + telphone, 0, true, this.textFont));
			
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("欢迎光临 谢谢惠顾！", 110, true, this.yearFont));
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
			// The body starts at y 0 because this layout has no pre items.
			return 0;
		}
		
		/**
		 * 每页行数
		 */
		public override int getPageLineCount()
		{
			// Each page holds 24 body lines.
			return 24;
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
