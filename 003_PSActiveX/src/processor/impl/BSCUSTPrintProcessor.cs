using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// Builds the "P54S" receipt. It uses an 8-point body font and offsets under about 160, for a
	/// narrow paper width.
	/// </summary>
	public class BSCUSTPrintProcessor:PrintProcessAdapter
	{
		private System.Drawing.Font chamberFont = new System.Drawing.Font("宋体", 16, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font yearFont = new System.Drawing.Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font textFont = new System.Drawing.Font("宋体", 8, FontStyle.Regular, GraphicsUnit.Point, 134);
		
		public BSCUSTPrintProcessor()
		{
			
		}
		
		/**
		 * 打印模式标识
		 */
		public override String getIdentifier()
		{
			return "P54S";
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
			string balance_sum = "";
			string discount_sum = "";
			string zero = "";
			string servicefee_sum = "";
			string cal_sum = "";
			ArrayList printCellItem = new ArrayList();
			
			ArrayList chambers = content.getRowsByScope("chamber");
			Row chamber = (Row)chambers[0];
			
			String chamberName = chamber.getCellText("chamberName");
			int originSize = chamberName.Length;
			// The shop name is centred with a cap of 8 characters. A 5-character name starts at (8
			// - 5) * 100 / 8 = 37, after integer division.
			if(originSize > 8)
			{
				originSize = 8;
			}
			
			int leftoffset = (8 - originSize) * 100/8;
			printCellItem.Add(new PrintItem(chamberName, leftoffset, true, this.chamberFont));
			
			String address = chamber.getCellText("address");
			String telphone = chamber.getCellText("telphone");
			String chamber_line2 = chamber.getCellText("chamber_line2");
			if(null != chamber_line2 && chamber_line2.Length > 0)
			{
				originSize = chamber_line2.Length;
				if(originSize > 11)
				{
					originSize = 11;
				}
			
				// The second line uses a cap of 11 and 9 per missing character. A 7-character line
				// starts at (11 - 7) * 9 = 36.
				leftoffset = (11 - originSize) * 9;
				printCellItem.Add(new PrintItem(chamber_line2, leftoffset, true, this.yearFont));
			}
			printCellItem.Add(new PrintItem("-------------------------------------", 0, true, this.textFont));

			ArrayList balances = content.getRowsByScope("balancesheet");
			Row balance = (Row)balances[0];
			
			
			
			String balancesheet_id = balance.Id;
			printCellItem.Add(new PrintItem("消费单：" + balance.getCellText("consumesheet_no"),0, true ,this.textFont));
			// On this width the sheet numbers each take their own row instead of sharing one.
			printCellItem.Add(new PrintItem("结算单：" + balancesheet_id,0, true,this.textFont));
			
			String member_no = balance.getCellText("member_no");
			// The member lines print only when a member number is present. The account sum and
			// bonus then share one line.
			if(member_no != null && member_no.Length > 0)
			{
				printCellItem.Add(new PrintItem("会  员：" + member_no,0, true ,this.textFont));
				printCellItem.Add(new PrintItem(balance.getCellText("acc_sum") + " " + balance.getCellText("bonus_num"),0, true ,this.textFont));
			}
			
			String consume_time = balance.getCellText("consume_time");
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
			printCellItem.Add(new PrintItem("时间：" + consume_time, 90,false,this.textFont));
			String promotionticket_name = balance.getCellText("promotionticket_name");
			if(promotionticket_name != null && promotionticket_name.Length > 0)
			{
				// Unlike the P12 receipt, the coupon name is not cut here.
				printCellItem.Add(new PrintItem("优 惠 券：" + promotionticket_name + " " + balance.getCellText("promotionticket_quantity") + "张",0, true ,this.textFont));
				printCellItem.Add(new PrintItem("券 编 号：" + balance.getCellText("promotionticket_no"),0, true ,this.textFont));
			}
			
			discount_sum = balance.getCellText("input_discount");
			zero = balance.getCellText("zero");
			servicefee_sum = balance.getCellText("servicefee_sum");
			balance_sum = balance.getCellText("balance_sum");
			cal_sum = balance.getCellText("cal_sum");
			
			printCellItem.Add(new PrintItem("-------------------------------------", 0, true, this.textFont));
			
			
			String place_no = balance.getCellText("place_no");
			if(place_no.Length > 10)
			{
				place_no = place_no.Substring(0,10);
			}
			printCellItem.Add(new PrintItem("房台：" + place_no, 0, true, this.textFont));
			printCellItem.Add(new PrintItem("客数：" + balance.getCellText("person_num") + "位", 120, false, this.textFont));
			
			printCellItem.Add(new PrintItem("序号", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("菜品", 40, false, this.textFont));
			printCellItem.Add(new PrintItem("数量", 108, false, this.textFont));
			printCellItem.Add(new PrintItem("金额", 156, false, this.textFont));
			
			ArrayList sheetdetails = content.getRowsByScope("sheetdetail");
			int indexNo = 1;
			foreach(Row row in sheetdetails)
			{
					// There is no "#" branch here. Every row that is not a suite row is numbered
					// plainly, and suite rows print "*".
					if(row.getCellText("issuititem_flag") != null && row.getCellText("issuititem_flag").Equals("Y"))
					{
						printCellItem.Add(new PrintItem("*", 0, true, this.textFont));
					}
					else
					{
						printCellItem.Add(new PrintItem((indexNo ++) + "", 0, true, this.textFont));			
					}
				
				// Each row prints "***" in place of the item name. consumeitem_name is never read
				// in this layout.
				printCellItem.Add(new PrintItem("***", 40, false, this.textFont));
				printCellItem.Add(new PrintItem(row.getCellText("quantity") + "/" + row.getCellText("unit_name"), 88, false, this.textFont));
				// The amount is taken from "fact_sum", not "sub_sum" as in the other receipts.
				String sub_sum = row.getCellText("fact_sum");
				if(row.getCellText("ispresent_flag") != null && row.getCellText("ispresent_flag").Equals("Y"))
				{
					sub_sum = sub_sum + "(送)";
				}
				
				printCellItem.Add(new PrintItem(sub_sum, 141, false, this.textFont));
			}
			
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			
			
			printCellItem.Add(new PrintItem("结算人：" + balance.getCellText("balemp_name"), 0, true, this.textFont));
			printCellItem.Add(new PrintItem("时间：" + balance_time, 90, false, this.textFont));
			
			printCellItem.Add(new PrintItem("消费金额：", 0, true, this.textFont));
			printCellItem.Add(new PrintItem(cal_sum, 44, false, this.textFont));
			printCellItem.Add(new PrintItem("折 扣：", 104, false, this.textFont));
			printCellItem.Add(new PrintItem(discount_sum, 160, false, this.textFont));
			
			printCellItem.Add(new PrintItem("服务费：", 0, true, this.textFont));
			printCellItem.Add(new PrintItem(servicefee_sum, 44, false, this.textFont));
			printCellItem.Add(new PrintItem("合 计：", 104, false, this.textFont));
			printCellItem.Add(new PrintItem(balance_sum, 132, false, this.textFont));
			
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			
			// The address and phone lines are omitted when empty or null.
			if(address != null && address.Length > 0)
			{
				// Addresses longer than 14 characters are split once, and the rest goes at x 38
				// under the text after the label. A 20-character address prints 14 characters,
				// then 6. The remainder is not wrapped again.
				if(address.Length > 14)
				{
					printCellItem.Add(new PrintItem("地址：" + address.Substring(0, 14), 0, true, this.textFont));
					printCellItem.Add(new PrintItem(address.Substring(14), 38, true, this.textFont));
				}
				else
				{
					printCellItem.Add(new PrintItem("地址：" + address, 0, true, this.textFont));
				}
			}
			if(telphone != null && telphone.Length > 0)
			{
				printCellItem.Add(new PrintItem("电话：" + telphone, 0, true, this.textFont));
			}
			printCellItem.Add(new PrintItem("", 0, true, this.textFont));
			printCellItem.Add(new PrintItem("欢迎光临 谢谢惠顾！", 16, true, this.yearFont));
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
			return 0;
		}
		
		/**
		 * 每页行数
		 */
		public override int getPageLineCount()
		{
			// Each page holds 62 body lines at the 8-point text size.
			return 62;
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
