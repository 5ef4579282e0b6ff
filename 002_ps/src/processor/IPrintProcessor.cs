using System.Drawing.Printing;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor {
    public interface IPrintProcessor {
        /// <summary>
        /// 标识处理器处理的xml格式
        /// </summary>
        string getIdentifier();
        void setContent(Content content);
        /// <summary>
        /// Receives PrintPage event data; drawing goes through e.Graphics.
        /// </summary>
        void print(PrintPageEventArgs e);
    }
}
