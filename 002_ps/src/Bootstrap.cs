using System.Windows.Forms;

namespace cn.norvenex.ps {
	public class Bootstrap {
		public Bootstrap() {}

		static void Main() {
			// Blocks on the message loop until MainForm closes, then the process ends.
			Application.Run(new MainForm());
		}
	}
}
