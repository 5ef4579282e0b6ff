using System;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

namespace cn.norvenex.ps.data
{
	/// <summary>
	/// DataExecutor 的摘要说明。
	/// </summary>
	public class DataExecutor
	{
		//数据库连接
		private static SqlConnection sqlConn=null;
		//构造方法，私有化防止外部创建实例
		private DataExecutor(){}
		/// <summary>
		/// Returns an open reader on the shared connection, and the caller must close it. Another
		/// command on the same connection can't run while it is open.
		/// </summary>
		public static SqlDataReader executeQuery(string sql)
		{
			try{
				SqlCommand sqlComm = new SqlCommand(sql,getSqlConnection());
				return sqlComm.ExecuteReader();	
			}catch(SqlException e)
			{
				MessageBox.Show("执行查询时发生数据库错误,请检查数据库是否启动");
				// Every error is shown in a message box and then rethrown, so callers still see
				// the failure.
				throw e;
			}
		}	

		public static void executeUpdate(string sql)
		{
			try{
				SqlCommand sqlComm = new SqlCommand(sql,getSqlConnection());
				sqlComm.ExecuteNonQuery();	
			}catch(SqlException e)
			{
				MessageBox.Show("执行数据更新时发生数据库错误,请检查数据库是否启动");
				throw e;
			}
		}	

		public static void executeUpdate(string sql,SqlParameter[] parameters)
		{
			try{
				SqlCommand sqlComm = new SqlCommand(sql,getSqlConnection());
				if(parameters!=null)
				{
					sqlComm.Parameters.AddRange(parameters);
				}
				sqlComm.ExecuteNonQuery();	
			}catch(SqlException e)
			{
				MessageBox.Show("执行数据更新时发生数据库错误,请检查数据库是否启动");
				throw e;
			}
		}	
		
		/// <summary>
		/// One connection is shared by all commands. It is created again only when it is null or
		/// Closed.
		/// </summary>
		public static SqlConnection getSqlConnection()
		{
			try{
				if(sqlConn==null||sqlConn.State==ConnectionState.Closed)
				{ 
					String connStr = ConnStrBuilder.getConnectionStr();
					sqlConn = new SqlConnection(connStr);
					sqlConn.Open();
				}
			}catch(SqlException e)
			{
				MessageBox.Show("获得数据库连接时发生错误,请检查数据库是否启动");
				throw e;
			}
			return sqlConn;
		}
		
		public static void closeSqlConnection()
		{
			try
			{
				// Calling this with no connection or one already closed does nothing.
				if(sqlConn!=null&&sqlConn.State!=ConnectionState.Closed)
				{
					sqlConn.Close();
				}
			}catch(SqlException e)
			{
				MessageBox.Show("关闭数据库连接时发生错误");
				throw e;
			}
		}


	}
}
