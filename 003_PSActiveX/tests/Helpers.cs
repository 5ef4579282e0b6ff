using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace PSActiveX.Tests
{
    /// <summary>Builds the XML content of a ticket.</summary>
    public static class Xml
    {
        /// <summary>Each "scope" or "scope#id" starts a row, each "name=text" is a cell of that row.</summary>
        public static string Of(params string[] scopesAndCells)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><content>");
            bool open = false;
            foreach (string item in scopesAndCells)
            {
                int equals = item.IndexOf('=');
                if (equals < 0)
                {
                    string[] scopeAndId = (item + "#1").Split('#');
                    xml.Append(open ? "</row>" : "").Append("<row scope=\"" + scopeAndId[0] + "\" id=\"" + scopeAndId[1] + "\">");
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
        /// <summary>Runs the action, closing each message box that it shows; answers the last one's text, or null.</summary>
        public static string While(System.Action action)
        {
            string shown = null;
            using (Timer closer = new Timer())
            {
                closer.Interval = 200;
                closer.Tick += delegate { shown = CloseOne() ?? shown; };
                closer.Start();
                action();
            }
            return shown;
        }

        static string CloseOne()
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
