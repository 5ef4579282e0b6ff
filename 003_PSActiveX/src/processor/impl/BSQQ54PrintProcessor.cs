/*
 * Builds the item list for a narrower settled-bill receipt from the chamber, balancesheet,
 * sheetdetail and paysheet rows held in `content`. Compared with a wider layout it centres over
 * fewer characters, cuts long room and item names, and prints address and phone only when present.
 * Header fields are read first, the item rows are numbered in a loop, and the totals and payment
 * lines follow. The boolean of each PrintItem is true for the item that opens a row and false for
 * items placed beside it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// 餐厅打印处理器
	/// </summary>
	public class BSQQ54PrintProcessor:PrintProcessAdapter
	{		
		/// <summary>
		/// Pixel-sized fonts: 16 for the shop name, 12 for the second heading, room line, total and
		/// closing line, 9 for body text.
		/// </summary>
		private Font chamberFont = new Font("经典繁淡古", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		private Font yearFont = new Font("黑体", 12, FontStyle.Regular, GraphicsUnit.Pixel,134);
		private Font textFont = new Font("黑体", 9, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		
		public BSQQ54PrintProcessor()
		{	
			
		}
		public override string getIdentifier()
		{
			// Fixed key for this layout.
			return "QQ54";
		}
		/// <summary>
		/// The pre and post lists are always empty, so all output comes from getPrintItemList.
		/// </summary>
		public override ArrayList getPreItemList ()
		{
			return new ArrayList();
		}
		public override ArrayList getPrintItemList ()
		{
			string discount="",zero="",service="",balance="",sum="",sumdiscount="",freesum="",freeempname="";
			ArrayList printItemList = new ArrayList();


			// Indexing [0] throws when the chamber scope is empty; the balancesheet scope below
			// has the same requirement.
			Row row = (Row) content.getRowsByScope("chamber")[0];
			string chamberName = row.getCellText("chamberName");
			
			//将名称居中			
			int chamberNameLeng = chamberName.Length;
			if (chamberNameLeng > 8)
			{
				chamberNameLeng = 8;
			}
			// Centres within 8 characters over 100 units using integer division, for example a
			// 5-character name gives (8-5)*100/8 = 37. Longer names start at 0.
			int chamberNameOffset = (8 - chamberNameLeng)*100/8;
			printItemList.Add(new PrintItem(chamberName, chamberNameOffset, true,chamberFont));			

			string chamber_line2 = row.getCellText("chamber_line2");
			// The optional second heading is centred at 9 units per missing character, so 7
			// characters give (11-7)*9 = 36.
			if (chamber_line2!=null && chamber_line2.Length>0) {
				int lineLeng2 = chamber_line2.Length;
				if (lineLeng2 > 11)
				{
					lineLeng2 = 11;
				}
				int chamberNameOffset2 = (11 - lineLeng2)*9;
				printItemList.Add(new PrintItem(chamber_line2, chamberNameOffset2, true,yearFont));
			}

			printItemList.Add(new PrintItem("-----------------------------------", 0, true,textFont));			
			// Read before `row` is replaced by the balancesheet row and printed at the end.
			string address = row.getCellText("address"); //商户地址
			string telphone = row.getCellText("telphone"); //商户电话

			row = (Row) content.getRowsByScope("balancesheet")[0];
			string balanceSheetNo = row.Id; //结算单号

			printItemList.Add(new PrintItem("消费单："+row.getCellText("consumesheet_no"), 0, true,textFont));			
			printItemList.Add(new PrintItem("结算单："+balanceSheetNo, 0, true,textFont));
			string consumeTime = row.getCellText("consume_time");
			// Values over 10 characters drop their first five characters; null or short values are
			// kept as they are.
			if (consumeTime!=null && consumeTime.Length>10) {
				consumeTime = consumeTime.Substring(5);
			}
			string balanceTime = row.getCellText("balance_time");
			if (balanceTime!=null && balanceTime.Length>10) {
				balanceTime = balanceTime.Substring(5);
			}
			printItemList.Add(new PrintItem("开单人："+row.getCellText("newemp_name"), 0, true,textFont));
			printItemList.Add(new PrintItem("时间："+consumeTime, 88, false,textFont));
		
			//会员卡 
            string membershipcardno = row.getCellText("member_no");
			// Member number, then account balance and bonus joined by a space on one row, only
			// when a member number is present.
			if (membershipcardno != null && membershipcardno.Length > 0)
			{
				printItemList.Add(new PrintItem("会  员：" + membershipcardno, 0, true, textFont));
				printItemList.Add(new PrintItem(row.getCellText("acc_sum") + " " + row.getCellText("bonus_num"), 0, true, textFont));
			}
			
			// Money fields are read now and printed after the item loop; `zero` is read but never
			// printed here.
			discount = row.getCellText("discount");
			sumdiscount = row.getCellText("discount_sum");
			zero = row.getCellText("zero");
				
			service = row.getCellText("servicefee_sum");
			balance = row.getCellText("balance_sum");
			sum = row.getCellText("cal_sum");	
			freesum = row.getCellText("free_sum"); //减免
			freeempname = row.getCellText("freeemp_name"); //减免人

			
			printItemList.Add(new PrintItem("-------------------------------------", 0, true,textFont));			
			string place = row.getCellText("place_no"); //房台号
			//只取固定长度的房台
			if (place.Length>10)
			{
				place = place.Substring(0,10);
			}
			printItemList.Add(new PrintItem("房台："+place, 0, true,yearFont));			
			printItemList.Add(new PrintItem("客数："+row.getCellText("person_num")+"位", 100, false,yearFont));			
			printItemList.Add(new PrintItem("序号", 0, true,textFont));
			printItemList.Add(new PrintItem("菜品", 40, false,textFont));
			printItemList.Add(new PrintItem("数量", 98, false,textFont));
			// Header columns at 0, 40, 98 and 130, while item columns use 0, 18, 78 and 120.
			printItemList.Add(new PrintItem("应收金额", 130, false,textFont));
			int indexNo = 1;
			ArrayList sheetDetailList = content.getRowsByScope("sheetdetail");
			foreach(Row srow in sheetDetailList) {
				// Suit items print "*" without using up a number; discounted items print their
				// number plus "#"; other rows print the plain number.
				if (srow.getCellText("issuititem_flag") != null && 
					srow.getCellText("issuititem_flag").Equals("Y")) {
					printItemList.Add(new PrintItem("*", 0, true,textFont));
				} else
				if (srow.getCellText("isdiscount_flag") != null && 
					srow.getCellText("isdiscount_flag").Equals("Y")) {
					printItemList.Add(new PrintItem((indexNo++)+"#", 0, true,textFont));
				} else {
					printItemList.Add(new PrintItem(""+(indexNo++), 0, true,textFont));
				}
				
				//只取固定长度的菜名，以免太长
				string consumeItemName = srow.getCellText("consumeitem_name");
				// Item names are cut to 6 characters so that they fit before the quantity column
				// at 78.
				if (consumeItemName.Length>6)
				{
					consumeItemName = consumeItemName.Substring(0,6);
				}
				printItemList.Add(new PrintItem(consumeItemName, 18, false,textFont));
				printItemList.Add(new PrintItem(srow.getCellText("quantity")+"/"+srow.getCellText("unit_name"), 78, false,textFont));
				
				string subSum = srow.getCellText("sub_sum");		
				if (srow.getCellText("ispresent_flag") != null && 
					srow.getCellText("ispresent_flag").Equals("Y")) {
					// A present item keeps its amount with "(送)" appended.
					subSum = subSum + "(送)";
				}
				printItemList.Add(new PrintItem(subSum, 120, false,textFont));
	
				//小时钟菜品的时长
				if ("Y".Equals(srow.getCellText("isautotime_flag")))
				{
					// Automatically timed items add their during value as a new row at offset 10.
					printItemList.Add(new PrintItem(srow.getCellText("during"), 10, true, textFont));
				}
			}
			
					
			printItemList.Add(new PrintItem("", 0, true,textFont));
			// `row` is still the balancesheet row here.
			printItemList.Add(new PrintItem("结算人：" + row.getCellText("balemp_name"), 0, true,textFont));
			printItemList.Add(new PrintItem("时间："+balanceTime, 88, false,textFont));

			printItemList.Add(new PrintItem("共消费：", 0, true,textFont));
			printItemList.Add(new PrintItem(sum, 28, false,textFont));			
			printItemList.Add(new PrintItem("折扣：", 88, false,textFont));
			printItemList.Add(new PrintItem(discount, 134, false,textFont));
						
			// Both blocks test the same exact-text condition: anything other than "0.00" after
			// trimming prints the reducer name on a new row, then the label and amount at 88 and
			// 110 on that same row.
			if (!freesum.Trim().Equals("0.00") )  {
				printItemList.Add(new PrintItem("减免人：" + freeempname, 0, true,textFont));	
			}
			
			if (!freesum.Trim().Equals("0.00") )  {
				printItemList.Add(new PrintItem("减免：", 88, false,textFont));
				printItemList.Add(new PrintItem(freesum, 110, false,textFont));
			}
			printItemList.Add(new PrintItem("服务费：", 0, true,textFont));
			printItemList.Add(new PrintItem(service, 28, false,textFont));
			
			
			printItemList.Add(new PrintItem("合计：", 88, false,textFont));
			// The total is printed in the larger 12-pixel font.
			printItemList.Add(new PrintItem(balance, 110, false,yearFont));
			
			printItemList.Add(new PrintItem("", 0, true,textFont));
			
			
			sheetDetailList = content.getRowsByScope("paysheet");
			foreach(Row prow in sheetDetailList) {
				string paymethod = prow.getCellText("paymethod");
				if (paymethod == null){
					paymethod = "";
				}
				// Payment method names are cut to 4 characters, and a null name prints as empty.
				if (paymethod.Length>4) {
					paymethod = paymethod.Substring(0, 4);
				}
				
				printItemList.Add(new PrintItem(paymethod, 0, true,textFont));
				printItemList.Add(new PrintItem("收："+prow.getCellText("pay_sum"), 50, false,textFont));
				printItemList.Add(new PrintItem("找："+prow.getCellText("charge_sum"), 120, false,textFont));
			}	
			
			printItemList.Add(new PrintItem("", 0, true,textFont));
			if (address != null && address.Length > 0) {
				// Addresses over 12 characters are split: the first 12 follow the label, and the
				// rest goes on a new row at 38. For example, 20 characters give 12 and 8.
				if (address.Length>12)
				{
					printItemList.Add(new PrintItem("地址："+address.Substring(0,12), 0, true, textFont));
					printItemList.Add(new PrintItem(address.Substring(12), 38, true, textFont));
				}
				else
				{
					printItemList.Add(new PrintItem("地址："+address, 0, true,textFont));	
				}
			}
			// The phone line is skipped when the phone is null or empty.
			if (telphone != null && telphone.Length > 0) {
				printItemList.Add(new PrintItem("电话："+telphone, 0, true,textFont));
			}			
			printItemList.Add(new PrintItem("", 0, true,textFont));
			printItemList.Add(new PrintItem("欢迎光临 谢谢惠顾！", 16, true,yearFont));
			return printItemList;
		}
		public override ArrayList getPostItemList () 
		{
			return new ArrayList();
		}

		public override int getBodyY ()
		{
			return 0;
		}

		/// <summary>
		/// Layout constants; this receipt uses 56 where the wider layouts use 62.
		/// </summary>
		public override int getPageLineCount ()
		{
			return 56;
		}

		public override float getTopMargin ()
		{
			return 5f;
		}

		public override float getLeftMargin ()
		{
			return 2f;
		}
		
		public override float getRowInterval()
		{
			return 2f;
		}

		public override float getColInterval()
		{
			return 1f;
		}
		
	}
}
