using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace PSActiveX.Tests
{
    /// <summary>Builds the XML content of a ticket.</summary>
    public static class Xml
    {
        /// <summary>Each scope name starts a row, each "name=text" is a cell of that row.</summary>
        public static string Of(params string[] scopesAndCells)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><content>");
            bool open = false;
            foreach (string item in scopesAndCells)
            {
                int equals = item.IndexOf('=');
                if (equals < 0)
                {
                    xml.Append(open ? "</row>" : "").Append("<row scope=\"" + item + "\" id=\"1\">");
                    open = true;
                }
                else
                {
                    xml.Append("<cell name=\"" + item.Substring(0, equals) + "\">" + SecurityElement.Escape(item.Substring(equals + 1)) + "</cell>");
                }
            }
            return xml.Append(open ? "</row>" : "").Append("</content>").ToString();
        }
    }

    /// <summary>Closes a message box that the code under test shows, as its user would.</summary>
    public static class MessageBoxes
    {
        /// <summary>Closes the open message box, if any, and answers its text.</summary>
        public static string CloseOne()
        {
            foreach (Form form in Application.OpenForms)
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    form.Close();
                    return (string)text.GetValue(form);
                }
            }
            return null;
        }
    }
}
