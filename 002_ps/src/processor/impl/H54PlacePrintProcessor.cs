using System;
using cn.norvenex.ps.xml;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// H54PlacePrintProcessor 的摘要说明。
	/// </summary>
	public class H54PlacePrintProcessor:PrintProcessAdapter
	{
		public H54PlacePrintProcessor()
		{
		}
		private System.Drawing.Font titleFont = new System.Drawing.Font("黑体", 16, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		private System.Drawing.Font placeFont = new System.Drawing.Font("黑体", 14, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		private System.Drawing.Font textFont = new System.Drawing.Font("黑体", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		private System.Drawing.Font numberFont = new System.Drawing.Font("黑体", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		public override string getIdentifier()
		{
			return "H54P";
		}
		/// <summary>
		/// Items with Is_ReturnLine start a new line. The others stay on the current line at their
		/// own X offset, plus left margin 2 and column interval 1. An offset of 40 lands at 43.
		/// </summary>
		public override ArrayList getPrintItemList()
		{
			ArrayList result = new ArrayList();
			result.Add(new PrintItem("划菜单",60,true,titleFont));
			//消费单头
			ArrayList csdetailRows = content.getRowsByScope("csdetail");
			ArrayList csSumRows    = content.getRowsByScope("sum");
			Row csdetailRow = csdetailRows.Count>0?(Row)csdetailRows[0]:null;
			Row csSumRow    = csSumRows.Count>0?(Row)csSumRows[0]:null;

			// The header lines are printed only when a sum row exists.
			if(csSumRow!=null)
			{
				result.Add(new PrintItem("消费单号："+csSumRow.getCellText("consumesheet_no"),0,true,textFont));
				result.Add(new PrintItem("入单人　："+csSumRow.getCellText("addemp_name"),0,true,textFont));
				result.Add(new PrintItem("入单时间："+csSumRow.getCellText("input_time"),0,true,textFont));
			}
			result.Add(new PrintItem("--------------------------------------",0,true,textFont));
			result.Add(new PrintItem("房台",0,true,textFont));
			result.Add(new PrintItem("菜品",40,false,textFont));
			result.Add(new PrintItem("数量",140,false,textFont));
			//消费单体
			ArrayList list = content.getRowsByScope("csdetail");
			
			foreach(Row row in list)
			{
				String istitle = row.getCellText("istitle");
				// A title row prints its name alone at column 0.
				if(istitle!=null&&istitle.Equals("Y"))
				{
					result.Add(new PrintItem(row.getCellText("consumeitem_name"),0,true,textFont));
				}
				else
				{
					// The place number begins the line, and the name and quantity follow on the
					// same line.
					result.Add(new PrintItem(row.getCellText("place_no"),0,true,placeFont));
					String item = row.getCellText("consumeitem_name");
					// Names over 7 characters are split once. A 9-character name prints 7 beside
					// the quantity and the remaining 2 on a new line.
					if(item.Length>7)
					{
						result.Add(new PrintItem(item.Substring(0,7),40,false,textFont));
						result.Add(new PrintItem(row.getCellText("quantity"),150,false,placeFont));
						result.Add(new PrintItem(item.Substring(7,item.Length-7),40,true,textFont));
					}
					else
					{
						result.Add(new PrintItem(item,40,false,textFont));
						result.Add(new PrintItem(row.getCellText("quantity"),150,false,placeFont));
					}
					String method=row.getCellText("domethods");
					// Methods over 10 characters are split once into two lines. A 25-character
					// method prints 10 and then 15.
					if(method.Length>10)
					{
						result.Add(new PrintItem(method.Substring(0,10),40,true,textFont));
						result.Add(new PrintItem(method.Substring(10,method.Length-10),40,true,textFont));
					}
					else
					{
						result.Add(new PrintItem(method,40,true,textFont));
					}
					

				}
			}			
			return result;
		}
		
		//参数可设置
		public override int getPageLineCount()
		{
			// 56 lines per page, top margin 5, left margin 2, row interval 2, column interval 1.
			return 56;
		}
		public override float getTopMargin()
		{
			return 5;
		}
		public override float getLeftMargin()
		{
			return 2;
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
