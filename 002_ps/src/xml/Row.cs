using System.Collections;

namespace cn.norvenex.ps.xml {
	/// <summary>
	/// 一行
	/// </summary>
	public class Row {
		
		private string scope;
		private string id;

		/// <summary>
		/// Keyed by cell name, so names must be unique within a row.
		/// </summary>
		private Hashtable cells = new Hashtable();

		public Row() {
		}

		public Row(string scope,string id) {
			this.scope = scope;
			this.id = id;
		}

		public string Scope {
			get { 
				return scope;
			}
			set {
				scope = value;
			}
		}

		public string Id {
			get { 
				return id;
			}
			set {
				id = value;
			}
		}

		/// <summary>
		/// Scope "a" and id "1" give "a_1"; "a_b"+"c" and "a"+"b_c" both give "a_b_c".
		/// </summary>
		public string Key {
			get { 
				return scope + "_" + id;
			}
		}

		public void addCell(Cell cell) {
			// Throws on a duplicate or null name.
			cells.Add(cell.Name,cell);		
		}

		public Cell getCell(string name) {
			return (Cell)cells[name];
		}

		/// <summary>
		/// Null means no such cell; an existing cell may still have empty text.
		/// </summary>
		public string getCellText(string name) {
			Cell cell = getCell(name);
			if (cell == null) {
				return null;
			}
			return cell.Text;
		}

	public static string XML_E_ROW = "row";
	public static string XML_A_ID = "id";
	public static string XML_A_SCOPE = "scope";
	}
}
