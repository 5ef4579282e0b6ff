using System.Data;
using System.Data.SqlClient;
using System.Collections;

using System.Windows.Forms;

namespace cn.norvenex.ps.data
{
	/// <summary>
	/// PrintDataReader 的摘要说明。
	/// </summary>
	public class PrintDataReader
	{
		//私有的构造方法，目的是阻止外部通过new PrintDataReader()来实例化
		private PrintDataReader(){}
		//静态reader，目的是实现单列模式
		private static PrintDataReader reader=null;
		/// <summary>
		/// Every caller shares a single instance.
		/// </summary>
		public static PrintDataReader getInstance()
		{
			if(reader==null)
				reader = new PrintDataReader();
			return reader;
		}
		//该方法用来查询打印信息
		public ArrayList findPrintVOs()
		{
			// 存储所有符合条件的打印VO
			ArrayList printList = new ArrayList();
			//create sql for find printvo
			string sql ="select print_pkno,printer_name,printtype_code,print_content from sys_print";	
			//add where sql
			sql+=ConnStrBuilder.getWhereClause();
			//执行sql
			SqlDataReader resultSet= DataExecutor.executeQuery(sql);
			//读取并组装printvo，出错时也关闭结果集
			try
			{
				// Both queries use the configured where clause, so only jobs for this server's
				// printers are read.
				while(resultSet.Read())
				{
					//存储结果集的每行数据
					string print_pkno	    =resultSet.IsDBNull(0)?"":resultSet.GetString(0);
					// NULL columns become "", so no PrintVO field read here is null. GetString
					// throws if a column isn't a string type.
					string printer_name    =resultSet.IsDBNull(1)?"":resultSet.GetString(1);
					string printtype_code =resultSet.IsDBNull(2)?"":resultSet.GetString(2);
					string print_content   =resultSet.IsDBNull(3)?"":resultSet.GetString(3);
					PrintVO printVO = new PrintVO(print_pkno,printer_name,printtype_code,print_content);
					printList.Add(printVO);
				}
			}
			finally
			{
				// The reader is closed even when reading fails. This frees the shared connection
				// for the deletes that follow.
				if(resultSet!=null)
				{
					resultSet.Close();
				}
			}
			return printList;
		}
		/// <summary>
		/// Same columns and filter as findPrintVOs, read from sys_reprint.
		/// </summary>
		public ArrayList findRePrintVOs()
		{
			// 存储所有符合条件的打印VO
			ArrayList printList = new ArrayList();
			//create sql for find printvo
			string sql ="select print_pkno, printer_name, printtype_code, print_content from sys_reprint";	
			//add where sql
			sql+=ConnStrBuilder.getWhereClause();
			//执行sql
			SqlDataReader resultSet= DataExecutor.executeQuery(sql);
			//读取并组装printvo，出错时也关闭结果集
			try
			{
				while(resultSet.Read())
				{
					//存储结果集的每行数据
					string print_pkno	    =resultSet.IsDBNull(0)?"":resultSet.GetString(0);
					string printer_name    =resultSet.IsDBNull(1)?"":resultSet.GetString(1);
					string printtype_code =resultSet.IsDBNull(2)?"":resultSet.GetString(2);
					string print_content   =resultSet.IsDBNull(3)?"":resultSet.GetString(3);
					PrintVO printVO = new PrintVO(print_pkno,printer_name,printtype_code,print_content);
					printList.Add(printVO);
				}
			}
			finally
			{
				if(resultSet!=null)
				{
					resultSet.Close();
				}
			}
			return printList;
		}
		//该方法用来删除打印
		public void deletePrintVO(string print_pkno)
		{
			//拼装sql
			string sql = "delete from sys_print where print_pkno = @print_pkno";
			//执行sql
			DataExecutor.executeUpdate(sql,new SqlParameter[]{new SqlParameter("@print_pkno",print_pkno==null?"":print_pkno)});
		}
		//该方法用来删除打印
		public void deleteRePrintVO(string print_pkno)
		{
			//拼装sql
			string sql = "delete from sys_reprint where print_pkno = @print_pkno";
			//执行sql
			DataExecutor.executeUpdate(sql,new SqlParameter[]{new SqlParameter("@print_pkno",print_pkno==null?"":print_pkno)});
		}
		/// <summary>
		/// Null fields are stored as "" so that every parameter carries a value.
		/// </summary>
		public void insertRePrintVO(PrintVO printvo)
		{
			//拼装sql
			string sql = "insert into sys_reprint(print_pkno, printer_name, printtype_code, print_content)";  
			sql+=" values(@print_pkno,@printer_name,@printtype_code,@print_content)";
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@print_pkno",printvo.PRINT_PKNO==null?"":printvo.PRINT_PKNO),
				new SqlParameter("@printer_name",printvo.PRINTER_NAME==null?"":printvo.PRINTER_NAME),
				new SqlParameter("@printtype_code",printvo.PRINTTYPE_CODE==null?"":printvo.PRINTTYPE_CODE),
				new SqlParameter("@print_content",printvo.PRINT_CONTENT==null?"":printvo.PRINT_CONTENT)
			};
			//执行sql
			DataExecutor.executeUpdate(sql,parameters);
		}
	}
}
