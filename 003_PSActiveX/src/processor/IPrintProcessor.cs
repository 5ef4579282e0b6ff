/*
 * Contract each processor meets: an identifier the factory keys on, content to print, and per-page
 * drawing.
 */
using System;
using System.Drawing.Printing;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor
{
	/// <summary>
	/// PrintProcessor
	/// </summary>
	public interface IPrintProcessor
	{
		String getIdentifier();

		// setContent
		void setContent(Content content);

		// print
		void print(PrintPageEventArgs e);
	}
}
