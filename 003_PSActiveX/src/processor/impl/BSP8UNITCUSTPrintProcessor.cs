/*
 * Builds a receipt in two parts. getPreItemList places a header at fixed y positions, and
 * getPrintItemList gives the detail and totals that follow it. getBodyY returns 126, the same y as
 * the header's closing rule. Both lists read the first "chamber" and "balancesheet" rows of the
 * inherited content. Detail lines show unit price and quantity, and the discount, service fee and
 * total print in the 12-pixel font. The post list is empty.
 */
using System;
using System.Collections;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// BSP8UNITCUSTPrintProcessor 的摘要说明。
	/// </summary>
	public class BSP8UNITCUSTPrintProcessor : PrintProcessAdapter //IPrintProcessor
	{
		/// <summary>
		/// One typeface in pixel sizes 16, 12 and 10; the 16 size is used for both the venue name
		/// and the table number.
		/// </summary>
		System.Drawing.Font chamberFont = new System.Drawing.Font("宋体",16f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel,(Byte)(134));
		System.Drawing.Font yearFont = new System.Drawing.Font("宋体",12f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel,(Byte)(134));
		System.Drawing.Font textFont = new System.Drawing.Font("宋体",10f,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel,(Byte)(134));

		public BSP8UNITCUSTPrintProcessor()
		{

		}

		public override string getIdentifier()
		{
			return "CUST";
		}
		public override ArrayList getPreItemList()
		{
			// In this header the third constructor argument is a y position (0, 26, 46, 72, 90,
			// 108, 126), not the true/false value used in the body.
			ArrayList pItemList = new ArrayList();
			Row tempRow = (Row)content.getRowsByScope("chamber")[0];
			
			string chamberName = tempRow.getCellText("chamberName");
			int strLen = chamberName.Length;
			if(strLen > 12)
				strLen = 12;
			
			// Integer centring over at most 12 characters: 3 characters give 9*130/12 = 97; a null
			// name throws.
			int x = (12-strLen)*130/12;
			pItemList.Add(new PrintItem(chamberName,x,0f,chamberFont));
			pItemList.Add(new PrintItem("--------------------------------------",0f,26f,textFont));

			tempRow = (Row)content.getRowsByScope("balancesheet")[0];
			string balancesheet_id = tempRow.Id;
			string place_no = tempRow.getCellText("place_no");
			// Table numbers over 12 characters are cut to 12 and get "..." appended, so at most 15
			// characters print in the large font; a null value throws.
			if(place_no.Length>12){
				place_no = place_no.Substring(0,12);
				place_no +="...";
			}
			pItemList.Add(new PrintItem(place_no,0f,46f,chamberFont));

			string balance_time = tempRow.getCellText("balance_time");
			// Times longer than 10 characters lose their first five characters before being joined
			// to the settler name.
			if(balance_time !=null && balance_time.Length>10){
				balance_time = balance_time.Substring(5);
			}

			pItemList.Add(new PrintItem("结算人/时间："+tempRow.getCellText("balemp_name")+" "+balance_time,0f,72f,textFont));
			pItemList.Add(new PrintItem("消费单："+tempRow.getCellText("consumesheet_no"),0f,90f,textFont));
			pItemList.Add(new PrintItem("结算单："+balancesheet_id,0f,108f,textFont));
			pItemList.Add(new PrintItem("--------------------------------------",0f,126f,textFont));
			return pItemList;
		}

		public override ArrayList getPrintItemList()
		{
			string discount = "";
			string balance_sum = "";
			string servicefee_sum="";
			
			ArrayList pItemList = new ArrayList();
			Row tempRow = (Row)content.getRowsByScope("chamber")[0];
			string address = tempRow.getCellText("address");
			string tel = tempRow.getCellText("telphone");
			
			
			tempRow = (Row)content.getRowsByScope("balancesheet")[0];
			string balancesheet_id = tempRow.Id;
					
			// The discount shown on this layout comes from input_discount.
			discount = tempRow.getCellText("input_discount");
			string discount_sum = tempRow.getCellText("discount_sum");
			string zeroSum = tempRow.getCellText("zero");
			servicefee_sum = tempRow.getCellText("servicefee_sum");
			string service_rate = tempRow.getCellText("service_rate");
			balance_sum = tempRow.getCellText("balance_sum");
			string cal_sum = tempRow.getCellText("cal_sum");


			int i=1;
			ArrayList items = content.getRowsByScope("sheetdetail");
			foreach(Row r in items){
				// Numbering matches the other layouts: "*" for issuititem_flag rows without
				// counting, "#" after the number for discounted rows.
				if(r.getCellText("issuititem_flag")!=null && r.getCellText("issuititem_flag").Equals("Y")){
					pItemList.Add(new PrintItem("*",0f,true,textFont));
				}else  if(r.getCellText("isdiscount_flag")!=null && r.getCellText("isdiscount_flag").Equals("Y")){
					pItemList.Add(new PrintItem((i++)+"#",0f,true,textFont));
				}else{
					pItemList.Add(new PrintItem((i++)+"",0f,true,textFont));
				}

				string itemName = r.getCellText("consumeitem_name");
				// The "赠送" prefix is added before the 6-character cut, so it takes two of the six:
				// a gift named with 5 characters keeps only its first 4. A null name throws on
				// Length.
				if(r.getCellText("ispresent_flag")!=null && r.getCellText("ispresent_flag").Equals("Y")){
					itemName = "赠送"+itemName;
				}
				if(itemName.Length > 6)
					itemName = itemName.Substring(0,6);
				pItemList.Add(new PrintItem(itemName,25f,false,textFont));

				String quantity = r.getCellText("quantity");
				String unit_price = r.getCellText("unit_price");
				if(quantity!=null)
					quantity = quantity.Trim();
				// A unit price longer than two characters that ends in "0" loses its last two
				// characters, so "8.0" prints as "8" while "8.5" stays.
				if(unit_price!=null && unit_price.Length>2){
					String lastChar = unit_price.Substring(unit_price.Length-1,1);
					if(lastChar.Equals("0"))
						unit_price = unit_price.Substring(0,unit_price.Length-2);
				}
				// Printed as price/quantity at 116, with quantity trimmed when not null.
				pItemList.Add(new PrintItem(unit_price+"/"+quantity,116f,false,textFont));
				string own_sum = r.getCellText("sub_sum");
				pItemList.Add(new PrintItem(own_sum,182f,false,textFont));
			}

			pItemList.Add(new PrintItem("--------------------------------------",0f,true,textFont));
			// The discount line is left out when the value is null or is "100%" after trimming.
			if(discount !=null && !discount.Trim().Equals("100%")){
				pItemList.Add(new PrintItem("折 扣：",0f,true,yearFont));
				pItemList.Add(new PrintItem(discount,180f,false,yearFont));
			}
			// Service fee line shows the rate at 80 and the amount at 140; the total below uses
			// the same 140 column.
			pItemList.Add(new PrintItem("服务费：",0f,true,yearFont));
			pItemList.Add(new PrintItem(service_rate,80f,false,yearFont));
			pItemList.Add(new PrintItem(servicefee_sum,140f,false,yearFont));
			pItemList.Add(new PrintItem("总 计：",0f,true,yearFont));
			pItemList.Add(new PrintItem(balance_sum,140f,false,yearFont));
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
			// Matches the y of the header's closing rule in getPreItemList.
			return 126;
		}

		public override int getPageLineCount()
		{
			// 500 here, against 62 in the two P8 layouts.
			return 500;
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
