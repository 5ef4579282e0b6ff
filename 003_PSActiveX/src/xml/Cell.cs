/*
 * Name and text pair for one cell element; the static tag and attribute names are what Content's
 * parser looks for.
 */
using System;

namespace cn.norvenex.ps.xml
{
	/// <summary>
	/// Cell Element of XML
	/// </summary>
	public class Cell
	{
		public static String XML_E_CELL = "cell";
		public static String XML_A_NAME = "name";

		// attributes
		private String name;
		// text value
		private String text;

		public Cell()
		{
		}

		public Cell(String name, String text)
		{
			this.name = name;
			this.text = text;
		}

		public String Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public String Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}
	}
}
