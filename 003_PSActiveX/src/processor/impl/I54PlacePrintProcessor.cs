/*
 * Builds an order-ticket item list from four scopes in `content`: chamber for the centred name, an
 * optional sum row for totals, a togo row for takeaway details, and csdetail rows for both the
 * sheet header and the item lines. When a sum row exists, the header shows either takeaway contact
 * lines or the plain sheet number, then either overall totals or the entry person and time. Long
 * item names wrap onto a second row. The pre and post lists are empty.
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
	public class I54PlacePrintProcessor:PrintProcessAdapter
	{		
		/// <summary>
		/// Pixel-sized fonts; `textFont` at 8 carries almost everything, and `yearFont` is not used
		/// here.
		/// </summary>
		private Font chamberFont = new Font("黑体", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		private Font yearFont = new Font("黑体", 12, FontStyle.Regular, GraphicsUnit.Pixel,134);
		private Font textFont = new Font("黑体", 8, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		
		public I54PlacePrintProcessor()
		{	
			
		}
		public override string getIdentifier()
		{
			// Fixed key for this layout.
			return "I54P";
		}
		public override ArrayList getPreItemList ()
		{
			return new ArrayList();
		}
		public override ArrayList getPrintItemList ()
		{
			
			ArrayList printItemList = new ArrayList();


			Row row = (Row) content.getRowsByScope("chamber")[0];
			string chamberName = row.getCellText("chamberName");
			//将名称居中
			int chamberNameLeng = chamberName.Length;
			if (chamberNameLeng > 9)
			{
				chamberNameLeng = 9;
			}
			// The sum scope may be empty, leaving `rowsum` null, but togo and csdetail are indexed
			// at [0] and must each have a row.
			ArrayList sumRows = content.getRowsByScope("sum");
			Row rowsum = sumRows.Count > 0 ? (Row) sumRows[0] : null;
			Row togorow = (Row) content.getRowsByScope("togo")[0];
			// Centres within 9 characters over 100 units, for example a 4-character name gives
			// (9-4)*100/9 = 55; names of 9 or more start at 0.
			int chamberNameOffset = (9-chamberNameLeng)*100/9;
			
			printItemList.Add(new PrintItem(chamberName, chamberNameOffset, true,chamberFont));						
			printItemList.Add(new PrintItem("-------------------------------------", 0, true,textFont));			
			
			// The first detail row supplies the sheet number, entry person and entry time for the
			// header.
			row = (Row) content.getRowsByScope("csdetail")[0];
			
			//该单的外卖状态显示					
			if (rowsum != null)
			{
				// Takeaway orders mark the sheet number with "(外卖)" and add customer name, phone,
				// destination and memo rows.
				if (togorow.getCellText("istogo_flag").Equals("Y")) {
					printItemList.Add(new PrintItem("消费单号：" + row.getCellText("consumesheet_no") + "(外卖)", 0, true, textFont));
					printItemList.Add(new PrintItem("姓名："+togorow.getCellText("customer_name"),0, true,textFont));
					printItemList.Add(new PrintItem("电话："+togorow.getCellText("call_no"),0, true,textFont));
					printItemList.Add(new PrintItem("地址："+togorow.getCellText("destination"),0, true,textFont));
					printItemList.Add(new PrintItem("备注："+togorow.getCellText("memo"),0, true,textFont));
				} else {
					printItemList.Add(new PrintItem("消费单号：" + row.getCellText("consumesheet_no"), 0, true, textFont));
				}
				
				// Overall totals are shown only when printing is flagged and the order is not
				// takeaway; otherwise the entry person and time are shown instead.
				if (rowsum.getCellText("isprintsums_flag").Equals("Y") && !togorow.getCellText("istogo_flag").Equals("Y"))
				{
					printItemList.Add(new PrintItem("消费总金额　：" + rowsum.getCellText("balance_sums"), 0, true, textFont));
					printItemList.Add(new PrintItem("已结算总金额：" + rowsum.getCellText("balanced_sums"), 0, true, textFont));
				}
				else
				{
					printItemList.Add(new PrintItem("入单人　：" + row.getCellText("addemp_name"), 0, true, textFont));
					printItemList.Add(new PrintItem("入单时间：" + row.getCellText("input_time"), 0, true, textFont));
				}
			}
			printItemList.Add(new PrintItem("-------------------------------------", 0, true, textFont));

			printItemList.Add(new PrintItem("序号", 0, true,textFont));
			printItemList.Add(new PrintItem("菜品", 40, false,textFont));
			printItemList.Add(new PrintItem("数量", 108, false,textFont));
			printItemList.Add(new PrintItem("金额", 156, false,textFont));
			int indexNo = 1;
			ArrayList sheetDetailList = content.getRowsByScope("csdetail");
			// Every detail row gets a plain number; no suit or discount markers are used here.
			foreach(Row srow in sheetDetailList) {
				printItemList.Add(new PrintItem(""+(indexNo++), 0, true,textFont));
			
				string consumeItemName = srow.getCellText("consumeitem_name");
				// Names over 5 characters split: the first 5 characters stay beside the number,
				// and the rest opens a new row at the same offset 35. A 7-character name therefore
				// prints 5 then 2.
				if (consumeItemName.Length > 5)
				{
					string consumeItemNameTail=consumeItemName.Substring(5);
					consumeItemName=consumeItemName.Substring(0,5);

					printItemList.Add(new PrintItem(consumeItemName, 35, false, textFont));
					printItemList.Add(new PrintItem(consumeItemNameTail, 35, true, textFont));
				}
				else 
				{
					printItemList.Add(new PrintItem(consumeItemName, 35, false, textFont));
				}

				// Added after any name tail, so for wrapped names the quantity and amount sit on
				// the tail's row.
				printItemList.Add(new PrintItem(srow.getCellText("quantity")+"/"+srow.getCellText("unit_name"), 102, false,textFont));
				
				string subSum = srow.getCellText("sub_sum");		
				if (srow.getCellText("ispresent_flag") != null && 
					srow.getCellText("ispresent_flag").Equals("Y")) {
					subSum = subSum + "(送)";
				}
				// Amounts of present items carry the "(送)" suffix.
				printItemList.Add(new PrintItem(subSum, 134, false,textFont));
			}
			//打印合计
			printItemList.Add(new PrintItem("合计：", 106, true, textFont));
			// Without a sum row the total prints as an empty string.
			printItemList.Add(new PrintItem(rowsum != null ? rowsum.getCellText("balance_sum") : "", 130, false, textFont));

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

		public override int getPageLineCount ()
		{
			return 62;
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
