/*
 * Builds the item list for the I74P print type. It matches I74CPlacePrintProcessor except that a
 * takeout order's header also lists customer_name, call_no, destination and memo from the togo
 * row. The data must hold at least one chamber, togo and csdetail row, because the first of each
 * is read by index. A missing sum row only drops the order header lines and blanks the total. Each
 * csdetail row becomes a line of table or takeout destination, item name, unit price, quantity and
 * amount. The pre and post lists come back empty.
 */
using System;
using System.Collections;
using cn.norvenex.ps.xml;
using cn.norvenex.ps.processor;

namespace cn.norvenex.ps.processor.impl
{
	public class I74PlacePrintProcessor : PrintProcessAdapter
	{
        private System.Drawing.Font titleFont = new System.Drawing.Font("宋体", 16, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        private System.Drawing.Font chamberFont = new System.Drawing.Font("宋体", 16, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        private System.Drawing.Font textFont = new System.Drawing.Font("黑体", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        private System.Drawing.Font numberFont = new System.Drawing.Font("Times New Roman", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        
		public I74PlacePrintProcessor()
		{
		}
		public override string getIdentifier()
		{
			return "I74P";
		}

		public override System.Collections.ArrayList getPreItemList()
		{
			ArrayList printItemList = new ArrayList();
			
			return printItemList;
		}

		public override System.Collections.ArrayList getPrintItemList()
		{
			ArrayList printItemList = new ArrayList();

            Row row = (Row)content.getRowsByScope("chamber")[0];
            String chamberName = row.getCellText("chamberName");
            int length = chamberName.Length;
            // Only the centering math sees the cap at 10; the full name is still printed.
            if (length >= 10)
            {
                length = 10;
            }
            ArrayList sumRows = content.getRowsByScope("sum");
            Row rowSum = sumRows.Count > 0 ? (Row)sumRows[0] : null;
            // togo must exist even for dine-in orders, since its istogo_flag decides the header
            // and the first column of every line.
            Row rowTogo = (Row)content.getRowsByScope("togo")[0];
            printItemList.Add(new PrintItem("   ", 0, true, titleFont));
            printItemList.Add(new PrintItem("    ", 0, true, titleFont));
            // With integer division, length 3 gives (11 - 3) * 135 / 11 = 1080 / 11 = 98. The cap
            // keeps the smallest offset at 12, and an empty name gets 135.
            int printX = (11 - length) * 135 / 11;
            printItemList.Add(new PrintItem(chamberName, printX, true, chamberFont));
			printItemList.Add(new PrintItem("-------------------------------------", 0, true, textFont));
            
            // The order number, addemp_name and input_time come from the first csdetail row only.
            row = (Row)content.getRowsByScope("csdetail")[0];
            if (rowSum != null)
            {
                // Takeout adds four lines built from togo cells. getCellText returns null for a
                // missing cell, and the concatenation then prints just the label.
                if (rowTogo.getCellText("istogo_flag").Equals("Y"))
                {
                    printItemList.Add(new PrintItem("消费单号：" + row.getCellText("consumesheet_no") + "(外卖)", 0, true, textFont));
                    printItemList.Add(new PrintItem("姓名：" + rowTogo.getCellText("customer_name"), 0, true, textFont));
                    printItemList.Add(new PrintItem("电话：" + rowTogo.getCellText("call_no"), 0, true, textFont));
                    printItemList.Add(new PrintItem("地址：" + rowTogo.getCellText("destination"), 0, true, textFont));
                    printItemList.Add(new PrintItem("备注：" + rowTogo.getCellText("memo"), 0, true, textFont));
                }
                else
                {
                    printItemList.Add(new PrintItem("消费单号：" + row.getCellText("consumesheet_no"), 0, true, textFont));
                }
                // Takeout orders always get the addemp_name and input_time lines, even when
                // isprintsums_flag is Y.
                if (rowSum.getCellText("isprintsums_flag").Equals("Y") && !rowTogo.getCellText("istogo_flag").Equals("Y"))
                {
                    printItemList.Add(new PrintItem("消费总金额　：" + rowSum.getCellText("balance_sums"), 0, true, textFont));
                    printItemList.Add(new PrintItem("已结算总金额：" + rowSum.getCellText("balanced_sums"), 0, true, textFont));
                }
                else
                {
                    printItemList.Add(new PrintItem("入单人　：" + row.getCellText("addemp_name"), 0, true, textFont));
                    printItemList.Add(new PrintItem("入单时间：" + row.getCellText("input_time"), 0, true, textFont));
                }
            }
            printItemList.Add(new PrintItem("--------------------------------------", 0, true, textFont));
            // The header mirrors the detail rows: one item flagged true, then items flagged false
            // at x 35, 135, 180 and 220.
            printItemList.Add(new PrintItem("房台", 0, true, textFont));
            printItemList.Add(new PrintItem("项目", 35, false, textFont));
            printItemList.Add(new PrintItem("单价", 135, false, textFont));
            printItemList.Add(new PrintItem("数量", 180, false, textFont));
            printItemList.Add(new PrintItem("金额", 220, false, textFont));
			ArrayList rowList = content.getRowsByScope("csdetail");
            foreach (Row rowd in rowList)
            {
                // For takeout, every line shows the togo destination rather than the row's own
                // place_no.
                if (rowTogo.getCellText("istogo_flag").Equals("Y"))
                {
                    printItemList.Add(new PrintItem(rowTogo.getCellText("destination"), 0,true, textFont));
                }
                else
                {
                    printItemList.Add(new PrintItem(rowd.getCellText("place_no"), 0, true, textFont));
                }
                String itemName = rowd.getCellText("consumeitem_name");
                // Split at 6 characters: a 9-character name yields a 6-character item and a
                // 3-character item flagged true, both at x 35.
                if (itemName.Length > 6)
                {
                    String printItemName = itemName.Substring(6);
                    itemName = itemName.Substring(0, 6);
                    printItemList.Add(new PrintItem(itemName, 35, false, textFont));
                    printItemList.Add(new PrintItem(printItemName, 35, true, textFont));
                }
                else
                {
                    printItemList.Add(new PrintItem(itemName, 35, false, textFont));
                }
                // Price, quantity and amount use x 120, 180 and 190 on every detail line.
                printItemList.Add(new PrintItem(rowd.getCellText("unit_price"), 120, false, textFont));
                String count = rowd.getCellText("quantity");
                printItemList.Add(new PrintItem(rowd.getCellText("quantity"), 180, false, textFont));

                string subsums = rowd.getCellText("sub_sum");
                // A null ispresent_flag counts as not presented; a value of Y marks the amount
                // with (送).
                if ((rowd.getCellText("ispresent_flag") != null) && rowd.getCellText("ispresent_flag").Equals("Y"))
                {
                    subsums = subsums + "(送)";
                }
                printItemList.Add(new PrintItem(subsums, 190, false, textFont));
            }
            printItemList.Add(new PrintItem("", 0,true, textFont));
            // The total label sits at x 120 and is flagged true, with balance_sum at x 165, which
            // is empty when no sum row was sent.
            printItemList.Add(new PrintItem("合计：", 120, true, textFont));
            printItemList.Add(new PrintItem(rowSum != null ? rowSum.getCellText("balance_sum") : "", 165, false, textFont));
			return printItemList;
		}

		public override System.Collections.ArrayList getPostItemList()
		{
			ArrayList printItemList = new ArrayList();
            
			return printItemList;
		}

        public override int getBodyY()
        {
            // 打印内容是从水平中距顶部几个字
            return 0;
        }

        public override int getPageLineCount()
        {
   			return 62;                
        }

        public override float getTopMargin()
        {
            // 距离顶部几个字
   			return 5;                
        }

        public override float getLeftMargin()
        {
            // 距离左边几个字
            return 2;                
        }

        public override float getRowInterval()
        {
            // 相邻两行之间空2个字
   			return 2;
        }

        public override float getColInterval()
        {
            // 相邻两列之间空1个字
   			return 1;
        }
	}
}
