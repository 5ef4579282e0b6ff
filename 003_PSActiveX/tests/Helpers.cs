using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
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
                // Only the first '=' splits, so "memo=a=b" gives the cell text "a=b".
                int equals = item.IndexOf('=');
                if (equals < 0)
                {
                    // A bare scope gets id 1, so "paysheet" becomes "paysheet#1". "sheetdetail#2"
                    // becomes "sheetdetail#2#1", whose second part is still 2.
                    string[] scopeAndId = (item + "#1").Split('#');
                    // The open row is closed before the next one begins, so rows never nest.
                    xml.Append(open ? "</row>" : "").Append("<row scope=\"" + scopeAndId[0] + "\" id=\"" + scopeAndId[1] + "\">");
                    open = true;
                }
                else
                {
                    // Only the cell text is escaped; names, scopes and ids go into attributes as
                    // given.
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
            // A Windows Forms timer ticks only while this thread pumps messages, as a modal dialog
            // shown inside the action does.
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer())
            {
                closer.Interval = 200;
                // A tick that finds no box keeps the text already caught.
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
                // Only forms whose type has a private msgbox_text field count as message boxes;
                // all other forms stay open.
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

    /// <summary>The tickets that the KitchenPrinter queue printed: cups-pdf writes each one into ~/PDF.</summary>
    public static class Printed
    {
        static readonly string PdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        public static string[] Pdfs()
        {
            return Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : new string[0];
        }

        /// <summary>The text of a PDF that wasn't there before, or null when none comes within the seconds.</summary>
        public static string NewPdfText(string[] before, int seconds)
        {
            // Polls every 250 ms, so 30 seconds means 120 polls.
            for (int i = 0; i < seconds * 4; i++)
            {
                // Only the first file missing from before is read, so before must be taken ahead
                // of printing.
                string pdf = Pdfs().Except(before).FirstOrDefault();
                if (pdf != null)
                {
                    Thread.Sleep(500);
                    Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
                    // Standard output is read to the end before WaitForExit, so a full pipe can't
                    // block the child process.
                    string text = pdftotext.StandardOutput.ReadToEnd();
                    pdftotext.WaitForExit();
                    return text;
                }
                Thread.Sleep(250);
            }
            return null;
        }
    }
}
