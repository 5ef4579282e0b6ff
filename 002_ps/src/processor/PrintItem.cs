using System.Drawing;

	namespace cn.norvenex.ps.processor {
		/// <summary>
		/// 打印项
		/// </summary>
		public class PrintItem {
			/// <summary>
			/// Text, position and line flag are fixed at construction.
			/// </summary>
			public PrintItem(string text, float printX, bool isReturnLine,Font printFont) {
				this.text = text;
				this.printX = printX;
				this.isReturnLine = isReturnLine;
				this.printFont = printFont;
			}
			
			public float PrintX {
				get {
					return printX;
				}
			}

			public string Text {
				get {
					return text;
				}
			}

			public bool Is_ReturnLine {
				get {
					return isReturnLine;
				}
			}
			private float printX = 0;

			/// <summary>
			/// Only the font can be replaced after the item is built.
			/// </summary>
			public Font PrintFont {
				get {
					return printFont;
				}
				set {
					printFont = value;
				}
			}

			
			private string text;
			private bool isReturnLine = false;
			private Font printFont = null;
		}
	}
