/*
 * Builds the item list for a settled-bill receipt from rows that `content` groups by scope. The
 * chamber row gives the shop name, second heading, address and phone. The balancesheet row gives
 * sheet numbers, times, member and money fields. Sheetdetail rows become numbered item lines, and
 * paysheet rows become payment lines. In this file the boolean of a PrintItem is true on the first
 * item of each row and false on the column items that follow it at larger offsets.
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
	public class BSPrepayP8PrintProcessor:PrintProcessAdapter
	{		
		/// <summary>
		/// Pixel-sized fonts: 16 for the shop name, 12 for the second heading and the closing line,
		/// 10 for all other text.
		/// </summary>
		private Font chamberFont = new Font("宋体", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		private Font yearFont = new Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Pixel,134);
		private Font textFont = new Font("宋体", 10, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		
		public BSPrepayP8PrintProcessor()
		{	
			
		}
		public override string getIdentifier()
		{
			// Fixed key for this layout; each processor here returns its own four-character value.
			return "PEP8";
		}
		/// <summary>
		/// The pre and post lists are always empty, so every item this class produces comes from
		/// getPrintItemList.
		/// </summary>
		public override ArrayList getPreItemList ()
		{
			return new ArrayList();
		}
		public override ArrayList getPrintItemList ()
		{
			string discount="",balance="",service="",sum="",sumdiscount="",freesum="",freeempname="";
			ArrayList printItemList = new ArrayList();


			// Indexing [0] throws when a scope has no rows, so both the chamber and the
			// balancesheet scopes must hold at least one row.
			Row row = (Row) content.getRowsByScope("chamber")[0];
			string chamberName = row.getCellText("chamberName");
			
			//将名称居中			
			int chamberNameLeng = chamberName.Length;
			if (chamberNameLeng > 12)
			{
				chamberNameLeng = 12;
			}
			// Integer arithmetic spreads up to 12 characters over 130 offset units, for example a
			// 6-character name gives (12-6)*130/12 = 65. Names of 12 or more characters start at
			// 0.
			int chamberNameOffset = (12 - chamberNameLeng)*130/12;
			printItemList.Add(new PrintItem(chamberName, chamberNameOffset, true,chamberFont));			

			string chamber_line2 = row.getCellText("chamber_line2");
			// The second heading is optional; when present it is centred at 8 units per missing
			// character, so 10 characters give (16-10)*8 = 48.
			if (chamber_line2!=null && chamber_line2.Length>0) {
				int lineLeng2 = chamber_line2.Length;
				if (lineLeng2 > 16)
				{
					lineLeng2 = 16;
				}
				int chamberNameOffset2 = (16 - lineLeng2)*8;
				printItemList.Add(new PrintItem(chamber_line2, chamberNameOffset2, true,yearFont));
			}

			printItemList.Add(new PrintItem("--------------------------------------", 0, true,textFont));			
			// Address and phone are read here because `row` is reassigned to the balancesheet row
			// just below; they are printed at the very end.
			string address = row.getCellText("address"); //商户地址
			string telphone = row.getCellText("telphone"); //商户电话

			row = (Row) content.getRowsByScope("balancesheet")[0];
			// The settlement number is the row's Id, not a cell.
			string balanceSheetNo = row.Id; //结算单号

			printItemList.Add(new PrintItem("消费单："+row.getCellText("consumesheet_no"), 0, true,textFont));			
			printItemList.Add(new PrintItem("结算单："+balanceSheetNo, 0, true,textFont));
			string consumeTime = row.getCellText("consume_time");
			// Values longer than 10 characters lose their first five characters, so a 19-character
			// value keeps its last 14; shorter or null values pass through unchanged.
			if (consumeTime!=null && consumeTime.Length>10) {
				consumeTime = consumeTime.Substring(5);
			}
			string balanceTime = row.getCellText("balance_time");
			if (balanceTime!=null && balanceTime.Length>10) {
				balanceTime = balanceTime.Substring(5);
			}
			printItemList.Add(new PrintItem("开单人："+row.getCellText("newemp_name"), 0, true,textFont));
			// Offset 120 with false places the time beside the issuer name.
			printItemList.Add(new PrintItem("时间："+consumeTime, 120, false,textFont));
			string promotionticket_name = row.getCellText("promotionticket_name");
			// Coupon name and number lines are added only when the coupon name is non-empty.
			if (promotionticket_name!=null && promotionticket_name.Length>0) {
                printItemList.Add(new PrintItem("优 惠 券："+promotionticket_name+" "+row.getCellText("promotionticket_quantity")+"张",0, true,textFont));
                printItemList.Add(new PrintItem("券 编 号："+row.getCellText("promotionticket_no"),0, true,textFont));
			}
            
            //会员卡 
            string membershipcardno = row.getCellText("member_no");
			if (membershipcardno != null && membershipcardno.Length > 0)
			{
				printItemList.Add(new PrintItem("会  员：" + membershipcardno, 0, true, textFont));
				printItemList.Add(new PrintItem(row.getCellText("acc_sum"), 0, true, textFont));
				// The account balance starts a row and the bonus value sits at offset 140 on the
				// same row, both printed without labels.
				printItemList.Add(new PrintItem(row.getCellText("bonus_num"), 140, false, textFont));
			}
			
			// Money fields are captured now but printed only after the detail loop.
			discount = row.getCellText("discount");
			sumdiscount = row.getCellText("discount_sum");
			string zero = row.getCellText("zero");
			service = row.getCellText("servicefee_sum");				
			balance = row.getCellText("balance_sum");
			sum = row.getCellText("cal_sum");
			freesum = row.getCellText("free_sum"); //减免
			freeempname = row.getCellText("freeemp_name"); //减免人			
			
			printItemList.Add(new PrintItem("--------------------------------------", 0, true,textFont));						
			string customer_no = row.getCellText("customer_no"); //客座编号
			printItemList.Add(new PrintItem("号码牌："+customer_no, 0, true,textFont));						
			// Header columns sit at 0, 40, 139 and 182, while item columns below use 0, 30, 113
			// and 167.
			printItemList.Add(new PrintItem("序号", 0, true,textFont));
			printItemList.Add(new PrintItem("菜品", 40, false,textFont));
			printItemList.Add(new PrintItem("数量", 139, false,textFont));
			printItemList.Add(new PrintItem("应收金额", 182, false,textFont));
			int indexNo = 1;
			ArrayList sheetDetailList = content.getRowsByScope("sheetdetail");
			foreach(Row srow in sheetDetailList) {
				// Suit items print "*" and do not advance indexNo, so numbering counts only the
				// other rows; discounted rows get their number followed by "#".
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
				string consumeItemName = srow.getCellText("consumeitem_name");
				// For names over 7 characters the quantity item is flagged true, like a
				// row-leading item, rather than following the name with false.
				if (consumeItemName.Length > 7) {
					printItemList.Add(new PrintItem(consumeItemName, 30, false,textFont));
					printItemList.Add(new PrintItem(srow.getCellText("quantity")+"/"+srow.getCellText("unit_name"), 113, true,textFont));
				} else {
					printItemList.Add(new PrintItem(consumeItemName, 30, false,textFont));
					printItemList.Add(new PrintItem(srow.getCellText("quantity")+"/"+srow.getCellText("unit_name"), 113, false,textFont));
				}
				string subSum = srow.getCellText("sub_sum");		
				if (srow.getCellText("ispresent_flag") != null && 
					srow.getCellText("ispresent_flag").Equals("Y")) {
					// Present items keep their amount and get a "(送)" suffix.
					subSum = subSum + "(送)";
				}
				printItemList.Add(new PrintItem(subSum, 167, false,textFont));
	
				//小时钟菜品的时长
				if ("Y".Equals(srow.getCellText("isautotime_flag")))
				{
					printItemList.Add(new PrintItem(srow.getCellText("during"), 50, true, textFont));
				}
			}
			
			printItemList.Add(new PrintItem("", 0, true,textFont));
			printItemList.Add(new PrintItem("", 0, true,textFont));

			// `row` still holds the balancesheet row, which supplies the settler's name.
			printItemList.Add(new PrintItem("结算人：" + row.getCellText("balemp_name"), 0, true,textFont));
			printItemList.Add(new PrintItem("消费金额：", 124, false,textFont));
			printItemList.Add(new PrintItem(sum, 162, false,textFont));
					
			printItemList.Add(new PrintItem("时间："+balanceTime, 0, true,textFont));
			printItemList.Add(new PrintItem("折扣：", 124, false,textFont));
			// Discount rate and discount amount share one item, as in "8(12.00)".
			printItemList.Add(new PrintItem(discount+"("+sumdiscount+")", 164, false,textFont));		

			// A plain string comparison after trimming: only exactly "0.00" hides the reduction
			// lines, so "0" or "0.000" would still print them.
			if (!freesum.Trim().Equals("0.00") )  {
				printItemList.Add(new PrintItem("减 免 人：" + freeempname, 0, true,textFont));	
				printItemList.Add(new PrintItem("减免金额：", 124, false,textFont));
				printItemList.Add(new PrintItem(freesum, 162, false,textFont));
			}
			printItemList.Add(new PrintItem("服务费：", 0, true,textFont));
			printItemList.Add(new PrintItem(service, 48, false,textFont));			
			
			printItemList.Add(new PrintItem("合计：", 124, false,textFont));
			printItemList.Add(new PrintItem(balance, 162, false,textFont));
			
			printItemList.Add(new PrintItem("", 0, true,textFont));
			
			
			// The detail list variable is reused for the payment rows.
			sheetDetailList = content.getRowsByScope("paysheet");
			foreach(Row prow in sheetDetailList) {
				string paymethod = prow.getCellText("paymethod");
				if (paymethod == null){
					paymethod = "";
				}
				// A null method becomes empty, and method names are cut to their first 4
				// characters.
				if (paymethod.Length>4) {
					paymethod = paymethod.Substring(0, 4);
				}
				
				printItemList.Add(new PrintItem(paymethod, 0, true,textFont));
				printItemList.Add(new PrintItem("收："+prow.getCellText("pay_sum"), 70, false,textFont));
				printItemList.Add(new PrintItem("找："+prow.getCellText("charge_sum"), 165, false,textFont));
			}
			printItemList.Add(new PrintItem("", 0, true,textFont));
			printItemList.Add(new PrintItem("地址："+address, 0, true,textFont));
			printItemList.Add(new PrintItem("电话："+telphone, 0, true,textFont));
			printItemList.Add(new PrintItem("", 0, true,textFont));
			printItemList.Add(new PrintItem("欢迎光临 谢谢惠顾！", 52, true,yearFont));
			return printItemList;
		}
		public override ArrayList getPostItemList () 
		{
			return new ArrayList();
		}		
		public override int getBodyY() {
			return 0;
		}
		/// <summary>
		/// Layout constants that do not depend on the content.
		/// </summary>
		public override int getPageLineCount() {
			return 62;
		}
		public override float getTopMargin() {
			return 5f;
		}
		public override float getLeftMargin() {
			return 2f;
		}
		public override float getRowInterval() {
			return 2f;
		}
		public override float getColInterval() {
			return 1f;
		}
		
	}
}
