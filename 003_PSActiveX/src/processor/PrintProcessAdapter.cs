using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;

using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor
{
	/// <summary>
	/// Base of every ticket type. setContent builds the three lists once. print draws the pre and
	/// post items on every page and consumes the body list across pages.
	/// </summary>
	public abstract class PrintProcessAdapter:IPrintProcessor
	{
		//前置打印项列表
		private ArrayList preItemList = null;
		//正体打印项列表
		private ArrayList printItemList = null;
		//后置打印项列表
		private ArrayList postItemList = null;

		//打印内容
		protected Content content = null;
		//打印格式，各打印项共用
		private StringFormat stringFormat = new StringFormat();

		public PrintProcessAdapter()
		{
			
		}
		/**
		 * 打印模式标识
		 */
		public abstract String getIdentifier();
		
		
		/**
		 * 前置打印项
		 * 此方法应返回一个PrintItem类型的ArrayList对象
		 */
		public abstract ArrayList getPreItemList();
		
		
		/**
		 * 正体打印项
		 * 此方法应返回一个PrintItem类型的ArrayList对象
		 */
		public abstract ArrayList getPrintItemList();
		
		/**
		 * 后置打印项
		 * 此方法应返回一个PrintItem类型的ArrayList对象
		 */		
		public abstract ArrayList getPostItemList();
		
		/**
		 * 每页行数
		 */		
		public abstract int getPageLineCount();
		
		/**
		 * 打印边距
		 */		
		public abstract float getTopMargin();
		/**
		 * 打印正体起始行y坐标
		 */		
		public abstract int getBodyY();
		
		/**
		 * 左边距
		 */
		public abstract float getLeftMargin();
		/**
		 * 垂直行间距
		 */		 
		 public abstract float getRowInterval();
		/**
		 * 水平列间距
		 */	
		 public abstract float getColInterval();
		/**
		 * 打印
		 */	
		 public void print(PrintPageEventArgs e)
		 { 
			
			float leftMargin = this.getLeftMargin();
			float rowInterval = this.getRowInterval();
			
			//打印前置项
			for(int i = 0;i < preItemList.Count;i ++)
			{
				PrintItem printItem = (PrintItem)preItemList[i];
				e.Graphics.DrawString(printItem.Text,
					                  printItem.PrintFont,
					                  Brushes.Black,
					                  leftMargin + printItem.PrintX, 
					                  this.getTopMargin() + printItem.PrintY, 
					                  stringFormat);
			}
			
			
			//打印体
			float currentPointX = 0;
			// Before a line is drawn, Y moves down by the row interval plus the height of the
			// previous line's font. The first line uses its own font, so it starts one line below
			// getBodyY. Items before the first line break draw at getBodyY itself.
			float currentPointY = this.getBodyY() + this.getTopMargin();
			try
			{
			
				PrintItem lastPrintItem = null;//上一个打印项
				int pageLineCount = 0; //当前页行数
			
				//打印体
				while(printItemList.Count > 0 && pageLineCount < this.getPageLineCount())
				{
					PrintItem currentPrintItem = (PrintItem)this.printItemList[0];
					currentPointX = leftMargin + this.getColInterval() + currentPrintItem.PrintX;
					if(currentPrintItem.Is_ReturnLine)
					{
						//如果和上一个字体不同，重新设置参考字体
						if(lastPrintItem == null)
						{
							lastPrintItem = currentPrintItem;
						}
						pageLineCount ++;
						currentPointY = currentPointY + rowInterval + lastPrintItem.PrintFont.GetHeight(e.Graphics);
						lastPrintItem = currentPrintItem;
					}
				
					// Stops before drawing the item that would start line getPageLineCount and
					// leaves it for the next page, so a count of 56 gives 55 lines.
					if(pageLineCount == this.getPageLineCount())
					{
						break;
					}
				
					e.Graphics.DrawString(currentPrintItem.Text,
						currentPrintItem.PrintFont,Brushes.Black,
						currentPointX,currentPointY,
						stringFormat);
					// Drawn items leave the list, which is how the next page resumes; printing
					// again needs setContent first.
					printItemList.Remove(currentPrintItem);
				}
				if(printItemList.Count > 0)
				{
					e.HasMorePages = true;
				}
				else
				{
					e.HasMorePages = false;
				}
				
			}
			catch(Exception exc)
			{
				// On an exception the message is shown, HasMorePages keeps its previous value and
				// the post items are still drawn.
				MessageBox.Show(exc.Message);
			}
			
			//打印后置项
			for(int i = 0;i < postItemList.Count;i ++)
			{
				PrintItem printItem = (PrintItem)postItemList[i];
				e.Graphics.DrawString(printItem.Text,
					printItem.PrintFont,
					Brushes.Black,
					leftMargin + printItem.PrintX, 
					this.getTopMargin() + printItem.PrintY, 
					stringFormat);
			}
			
		 }

		 /**
		 * 设置打印内容
		 */
		 public void setContent(Content content)
		 {
			// content must be set first, since the list methods read it.
			this.content = content;
			this.preItemList = this.getPreItemList();
			this.printItemList = this.getPrintItemList();
			this.postItemList = this.getPostItemList();
		 }
	}
}
