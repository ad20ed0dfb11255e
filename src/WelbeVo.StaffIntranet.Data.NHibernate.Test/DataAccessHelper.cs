/*
 * Runs ad hoc SQL through a single lazily opened connection that every call shares and Dispose
 * releases.
 */
using System;
using System.Data;
using System.Data.Common;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
	public class DataAccessHelper : IDisposable
	{
		
		string connectionString = String.Empty;
        DbProviderFactory factory = null;
        IDbConnection connection = null;

		public DataAccessHelper( string connectionString, DbProviderFactory DBFactory)
		{
			this.connectionString = connectionString;
            factory = DBFactory;
		}
		
		#region ExecuteReader methods
		
        public IDataReader ExecuteReader( string sql)
        {
			CreateConnection();
			
			IDbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;
			
			return command.ExecuteReader();
        }

		#endregion
		
        #region ExecuteScalar methods

		/// <summary>
		/// Uses an unboxing cast, so T must be exactly the boxed type the provider returns; a
		/// DBNull result or a merely convertible type throws InvalidCastException.
		/// </summary>
		public T ExecuteScalar<T>( string sql)
		{
			CreateConnection();
			
			IDbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;
			
			return (T)command.ExecuteScalar();
		}
		
        #endregion

		
		#region helper methods
		
		private void CreateConnection()
		{
			// Reuses the current connection unless it is absent or Closed, so readers and scalars
			// share one open connection.
			if ( connection != null && connection.State != ConnectionState.Closed)
				return;
            connection = factory.CreateConnection();
			connection.ConnectionString = connectionString;
			connection.Open();
		}
		
		#endregion
		
		#region IDisposable Implementation
		
		public void Dispose()
		{
			if ( connection != null && connection.State != ConnectionState.Closed)
				connection.Dispose();
		}
		
		#endregion
	}

}
