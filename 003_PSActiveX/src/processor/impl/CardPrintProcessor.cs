/*
 * Builds a member-card stored-value slip from the first row in the member scope. It prints
 * labelled lines for member number, holder, amount stored, optional gift amount, bonus, balance
 * and date, with unit text at offset 120 on the same row, followed by a signature area. The pre
 * and post lists are empty and the layout values are constants.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// 会员卡打印处理器
	/// </summary>
	public class CardPrintProcessor:PrintProcessAdapter
	{		
		/// <summary>
		/// `textFont` and `smalltextFont` are built with identical settings, and `itemFont` is
		/// never used here.
		/// </summary>
		private Font textFont = new Font("黑体", 10, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		private Font smalltextFont = new Font("黑体", 10, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		private Font itemFont = new Font("黑体", 11, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		
		public CardPrintProcessor()
		{	
			
		}

		/// <summary>
		/// Fixed key for this layout.
		/// </summary>
		public override string getIdentifier()
		{
			return "CARD";
		}
		public override ArrayList getPreItemList ()
		{
			return new ArrayList();
		}
		public override ArrayList getPrintItemList ()
		{
			ArrayList printItemList = new ArrayList();
			// Indexing [0] throws when the member scope is empty.
			Row row = (Row) content.getRowsByScope("member")[0];
			printItemList.Add(new PrintItem("会员编号：  " + row.getCellText("member_no"), 0, true, smalltextFont));
			printItemList.Add(new PrintItem("持 卡 人：  " + row.getCellText("member_name"), 0, true, smalltextFont));
			printItemList.Add(new PrintItem("本次储值：" + row.getCellText("own_sum"), 0, true, smalltextFont));
			// The unit text at offset 120 with false is placed beside the value printed before it.
			printItemList.Add(new PrintItem("RMB", 120, false, smalltextFont));
			string presentcash = row.getCellText("presentcash");
			// The gift line appears unless the value is null or exactly "0"; "0.00" would still
			// print.
			if (presentcash != null && !presentcash.Equals("0"))
			{
				printItemList.Add(new PrintItem("赠送：" + presentcash, 0, true, smalltextFont));
				printItemList.Add(new PrintItem("RMB", 120, false, smalltextFont));
			}
			printItemList.Add(new PrintItem("累计积分：" + row.getCellText("bonus_num"), 0, true, smalltextFont));
			printItemList.Add(new PrintItem("分", 120, false, smalltextFont));
			printItemList.Add(new PrintItem("卡中余额：" + row.getCellText("acc_sum"), 0, true, smalltextFont));
			printItemList.Add(new PrintItem("RMB", 120, false, smalltextFont));
			printItemList.Add(new PrintItem("储值日期：" + row.getCellText("transdate"), 0, true, smalltextFont));
			
			// Separator, blank rows and a label leave space for the member's signature.
			printItemList.Add(new PrintItem("* * * * * * * * * * * *", 0, true, textFont));
			printItemList.Add(new PrintItem("", 0, true, textFont));
			printItemList.Add(new PrintItem("会员签名：", 0, true, textFont));
			printItemList.Add(new PrintItem("", 0, true, textFont));
			printItemList.Add(new PrintItem("", 0, true, textFont));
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
		/// 10000 is far more lines than this slip ever produces.
		/// </summary>
		public override int getPageLineCount ()
		{
			return 10000;
		}

		public override float getTopMargin ()
		{
			return 0;
		}

		public override float getLeftMargin ()
		{
			return 5;
		}
		public override float getRowInterval()
		{
			return 2;
		}

		public override float getColInterval()
		{
			return 1;
		}
	}
}
