using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// prepay order item sheet print processor
	/// </summary>
	public class PrepayOIGenlPrintProcessor : PrintProcessAdapter
	{
		public PrepayOIGenlPrintProcessor()
		{
		}

		private Font textFont = new Font("黑体",10,FontStyle.Regular,GraphicsUnit.Pixel,134);
		private Font itemFont = new Font("黑体", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);

		public override string getIdentifier()
		{
			return "PO75";
		}

		public override ArrayList getPrintItemList()
		{
			ArrayList retList = new ArrayList();
			// Only the first csdetail row prints; an empty scope makes [0] throw. Row is fully
			// qualified as cn.norvenex.ps.xml is not imported.
			cn.norvenex.ps.xml.Row item = (cn.norvenex.ps.xml.Row)(content.getRowsByScope("csdetail")[0]);
			string id = item.Id;

			string isUpdate = item.getCellText("isUpdate");

			string EBillNo = item.getCellText("consumesheet_no");
			retList.Add(new PrintItem("消费单号：" + EBillNo,0,true,textFont));
			// No takeout handling; the customer_no number plate replaces the table.
			retList.Add(new PrintItem("号码牌：" + item.getCellText("customer_no"),0,true,itemFont));
			string customerName = item.getCellText("consumeitem_name");
			// Holds the dish name; over 10 characters splits 10 + rest: 13 print as 10 then 3.
			if(customerName.Length > 10)
			{
				string anotherName = customerName.Substring(10);
				customerName = customerName.Substring(0,10);
				retList.Add(new PrintItem(customerName,0,true,itemFont));
				retList.Add(new PrintItem(anotherName,0,true,itemFont));
			}
			else
			{
				retList.Add(new PrintItem(customerName,0,true,itemFont));
			}
			// "2份(送)（退）": no separator, flags in this order.
			string number = item.getCellText("quantity") + item.getCellText("unit_name");
			if (item.getCellText("ispresent_flag").Equals("Y"))
			{
				number += "(送)";
			}
			if(isUpdate.Equals("true"))
			{
				number +="（退）";
			}
			retList.Add(new PrintItem("数量："+number,0,true,itemFont));

			string doMethods = item.getCellText("domethods");
			if (doMethods != null)
			{
				// Null or empty prints nothing; over 8 splits, with "做法：" only on the first line.
				if(doMethods.Length > 8)
				{
					string anotherName = doMethods.Substring(8);
					doMethods = doMethods.Substring(0,8);
					retList.Add(new PrintItem("做法：" + doMethods,0,true,itemFont));
					retList.Add(new PrintItem(anotherName,0,true,itemFont));
				}
				else if(doMethods.Length > 0)
				{
					retList.Add(new PrintItem("做法：" + doMethods,0,true,itemFont));
				}
			}

			retList.Add(new PrintItem("入单人姓名："+ item.getCellText("addemp_name"),0,true,textFont));
			retList.Add(new PrintItem("入单时间："+ item.getCellText("input_time"),0,true,textFont));
			return retList;
		}

		public override int getPageLineCount()
		{
			return 10000;
		}

		public override float getTopMargin()
		{
			return 0F;
		}

		public override float getLeftMargin()
		{
			return 5F;
		}

		public override float getRowInterval()
		{
			return 2F;
		}

		public override float getColInterval()
		{
			return 1F;
		}
	}
}
