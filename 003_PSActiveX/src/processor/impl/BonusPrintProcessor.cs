using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// Builds the "BONS" bonus slip: a title and five labelled lines from one account row. It has
	/// no pre or post items.
	/// </summary>
	public class BonusPrintProcessor:PrintProcessAdapter
	{
		private System.Drawing.Font textFont = new System.Drawing.Font("黑体", 10, FontStyle.Regular, GraphicsUnit.Point, 134);
		private System.Drawing.Font itemFont = new System.Drawing.Font("黑体", 16, FontStyle.Regular, GraphicsUnit.Point, 134);
		
		public BonusPrintProcessor()
		{
			
		}
		
		/**
		 * 打印模式标识
		 */
		public override String getIdentifier()
		{
			return "BONS";
		}
		
		/**
		 * 前置打印项
		 */
		public override ArrayList getPreItemList()
		{
			return new ArrayList();
		}
		
		/**
		 * 后置打印项
		 */
		public override ArrayList getPostItemList()
		{
			return new ArrayList();
		}
		
		/**
		 * 获取正体打印项
		 */
		public override ArrayList getPrintItemList()
		{
			ArrayList printCellItem = new ArrayList();
			
			// Only the first "accountdetail" row is printed. An empty scope makes this index
			// throw.
			Row balance = (Row)content.getRowsByScope("accountdetail")[0];
			
			printCellItem.Add(new PrintItem("积分单",20,true,this.textFont));
			printCellItem.Add(new PrintItem("会员号：" + balance.getCellText("member_no"), 0 ,true,this.textFont));
			printCellItem.Add(new PrintItem("加积分：" + balance.getCellText("in_bonus_num"), 0 ,true,this.textFont));
			printCellItem.Add(new PrintItem("减积分：" + balance.getCellText("out_bonus_num"), 0 ,true,this.textFont));
			printCellItem.Add(new PrintItem("现积分：" + balance.getCellText("cur_bonus_num"), 0 ,true,this.textFont));
			printCellItem.Add(new PrintItem("扣减人：" + balance.getCellText("emp_name"), 0 ,true,this.textFont));
			
			return printCellItem;
		}
		
		/**
		 * 每页行数
		 */
		public override int getPageLineCount()
		{
			// Set far above the six lines built here.
			return 10000;
		}
		
		/**
		 * 打印边距
		 */
		public override float getTopMargin()
		{
			// There is no top margin. The title is offset horizontally only, by 20.
			return 0;
		}

		/**
		 * 左边距
		 */
		public override float getLeftMargin()
		{
			return 5;
		}
		
		/**
		 * 垂直行间距
		 */
		public override float getRowInterval()
		{
			return 2;
		}
		
		
		/**
		 * 水平列间距
		 */
		public override float getColInterval()
		{
			return 1;
		}
		/**
		 * 打印正体起始行y坐标
		 */		
		public override int getBodyY()
		{
			return 0;
		}

	}
}
