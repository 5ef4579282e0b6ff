/*
 * One row of parsed content: a scope, an id, and cells looked up by name.
 */
using System;
using System.Collections;

namespace cn.norvenex.ps.xml
{
	/// <summary>
	/// Row Element of XML
	/// </summary>
	public class Row
	{
		public static String XML_E_ROW = "row";
		public static String XML_A_ID = "id";
		public static String XML_A_SCOPE = "scope";

		private String scope;
		private String id;

		// key为cell的name，value是cell
		private Hashtable cells = new Hashtable();

		public Row()
		{
		}

		public Row(String scope, String id)
		{
			this.scope = scope;
			this.id = id;
		}

		public String Scope
		{
			get
			{
				return scope;
			}
			set
			{
				scope = value;
			}
		}

		public String Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Joins scope and id; for example, scope "sum" and id "1" give "sum_1".
		/// </summary>
		public String Key
		{
			get
			{
				return scope + "_" + id;
			}
		}

		public void addCell(Cell cell)
		{
			// Cell names must be unique within a row, because Hashtable.Add throws
			// ArgumentException on a duplicate.
			cells.Add(cell.Name, cell);
		}

		public Cell getCell(String name)
		{
			return (Cell)cells[name];
		}

		public String getCellText(String name)
		{
			// A missing cell returns null rather than throwing, so callers must check before
			// calling methods on the result.
			Cell cell = getCell(name);
			if(cell == null)
			{
				return null;
			}
			return cell.Text;
		}
	}
}
