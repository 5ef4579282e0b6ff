/*
 * Builds the same single-list receipt as the no-wrap layout, from the first "chamber" and
 * "balancesheet" rows, each "sheetdetail" row and each "paysheet" row of the inherited content,
 * but with narrower columns. Item names print in full, and a name over seven characters pushes its
 * quantity and amount onto the next line. The coupon block comes before the member block, and the
 * discount rate and amount share one item. A waiver block is added when the waived sum is not
 * "0.00". Pre and post lists are empty and the body starts at y 0.
 */
using System;
using System.Collections;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// BSP8PrintProcessor 的摘要说明。
	/// </summary>
	public class BSP8PrintProcessor  : PrintProcessAdapter //IPrintProcessor
	{
		/// <summary>
		/// Same three pixel sizes of one typeface: 16 for the venue name, 12 for the second heading
		/// and greeting, 10 for the rest.
		/// </summary>
		System.Drawing.Font chamberFont = new System.Drawing.Font("宋体",16f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel,(Byte)(134));
		System.Drawing.Font yearFont = new System.Drawing.Font("宋体",12f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel,(Byte)(134));
		System.Drawing.Font textFont = new System.Drawing.Font("宋体",10f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel,(Byte)(134));
		public BSP8PrintProcessor()
		{

		}

		public override string getIdentifier()
		{
			return "P8";
		}
		public override ArrayList getPreItemList()
		{
			return new ArrayList();
		}

		public override ArrayList getPrintItemList()
		{
			string discount = "";
			string balance_sum = "";
			string servicefee_sum="";
			string discount_sum = "";
			string zeroSum = "";
			
			string free_sum = "";
			string freeemp_name = "";
			
			ArrayList pItemList = new ArrayList();
			Row tempRow = (Row)content.getRowsByScope("chamber")[0];
			
			string chamberName = tempRow.getCellText("chamberName");
			int strLen = chamberName.Length;
			if(strLen > 12)
				strLen = 12;
			
			// Centres by at most 12 characters with integer division: 6 characters give 6*130/12 =
			// 65. Longer names print whole at 0, and a null name throws.
			int x = (12-strLen)*130/12;
			pItemList.Add(new PrintItem(chamberName,x,true,chamberFont));

			string line2 = tempRow.getCellText("chamber_line2");
			
			if(line2!=null && line2.Length>0){
				int strLen2 = line2.Length;
				if(strLen2 > 16)
					strLen2 = 16;
				
				// The optional second heading is offset 8 units per missing character up to 16, so
				// 10 characters start at 48.
				int x2 = (16-strLen2)*8;
				pItemList.Add(new PrintItem(line2,x2,true,yearFont));
			}

			pItemList.Add(new PrintItem("--------------------------------------",0f,true,textFont));
			// Kept for the footer before tempRow moves to the balancesheet row.
			string address = tempRow.getCellText("address");
			string tel = tempRow.getCellText("telphone");
		
			tempRow = (Row)content.getRowsByScope("balancesheet")[0];
			string balancesheet_id = tempRow.Id;
			
			pItemList.Add(new PrintItem("消费单："+tempRow.getCellText("consumesheet_no"),0f,true,textFont));
			pItemList.Add(new PrintItem("结算单："+balancesheet_id,0f,true,textFont));
			
			string consume_time = tempRow.getCellText("consume_time");
			// A time longer than 10 characters drops its first five characters; null or short
			// values are printed as read.
			if(consume_time !=null && consume_time.Length>10){			
				consume_time = consume_time.Substring(5);
			}
			
			string balance_time = tempRow.getCellText("balance_time");
			if(balance_time !=null && balance_time.Length>10){
				balance_time = balance_time.Substring(5);
			}
			pItemList.Add(new PrintItem("开单人："+tempRow.getCellText("newemp_name"),0f,true,textFont));
			pItemList.Add(new PrintItem("时间："+consume_time,120f,false,textFont));
			
			// The coupon name is held in member, which is then reused for the member number below.
			string member = tempRow.getCellText("promotionticket_name");
			if(member != null && member.Length>0){
				pItemList.Add(new PrintItem("优 惠 券："
					+member+" "+tempRow.getCellText("promotionticket_quantity")+"张",0f,true,textFont));
				pItemList.Add(new PrintItem("券 编 号："+tempRow.getCellText("promotionticket_no"),0f,true,textFont));
			}
			
			member = tempRow.getCellText("member_no");
			// Member number, then acc_sum on its own line and bonus_num beside it at 140, only
			// when a member number is present.
			if(member!=null && member.Length>0){
				pItemList.Add(new PrintItem("会  员："+member,0f,true,textFont));
				pItemList.Add(new PrintItem(tempRow.getCellText("acc_sum"),0f,true,textFont));
				pItemList.Add(new PrintItem(tempRow.getCellText("bonus_num"),140f,false,textFont));
			}
			
			discount = tempRow.getCellText("discount");
			discount_sum = tempRow.getCellText("discount_sum");
			zeroSum = tempRow.getCellText("zero");
			servicefee_sum = tempRow.getCellText("servicefee_sum");
			balance_sum = tempRow.getCellText("balance_sum");
			string cal_sum = tempRow.getCellText("cal_sum");
			
			// Read here for the waiver block after the discount line; a null free_sum throws there
			// on Trim.
			free_sum = tempRow.getCellText("free_sum");
			freeemp_name = tempRow.getCellText("freeemp_name");
			pItemList.Add(new PrintItem("--------------------------------------",0f,true,textFont));
			
			string place_no = tempRow.getCellText("place_no");
			// Table number cut to 10 characters; a null value throws.
			if(place_no.Length>10)
				place_no = place_no.Substring(0,10);
			pItemList.Add(new PrintItem("房台："+place_no,0f,true,textFont));
			// Guest count sits at 140 here, and the headings at 139 and 182 match the narrower
			// detail columns.
			pItemList.Add(new PrintItem("客数："+tempRow.getCellText("person_num")+"位",140f,false,textFont));
			
			pItemList.Add(new PrintItem("序号",0f,true,textFont));
			pItemList.Add(new PrintItem("菜品",40f,false,textFont));
			pItemList.Add(new PrintItem("数量",139f,false,textFont));
			pItemList.Add(new PrintItem("应收金额",182f,false,textFont));
			int i=1;
			
			ArrayList items = content.getRowsByScope("sheetdetail");
			foreach(Row r in items){
				// Counter rule: issuititem_flag Y prints "*" without counting, isdiscount_flag Y
				// prints the next number with "#", and any other row prints the next number.
				if(r.getCellText("issuititem_flag")!=null && r.getCellText("issuititem_flag").Equals("Y")){
					pItemList.Add(new PrintItem("*",0f,true,textFont));
				}else  if(r.getCellText("isdiscount_flag")!=null && r.getCellText("isdiscount_flag").Equals("Y")){
					pItemList.Add(new PrintItem((i++)+"#",0f,true,textFont));
				}else{
					pItemList.Add(new PrintItem((i++)+"",0f,true,textFont));
				}
				
				string itemName = r.getCellText("consumeitem_name");
				// Over seven characters the quantity item is flagged true, so quantity at 113 and
				// amount at 167 move under the full name. An 8-character name wraps; a 7-character
				// name keeps all three on one line. A null name throws.
				if(itemName.Length > 7){
					pItemList.Add(new PrintItem(itemName,30f,false,textFont));
					pItemList.Add(new PrintItem(r.getCellText("quantity")+"/"+r.getCellText("unit_name"),113f,true,textFont));
					
				}else{
					pItemList.Add(new PrintItem(itemName,30f,false,textFont));
					pItemList.Add(new PrintItem(r.getCellText("quantity")+"/"+r.getCellText("unit_name"),113f,false,textFont));
				}
				
				// Gift rows, marked by ispresent_flag Y, print their amount followed by "(送)".
				string own_sum = r.getCellText("sub_sum");
				if(r.getCellText("ispresent_flag")!=null && r.getCellText("ispresent_flag").Equals("Y")){
					own_sum += "(送)";
				}
				pItemList.Add(new PrintItem(own_sum,167f,false,textFont));
				
				// An extra during item at 50 is added only for isautotime_flag Y.
				if("Y".Equals(r.getCellText("isautotime_flag"))){
					pItemList.Add(new PrintItem(r.getCellText("during"),50f,true,textFont));
				}
			}
			
			pItemList.Add(new PrintItem("",0f,true,textFont));
			pItemList.Add(new PrintItem("",0f,true,textFont));
			
			// tempRow still points at the balancesheet row, so settler, times and totals all come
			// from it.
			pItemList.Add(new PrintItem("结算人："+tempRow.getCellText("balemp_name"),0f,true,textFont));
			pItemList.Add(new PrintItem("消费金额：",124f,false,textFont));
			pItemList.Add(new PrintItem(cal_sum,162f,false,textFont));
			pItemList.Add(new PrintItem("时间："+balance_time,0f,true,textFont));
			pItemList.Add(new PrintItem("折扣：",124f,false,textFont));
			// Rate and amount share one item, so "90%" and "5.00" print as "90%(5.00)".
			pItemList.Add(new PrintItem(discount+"("+discount_sum+")",164f,false,textFont));
			
			// The match is exact after Trim: " 0.00 " skips the waiver block, but "0" or "12.50"
			// print the waiver person and amount.
			if(!free_sum.Trim().Equals("0.00")){
				pItemList.Add(new PrintItem("减 免 人："+freeemp_name,0f,true,textFont));
				pItemList.Add(new PrintItem("减免金额：",124f,false,textFont));
				pItemList.Add(new PrintItem(free_sum,162f,false,textFont));
			}			
			
			pItemList.Add(new PrintItem("服务费：",0f,true,textFont));
			pItemList.Add(new PrintItem(servicefee_sum,48f,false,textFont));
			
			pItemList.Add(new PrintItem("合计：",124f,false,textFont));
			pItemList.Add(new PrintItem(balance_sum,162f,false,textFont));
			pItemList.Add(new PrintItem("",0f,true,textFont));
			ArrayList payItems = content.getRowsByScope("paysheet");
			string methodName;
			// Each payment gives its method cut to 4 characters (null becomes empty), then the
			// paid sum at 70 and the change at 165.
			foreach(Row r in payItems){
				methodName = r.getCellText("paymethod");
				if(methodName == null)
					methodName = "";
				if(methodName.Length>4)
					methodName = methodName.Substring(0,4);
				pItemList.Add(new PrintItem(methodName,0f,true,textFont));
				pItemList.Add(new PrintItem("收："+r.getCellText("pay_sum"),70f,false,textFont));
				pItemList.Add(new PrintItem("找："+r.getCellText("charge_sum"),165f,false,textFont));
			}
			pItemList.Add(new PrintItem("",0f,true,textFont));
			pItemList.Add(new PrintItem("地址："+address,0f,true,textFont));
			pItemList.Add(new PrintItem("电话："+tel,0f,true,textFont));
			pItemList.Add(new PrintItem("",0f,true,textFont));
			pItemList.Add(new PrintItem("欢迎光临 谢谢惠顾！",52f,true,yearFont));
			
			
			return pItemList;
		}

		public override ArrayList getPostItemList()
		{
			return new ArrayList();
		}

		public override int getBodyY()
		{
			return 0;
		}

		public override int getPageLineCount()
		{
			// 62 here, the same as the no-wrap layout.
			return 62;
		}

		public override float getTopMargin()
		{
			return 5f;
		}

		public override float getLeftMargin()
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
