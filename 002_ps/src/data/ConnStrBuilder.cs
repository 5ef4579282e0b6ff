using System;
using System.Data.SqlClient;

using System.Xml;
using System.Windows.Forms;

namespace cn.norvenex.ps.data
{
	/// <summary>
	/// ConnStrBuilder 的摘要说明。
	/// </summary>
	public class ConnStrBuilder
	{
		//配置文件中的各个节点名称常量
		private static string
			//根节点
			XML_E_CONFIG       ="config",
			//数据源
			XML_E_DATASOURCE   ="datasource";
		private static string
			//数据源属性
			XML_A_CATALOG      ="catalog",
			XML_A_ID           ="id",
			XML_A_USER         ="user",
			XML_A_PASSWORD     ="password";
		private static string
			//配置文件名
			CONFIGXML_NAME     ="config.xml",

			//打印机配置信息
			XML_E_PRINTER      ="printer";
		private static string
			//打印机配置信息
			XML_A_PRINTERNAME ="name";
		//连接字符串模版
        private static string 
			CONN_STR_TEMPLATE   ="Server=${id};initial catalog=${catalog};user id=${user};password=${password}";
		//构造方法，私有化防止外部创建实例
		private ConnStrBuilder(){}
		//连接字符串，且只解析一次配置文件
		private static string connStr="";
		//where从句，只能被本类自行访问或是被包内访问
		private static string whereClause="";

		/// <summary>
		/// Parses config.xml on the first request and keeps the result for later calls.
		/// </summary>
		public static string getConnectionStr() 
		{
			if(connStr.Length==0)
			{
				parseConfig();
			}
			return connStr;
		}
		
		public static string getWhereClause()
		{
			if(whereClause.Length==0)
			{
				parseConfig();
			}
			
			return whereClause;
		}
		//解析配置文件，用来获得连接字符串和查找sys_print表所需的where从句在该调用期间，只会解析一次配置文件
		private static void parseConfig()
		{
			// Reparses whenever either value is still empty. With no printer elements the where
			// clause stays empty, so every later request reads the file again.
			if(connStr.Length==0||whereClause.Length==0)
			{
				
			String configFilePath = System.Windows.Forms.Application.ExecutablePath;
			// The file is config.xml in the executable's own folder.
			configFilePath = configFilePath.Substring(0,configFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			configFilePath = configFilePath+System.IO.Path.DirectorySeparatorChar+CONFIGXML_NAME;			
		
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.Load(configFilePath);
		
			XmlElement xmlE_config = (XmlElement)xmldoc.GetElementsByTagName(XML_E_CONFIG).Item(0);
		
			XmlElement xmlE_datasource = (XmlElement)xmlE_config.GetElementsByTagName(XML_E_DATASOURCE).Item(0);
		
			string id       =xmlE_datasource.Attributes.GetNamedItem(XML_A_ID).Value;
			string catalog  =xmlE_datasource.Attributes.GetNamedItem(XML_A_CATALOG).Value;
			string user     =xmlE_datasource.Attributes.GetNamedItem(XML_A_USER).Value;
			string password =xmlE_datasource.Attributes.GetNamedItem(XML_A_PASSWORD).Value;
		
			//生成连接字符串
			connStr = CONN_STR_TEMPLATE;
			// Values are inserted as they are written in the file.
			connStr = connStr.Replace("${id}",id);
			connStr = connStr.Replace("${catalog}",catalog);
			connStr = connStr.Replace("${user}",user);
			connStr = connStr.Replace("${password}",password);
			//打印机
			XmlNodeList printers = xmlE_config.GetElementsByTagName(XML_E_PRINTER);

			// Two printers named A and B give " where printer_name = 'A'  or printer_name = 'B' ".
			whereClause=" where ";
			bool first=true;
			
			foreach(XmlElement printer in printers)
			{
				XmlNode printerName= printer.Attributes.GetNamedItem(XML_A_PRINTERNAME);
				// Doubling single quotes keeps a name like O'Neil inside the SQL literal.
				string printerName_ = printerName==null?"NULL":printerName.Value.Replace("'","''");
			if(first)
			{
				whereClause+="printer_name = '"+printerName_+"' ";
				first=false;
			}
			else
			{
				whereClause+=" or printer_name = '"+printerName_+"' ";
			}
			 
			}
			// With no printer elements, no filter is applied and every row is read.
			if(whereClause.Equals(" where "))
			{
				whereClause="";
			}
			}
		}
	}
}
