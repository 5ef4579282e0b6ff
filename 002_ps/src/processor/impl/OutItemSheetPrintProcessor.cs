using System;
using cn.norvenex.ps.xml;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// OutItemSheetPrintProcessor 的摘要说明。
	/// </summary>
	public class OutItemSheetPrintProcessor:PrintProcessAdapter
	{
		/// <summary>
		/// Pixel sizes; titleFont also carries the dish names.
		/// </summary>
		private System.Drawing.Font titleFont = new System.Drawing.Font("黑体", 14, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		private System.Drawing.Font quantityFont = new System.Drawing.Font("黑体", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		private System.Drawing.Font textFont = new System.Drawing.Font("黑体", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		
		public OutItemSheetPrintProcessor()
		{
		}
	 
		public override string getIdentifier()
		{
			return "GEN2";
		}
		
		public override ArrayList getPrintItemList()
		{
			ArrayList resultList = new ArrayList();
			
			//消费单
			Row csSumRow    = (Row)content.getRowsByScope("sum")[0];
			resultList.Add(new PrintItem("出品单",66,true,titleFont));


			// The sum row's Id is the sheet number, suffixed (外卖) on an exact "Y".
			String id = csSumRow.Id;
			String istogo = csSumRow.getCellText("istogo_flag");
			if(istogo.Equals("Y"))
			{
				id = id+"(外卖)";
			}
			resultList.Add(new PrintItem("消费单："+id,0,true,textFont));//不计算
			resultList.Add(new PrintItem("房台号："+csSumRow.getCellText("place_nos"),0,true,textFont));
			resultList.Add(new PrintItem("人数："+csSumRow.getCellText("fellow_num"),130,false,textFont));
			// Read here, printed only after every dish.
			String employee   = csSumRow.getCellText("operator_name");
			String time  = csSumRow.getCellText("input_time");
			resultList.Add(new PrintItem("",0,true,textFont));
			
			ArrayList list = content.getRowsByScope("csdetail");
			// Every csdetail row prints; none leaves just header and footer.
			foreach(Row sheetItemRow in list)
			{
				String isUpdate = sheetItemRow.getCellText("isUpdate");
				//菜品

				String item = sheetItemRow.getCellText("consumeitem_name");
				
				
				// At most 12 characters print: up to 4 on one line, 5–8 as 4 + rest, 9–12 as 8 +
				// rest, longer as 8 + 4, so 14 characters lose the last 2.
				if(item.Length>4)
				{
					String leftItem = "";
					if(item.Length>8)
					{
						if(item.Length>12)
						{
							leftItem   = item.Substring(8,4);
							item = item.Substring(0,8);
						}
						else
						{
							leftItem   = item.Substring(8);
							item = item.Substring(0,8);
						} 
					}
					else
					{
						leftItem   = item.Substring(4);
						item = item.Substring(0,4);
					}
					resultList.Add(new PrintItem(item,0,true,titleFont));
					resultList.Add(new PrintItem(leftItem,0,true,titleFont));
				}
				else
				{
					resultList.Add(new PrintItem(item,0,true,titleFont));
				}
				//数量
				String quantity = sheetItemRow.getCellText("quantity") + "/" + sheetItemRow.getCellText("unit_name");
				// Reads e.g. "2/份送改": present and changed marks append unbracketed.
				String isPresent = sheetItemRow.getCellText("ispresent_flag");
				if(isPresent.Equals("Y"))
				{
					quantity+="送";
				}
				if(isUpdate.Equals("true"))
				{
					quantity+="改";
				}
				resultList.Add(new PrintItem("数量：" + quantity,90,false,quantityFont));
				//附加做法
				String domethod = sheetItemRow.getCellText("domethods");
				if(domethod!=null&&domethod.Length>0)
				{
					// Printed whole, without the split the name gets.
					resultList.Add(new PrintItem("做法：" + sheetItemRow.getCellText("domethods"),0,true,textFont));
				}
				// Blank items space the dishes; two more set off the footer.
				resultList.Add(new PrintItem("",0,true,textFont));
			}
			resultList.Add(new PrintItem("",0,true,textFont));
			resultList.Add(new PrintItem("",0,true,textFont));
			resultList.Add(new PrintItem("入单人姓名："+employee,0,true,textFont));
			resultList.Add(new PrintItem("入单时间："+time,0,true,textFont));
			return resultList;
		}
		
		//参数可设置
		public override int getPageLineCount()
		{
			return 62;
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
