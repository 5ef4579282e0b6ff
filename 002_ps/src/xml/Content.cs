using System;
using System.Xml;
using System.Collections;

using System.Windows.Forms;

namespace cn.norvenex.ps.xml {
	/// <summary>
	/// 打印内容
	/// </summary>
	public class Content {

		/// <summary>
		/// Text not starting with "&lt;?xml" is only shown in a message box, leaving rows empty.
		/// </summary>
		public Content(string xmlText) {
			this.xmlText = xmlText;

			xmlDocument = new XmlDocument();
			if (isXmlFormed()) {
					parseXmlText();
				} else {
					showText();
				}
		}

		public Row getRow(string scope,string id) {
			foreach(Row r in rows) {
				if (  r.Scope != null && r.Scope.Equals(scope)
					&& r.Id != null && r.Id.Equals(id) ) {
					return r;
				}
			}

			return null;
		}

		public ArrayList getRowsByScope(string scope) {
			ArrayList rs = new ArrayList();
			foreach(Row r in rows) {
				// Parsed rows always have a scope, because a missing attribute becomes an empty
				// string.
				if (r.Scope.Equals(scope)) {
					rs.Add(r);
				}
			}

			return rs;
		}

		private bool isXmlFormed() {
			// Case-sensitive prefix test, so leading whitespace makes the text count as non-XML.
			return xmlText.StartsWith("<?xml");
		}

		private void parseXmlText() {
			// No resolver, so external DTDs and entities are not fetched.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(xmlText);

			// Only the first content element is read; if there is none, Item(0) is null and
			// parsing throws.
			XmlElement eContent = (XmlElement)xmlDocument.GetElementsByTagName(XML_E_CONTENT).Item(0);
			parseXmlRows(eContent);
		}

		private void parseXmlRows(XmlElement contentElement) {
			// Searches all descendants, so nested row elements are collected too.
			XmlNodeList rowList = contentElement.GetElementsByTagName(Row.XML_E_ROW);
			foreach(XmlElement erow in rowList) {
				//id
				XmlNode idNode = erow.Attributes.GetNamedItem(Row.XML_A_ID);
				string id = (idNode == null)?"":idNode.Value;
				//scope
				XmlNode scopeNode = erow.Attributes.GetNamedItem(Row.XML_A_SCOPE);
				string scope = (scopeNode == null)?"":scopeNode.Value;

				XmlNodeList cellList = erow.GetElementsByTagName(Cell.XML_E_CELL);

				Row row = new Row(scope,id);
				foreach(XmlElement ecell in cellList) {
					//name
					XmlNode nameNode = ecell.Attributes.GetNamedItem(Cell.XML_A_NAME);
					string name = (nameNode == null)?"":nameNode.Value;

					//text
					string text = "";
					// Only the first child's value is used; an element as first child yields null
					// text.
					if (ecell.FirstChild != null) {
						text = ecell.FirstChild.Value;
					}

					Cell cell = new Cell(name,text);
					row.addCell(cell);
				}

				rows.Add(row);
			}
		}

		private void showText() {
			MessageBox.Show(xmlText);
		}

		private string xmlText;
		private XmlDocument xmlDocument = null;

		private ArrayList rows = new ArrayList();

		private static string XML_E_CONTENT = "content";
	}
}
