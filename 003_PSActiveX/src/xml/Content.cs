/*
 * Parses an XML string into Row objects holding Cell objects, which processors then query by
 * scope. Text that does not start with <?xml is shown in a message box instead, leaving no rows.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;

namespace cn.norvenex.ps.xml
{
	/// <summary>
	/// Content Element of XML
	/// </summary>
	public class Content
	{
		private static String XML_E_CONTENT = "content";

		// xml对象
		private XmlDocument xmlDocument = null;
		// xmlText
		private String xmlText = null;
		// rows
		private ArrayList rows = new ArrayList();

		public Content(String xmlText)
		{
			this.xmlText = xmlText;
			xmlDocument = new XmlDocument();
			// Only the prefix is checked. Text with leading whitespace goes to showText, and
			// malformed text after the prefix makes LoadXml throw XmlException.
			if(isXmlFormed())
			{
				parseXmlText();
			}
			else
			{
				showText();
			}
		}

		public Row getRow(String scope, String id)
		{
			foreach(Row row in rows)
			{
				if((row.Scope != null) && row.Scope.Equals(scope))
				{
					if((row.Id != null) && row.Id.Equals(id))
					{
						return row;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a new list on each call, in document order, which is empty when no row matches.
		/// </summary>
		public ArrayList getRowsByScope(String scope)
		{
			ArrayList rows = new ArrayList();
			foreach(Row row in this.rows)
			{
				if(row.Scope.Equals(scope))
				{
					rows.Add(row);
				}
			}
			return rows;
		}

		private bool isXmlFormed()
		{
			return xmlText.StartsWith("<?xml");
		}

		private void parseXmlText()
		{	
			xmlDocument.LoadXml(xmlText);
			// Item(0) is null when there is no content element, and parseXmlRows then throws
			// NullReferenceException.
			XmlElement content = (XmlElement)xmlDocument.GetElementsByTagName(XML_E_CONTENT).Item(0);
			parseXmlRows(content);
		}
		
		private void parseXmlRows(XmlElement contentElement)
		{
			// GetElementsByTagName searches all descendants, so nested rows are collected too, and
			// a row's cells include those of any rows inside it.
			XmlNodeList rowElementList = contentElement.GetElementsByTagName(Row.XML_E_ROW);
			foreach(XmlElement rowElement in rowElementList)
			{
				XmlNode idNode = rowElement.Attributes.GetNamedItem(Row.XML_A_ID);
				// Missing id or scope attributes become empty strings, so Scope is never null for
				// parsed rows.
				String idValue = ((idNode == null) ? "" : idNode.Value);

				XmlNode scopeNode = rowElement.Attributes.GetNamedItem(Row.XML_A_SCOPE);
				String scopeValue = ((scopeNode == null) ? "" : scopeNode.Value);

				XmlNodeList cellElementList = rowElement.GetElementsByTagName(Cell.XML_E_CELL);
				Row row = new Row(scopeValue, idValue);
				foreach(XmlElement cellElement in cellElementList)
				{
					XmlNode nameNode = cellElement.Attributes.GetNamedItem(Cell.XML_A_NAME);
					String nameValue = (nameNode == null ? "" : nameNode.Value);
					String textValue = "";
					if(cellElement.FirstChild != null)
					{
						// For a text child this is the text; an element first child gives null.
						textValue = cellElement.FirstChild.Value;
					}
					Cell cell = new Cell(nameValue, textValue);
					row.addCell(cell);
				}				
				this.rows.Add(row);
			}
		}

		private void showText()
		{
			System.Windows.Forms.MessageBox.Show(xmlText);
		}
	}
}
