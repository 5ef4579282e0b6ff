using System;
using cn.norvenex.ps.xml;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;

using System.Windows.Forms;

namespace cn.norvenex.ps.processor
{
	/// <summary>
	/// PrintProcessAdapter 的摘要说明。
	/// </summary>
	public abstract class PrintProcessAdapter:cn.norvenex.ps.processor.IPrintProcessor
	{
		protected cn.norvenex.ps.xml.Content content = null;
			
		/// <summary>
		/// Built by setContent and used up by print, which removes each item as it is drawn. The
		/// contents must be set again before every print job.
		/// </summary>
		ArrayList printItemList=null;
		//打印格式，各打印项共用
		private StringFormat stringFormat = new StringFormat();
		
		public PrintProcessAdapter()
		{
		}
		/// <summary>
		/// Called once per page. It draws from the head of the list until the list is empty or the
		/// page holds getPageLineCount lines.
		/// </summary>
		public void print(PrintPageEventArgs e)
		{
			float rowInterval = getRowInterval();
			float x = 0 ; 
			float y = getTopMargin();
			try
			{ 
				PrintItem last = null;
				int pageLineCount = 0;
				while(printItemList.Count>0&&pageLineCount < this.getPageLineCount())
				{
					//取出要打印的第一条信息
					PrintItem printItem = (PrintItem)printItemList[0];
				
					//根据打印机类型决定打印位置和行间距
					x=getLeftMargin() + getColInterval() + printItem.PrintX; 
					//是否换行
					 
					if(printItem.Is_ReturnLine)
					{   
						if(last==null)
						{
							last = printItem;
						}
						pageLineCount++;
						// The line advances by the row interval plus the height of the previous
						// line's font. On the first line of a page it uses the item's own font.
						// With top margin 5 and interval 2, the first line sits at 5 + 2 + that
						// font's height.
						y += rowInterval + last.PrintFont.GetHeight(e.Graphics);
						last = printItem;
					} 
					// An item that would begin the line past the limit isn't drawn or removed, so
					// it starts the next page.
					if(pageLineCount==getPageLineCount()) 
					{ 
						break; 
					}
					e.Graphics.DrawString(printItem.Text,printItem.PrintFont,Brushes.Black,x,y,stringFormat);
					printItemList.Remove(printItem);  
				}  
				// Left-over items make the PrintDocument ask for another page.
				if(printItemList.Count>0)
				{
					e.HasMorePages = true;
				}
				else
				{
					e.HasMorePages = false;
				}
			}catch(Exception e1)
			{ 
				// A drawing error is shown, and the page ends without setting HasMorePages.
				MessageBox.Show(e1.Message);
			}
		}

		public void setContent(cn.norvenex.ps.xml.Content content)
		{ 
			this.content = content;
			// The list is built from the new content at once.
			printItemList = getPrintItemList();
		}
		
		public abstract string getIdentifier();
		public abstract ArrayList getPrintItemList();
		public abstract int getPageLineCount();
		public abstract float getTopMargin();
		public abstract float getLeftMargin();
		public abstract float getRowInterval();
		public abstract float getColInterval();
	}
}
