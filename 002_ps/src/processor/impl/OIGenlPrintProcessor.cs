using System;
using cn.norvenex.ps.xml;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;

namespace cn.norvenex.ps.processor.impl
{
	/// <summary>
	/// OIGenlPrintProcessor 的摘要说明。
	/// </summary>
	public class OIGenlPrintProcessor:PrintProcessAdapter
	{
		public OIGenlPrintProcessor()
		{
		}

		/// <summary>
		/// Pixel sizes; the 16 px itemFont carries every line but sheet number, staff and time.
		/// </summary>
		private System.Drawing.Font textFont = new System.Drawing.Font("黑体", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		private System.Drawing.Font itemFont = new System.Drawing.Font("黑体", 16, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		
		public override string getIdentifier()
		{
			// MainFormTest's jobs carry this code as printtype_code.
			return "O75";
		}
		
		public override ArrayList getPrintItemList()
		{
			ArrayList result = new ArrayList();

			// Only the first csdetail row prints; an empty scope makes [0] throw.
			Row csdetailRow = (Row)content.getRowsByScope("csdetail")[0];
			String id       = csdetailRow.Id;  //不呼出
			String isUpdate = csdetailRow.getCellText("isUpdate");
			string consumesheet_no=csdetailRow.getCellText("consumesheet_no");
			// Only an exact "Y" counts; the same flag also swaps place_no for destination below.
			if(csdetailRow.getCellText("istogo_flag").Equals("Y"))
			{
				consumesheet_no=consumesheet_no+"(外卖)";
			}
			result.Add(new PrintItem("消费单号："+consumesheet_no,0,true,textFont));
			if(csdetailRow.getCellText("istogo_flag").Equals("Y"))
			{
				result.Add(new PrintItem("房台号："+csdetailRow.getCellText("destination"),0,true,itemFont));	
			}
			else
			{
				result.Add(new PrintItem("房台号："+csdetailRow.getCellText("place_no"),0,true,itemFont));	
			}
			String item = csdetailRow.getCellText("consumeitem_name");
			
			// Names over 10 characters split: 13 characters print as 10 then 3, and the rest is
			// not cut again.
			if(item.Length>10)
			{
				String leftItem   = item.Substring(10);
				item				  =  item.Substring(0,10);
				result.Add(new PrintItem(item,0,true,itemFont));	
				result.Add(new PrintItem(leftItem,0,true,itemFont));	
			}
			else
			{
				result.Add(new PrintItem(item,0,true,itemFont));
			}
			
			// Quantity and unit join with no separator, flags in this order: "2份(送)（退）".
			String quantity = csdetailRow.getCellText("quantity") + csdetailRow.getCellText("unit_name");
			String is_present  = csdetailRow.getCellText("ispresent_flag");
			if(is_present.Equals("Y"))
			{
				quantity+="(送)";
			}
			if(isUpdate.Equals("true"))
			{
				quantity+="（退）";
			}
			result.Add(new PrintItem("数量："+quantity,0,true,itemFont));
			
			String method = csdetailRow.getCellText("domethods");
			if(method!=null)
			{
				// Null or empty prints nothing; over 8 splits, and only the first line gets the
				// "做法：" label.
				if(method.Length>8)
				{
					String leftMethod  = method.Substring(8);
					method = method.Substring(0,8);
					result.Add(new PrintItem("做法："+method,0,true,itemFont));
					result.Add(new PrintItem(leftMethod,0,true,itemFont));
				}
				else if (method.Length>0)
				{
					result.Add(new PrintItem("做法："+method,0,true,itemFont));
				}
			}
			

			result.Add(new PrintItem("入单人姓名："+csdetailRow.getCellText("addemp_name"),0,true,textFont));
			result.Add(new PrintItem("入单时间："+csdetailRow.getCellText("input_time"),0,true,textFont));
			return result;
		}
		
		//参数可设置
		public override int getPageLineCount()
		{
			return 10000;
		}
		public override float getTopMargin()
		{
				return 0;
		}
		public override float getLeftMargin()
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
