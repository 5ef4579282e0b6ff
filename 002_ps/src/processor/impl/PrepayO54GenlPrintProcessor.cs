using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using cn.norvenex.ps.xml;


namespace cn.norvenex.ps.processor.impl {
	/// <summary>
	/// @Summary ISO 54mm general print processor.
	/// </summary>
	public class PrepayO54GenlPrintProcessor : PrintProcessAdapter {
		public PrepayO54GenlPrintProcessor() {
		}
		public override string getIdentifier() { 
			// PrepayO54GenIPrintProcessor returns the same identifier.
			return "PO54";
		}

		/// <summary>
		/// Fractional pixel sizes and charset 0, unlike the 134 the other layouts pass.
		/// </summary>
		private Font textFont = new Font("黑体",9.5F,FontStyle.Regular,GraphicsUnit.Pixel,0);
		private Font quantityFont = new Font("黑体", 10.5F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		private Font spareFont = new Font("黑体", 6.5F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		
		public override ArrayList getPrintItemList() {

			ArrayList retList = new ArrayList();
			// Only the first csdetail row prints; an empty scope makes [0] throw.
			Row item = (Row)(content.getRowsByScope("csdetail")[0]);
			string id = item.Id;

			string isUpdate = item.getCellText("isUpdate");

			string EBillNo = item.getCellText("consumesheet_no");
			retList.Add(new PrintItem("消费单号：" + EBillNo,0,true,textFont));
			retList.Add(new PrintItem("号码牌：" + item.getCellText("customer_no"),0,true,textFont));
			string customerName = item.getCellText("consumeitem_name");
			// Holds the dish name; over 10 characters splits 10 + rest, the rest passed 55 where
			// the first line passes 0.
			if(customerName.Length > 10)
			{
				string anotherName = customerName.Substring(10);
				customerName = customerName.Substring(0,10);
				retList.Add(new PrintItem(customerName,0,true,quantityFont));
				retList.Add(new PrintItem(anotherName,55,true,quantityFont));
			}
			else
			{
				retList.Add(new PrintItem(customerName,0,true,quantityFont));
			}
			string number = item.getCellText("quantity")+ item.getCellText("unit_name");
			if (item.getCellText("ispresent_flag").Equals("Y"))
			{
				number += "(送)";
			}
			if(isUpdate.Equals("true"))
			{
				number +="（退）";
			}
			retList.Add(new PrintItem("数量："+number,55,true,quantityFont));
			string doMethods = item.getCellText("domethods");
			if (doMethods != null)
			{
				// Null or empty prints nothing; over 8 splits in quantityFont with "口味：" on the
				// first line, while shorter prints in textFont.
				if(doMethods.Length > 8)
				{
					string anotherName = doMethods.Substring(8);
					doMethods = doMethods.Substring(0,8);
					retList.Add(new PrintItem("口味：" + doMethods,55,true,quantityFont));
					retList.Add(new PrintItem(anotherName,55,true,quantityFont));
				}
				else if(doMethods.Length > 0)
				{
					retList.Add(new PrintItem("口味：" + doMethods,55,true,textFont));
				}
			}
			retList.Add(new PrintItem("入单人姓名："+ item.getCellText("addemp_name"),0,true,textFont));
			retList.Add(new PrintItem("入单时间："+ item.getCellText("input_time"),0,true,textFont));
			
			string spareText = "";
			// 86 asterisks in the 6.5 px spareFont end every slip.
			for(int i = 0; i < 86; i++)
			{
				spareText += "*";
			}
			retList.Add(new PrintItem(spareText,0,true,spareFont));
			
			return retList;
		}


		public override int getPageLineCount() {

			return 20000;
		}


		public override float getTopMargin() { // top

			return 0F;
		}

		public override float getLeftMargin() { // left's value
			return 0F;
		}


		public override float getRowInterval() {
			return 5F;
		}

		public override float getColInterval() {
			return 5F;
		}
	}
}
