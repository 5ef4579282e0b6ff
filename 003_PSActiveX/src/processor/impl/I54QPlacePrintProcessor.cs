/*
 * Builds an order-ticket item list whose heading, address and phone lines are fixed text rather
 * than content values. The first sum row supplies the sheet number, times, totals flags, room
 * numbers and guest count, and csdetail rows become numbered item lines. Item names are never
 * printed; every line shows a fixed mask instead. The pre and post lists are empty and the layout
 * values are constants.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// 无桌台餐厅打印处理器
	/// </summary>
	public class I54QPlacePrintProcessor:PrintProcessAdapter
	{		
		/// <summary>
		/// Pixel-sized fonts: 16 for the heading, 12 for the subheading and the closing line, 8 for
		/// the body.
		/// </summary>
		private Font chamberFont = new Font("宋体", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		private Font yearFont = new Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Pixel,134);
		private Font textFont = new Font("宋体", 8, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		
		public I54QPlacePrintProcessor()
		{	
			
		}
		public override string getIdentifier()
		{
			// Fixed key for this layout.
			return "I54Q";
		}
		public override ArrayList getPreItemList ()
		{
			return new ArrayList();
		}
		public override ArrayList getPrintItemList ()
		{
			ArrayList printItemList = new ArrayList();


			// Heading and subheading are fixed strings at fixed offsets, not taken from `content`.
			printItemList.Add(new PrintItem("示例餐厅", 30, true,chamberFont));						
			printItemList.Add(new PrintItem("创于一九九四年", 38, true,yearFont));
			printItemList.Add(new PrintItem("-------------------------------------", 0, true,textFont));	
			
			// Indexing [0] throws when the sum scope is empty; the row's Id serves as the sheet
			// number.
			Row row = (Row) content.getRowsByScope("sum")[0];			
			string consumeSheetNo = row.Id;
			// Takeaway sheets get "(外卖)" appended to the number.
			if (row.getCellText("istogo_flag").Equals("Y")) {
				consumeSheetNo = consumeSheetNo + "(外卖)";
			}
			printItemList.Add(new PrintItem("消费单："+consumeSheetNo, 0, true,textFont));
			
			string consumeTime = row.getCellText("consume_time");
			// Times over 10 characters lose their first five characters; shorter or null values
			// are kept.
			if (consumeTime!=null && consumeTime.Length>10) {
				consumeTime = consumeTime.Substring(5);
			}
			
			// Overall totals appear only when flagged and the order is not takeaway.
			if (row.getCellText("isprintsums_flag").Equals("Y") && !row.getCellText("istogo_flag").Equals("Y"))
			{
				printItemList.Add(new PrintItem("消费总金额　：" + row.getCellText("balance_sums"), 0, true, textFont));
				printItemList.Add(new PrintItem("已结算总金额：" + row.getCellText("balanced_sums"), 0, true, textFont));
			}

			printItemList.Add(new PrintItem("开单人："+row.getCellText("newemp_name"), 0, true,textFont));
			printItemList.Add(new PrintItem("时间："+consumeTime, 90, false,textFont));
			printItemList.Add(new PrintItem("-------------------------------------", 0, true,textFont));
			// Room numbers and guest count share one row, with the count at offset 120.
			printItemList.Add(new PrintItem("房台号："+row.getCellText("place_nos"), 0, true,textFont));
			printItemList.Add(new PrintItem("人数："+row.getCellText("fellow_num"), 120, false,textFont));
			
			printItemList.Add(new PrintItem("序号", 0, true,textFont));
			printItemList.Add(new PrintItem("菜品", 40, false,textFont));
			printItemList.Add(new PrintItem("数量", 108, false,textFont));
			printItemList.Add(new PrintItem("金额", 156, false,textFont));
			int indexNo = 1;
			ArrayList sheetDetailList = content.getRowsByScope("csdetail");
			// Numbering starts at 1 and advances on every detail row.
			foreach(Row srow in sheetDetailList) {
			printItemList.Add(new PrintItem(""+(indexNo++), 0, true,textFont));
				// A fixed "***" is printed in place of the item name at offset 40.
				printItemList.Add(new PrintItem("***", 40, false,textFont));
				printItemList.Add(new PrintItem(srow.getCellText("quantity")+"/"+srow.getCellText("unit_name"), 102, false,textFont));		
				
				string subSum = srow.getCellText("sub_sum");		
				if (srow.getCellText("ispresent_flag") != null && 
					srow.getCellText("ispresent_flag").Equals("Y")) {
					// Present items show their amount with "(送)" appended.
					subSum = subSum + "(送)";
				}
				printItemList.Add(new PrintItem(subSum, 134, false,textFont));
			}
			printItemList.Add(new PrintItem("合计：", 106, true,textFont));
			// The total comes from the same sum row used for the header.
			printItemList.Add(new PrintItem(row.getCellText("balance_sum"), 152, false,textFont));

			//打印商家地址
			printItemList.Add(new PrintItem("", 0, true,textFont));			
			// Address and phone are fixed text, printed the same for every sheet.
			printItemList.Add(new PrintItem("地址：示例市示例路1号", 0, true,textFont));
			printItemList.Add(new PrintItem("电话：010-55500100", 0, true,textFont));
			
			//打印欢迎信息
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
