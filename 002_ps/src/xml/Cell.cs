namespace cn.norvenex.ps.xml {
	/// <summary>
	/// 一个单元
	/// </summary>
	public class Cell {
		private string name;
		private string text;

		public Cell() {
		}

		public Cell(string name, string text) {
			this.name = name;
			this.text = text;
		}

		public string Name {
			get { 
				return name;
			}
			set {
				name = value;
			}
		}

		public string Text {
			get { 
				return text;
			}
			set {
				text = value;
			}
		}

	/// <summary>
	/// Tag and attribute names the Content parser matches; a cell's name is its key within its Row.
	/// </summary>
	public static string XML_E_CELL = "cell";
	public static string XML_A_NAME = "name";
	}
}
