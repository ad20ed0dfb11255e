/*
 * Gives each NHibernate repository spec a database seeded from SQL scripts and an open NHibernate
 * transaction. Before each spec it checks that the database can be opened and runs the subclass's
 * ".setup.sql" scripts through a plain ADO.NET connection. It then begins a transaction on the
 * shared NHibernateSessionManager session. After each spec it runs the matching ".teardown.sql"
 * scripts and rolls that transaction back.
 */
using System;
using System.Configuration;
using System.Data;

using System.Text;
using System.Data.Common;
using System.IO;
using WelbeVo.BDD;

namespace WelbeVo.StaffIntranet.Data.NHibernate.Test
{
    public abstract class AbstractNHibernateSpec : Specification
    {
        /// <summary>
        /// Prefix for teardown script paths, read once in the constructor; names are joined by
        /// plain concatenation, so the setting must end with a directory separator, e.g. "sql\"
        /// plus "staff" gives "sql\staff.teardown.sql".
        /// </summary>
        private string configuredSqlPath = string.Empty;

        public AbstractNHibernateSpec()
            : base()
        {
            configuredSqlPath = ConfigurationManager.AppSettings["sql-directory"];
        }

        /// <summary>
        /// Setup data is inserted before the transaction begins, so it is written by a separate
        /// connection rather than inside the NHibernate transaction.
        /// </summary>
        public override void Before_each_spec()
        {
            CheckDbAccess();
            InsertTestData();
            SetupDataAccessHelper();

            NHibernateSessionManager.Instance.BeginTransaction();
        }

        private void SetupDataAccessHelper()
        {
            string connectionString;
            DbProviderFactory Factory;
            SetupDatabase( out connectionString, out Factory );
        }

        private void CheckDbAccess()
        {
            string connectionString;
            DbProviderFactory Factory;
            SetupDatabase( out connectionString, out Factory );

            // Opens and disposes a throwaway connection only to fail fast; only a DbException
            // becomes the generic message, and other exceptions propagate unchanged.
            using ( DbConnection connection = Factory.CreateConnection() )
			{
            	try {
					connection.ConnectionString = connectionString;
					connection.Open();
				} catch( DbException ){
					throw new Exception("problem accessing database, cannot perform unit testing");
				}
			}
			
        }

        protected override void After_Each_Spec()
        {
            base.After_Each_Spec();
            // Teardown scripts run in the same order as DataClasses, not reversed, e.g. staff then
            // location.
            DeleteTestData();

            NHibernateSessionManager.Instance.RollbackTransaction();
        }

        private void DeleteTestData()
        {
            string[] testDataFiles = new string[ DataClasses.Length ];

            for( int index=0; index < DataClasses.Length; index++) {
                testDataFiles[index] = configuredSqlPath + DataClasses[index] + ".teardown.sql";
            }

            if ( testDataFiles.Length > 0 ){
                string Sql = GenerateSqlFromFiles(testDataFiles);
                RunSql( Sql );
            }
        }

        private void InsertTestData()
        {
            string sqlDirectory = ConfigurationManager.AppSettings["sql-directory"];
            string[] testDataFiles = new string[ DataClasses.Length ];

            for( int index=0; index < DataClasses.Length; index++) {
                testDataFiles[index] = sqlDirectory + DataClasses[index] + ".setup.sql";
            }

            if ( testDataFiles.Length > 0 ){
                string Sql = GenerateSqlFromFiles(testDataFiles);
                RunSql( Sql );
            }
        }

        private void RunSql(string Sql)
        {
            string connectionString;
            DbProviderFactory Factory;
            SetupDatabase( out connectionString, out Factory );

            using ( DbConnection connection = Factory.CreateConnection() ){
                connection.ConnectionString = connectionString;
                connection.Open();

                using (DbCommand command = Factory.CreateCommand()){
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = Sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        private string GenerateSqlFromFiles(string[] testDataFiles)
        {
            StringBuilder generatedSql = new StringBuilder();
            foreach( string file in testDataFiles){
                Console.WriteLine(String.Format("adding sql from {0}", file));
                // Contents are appended with no separator, so each script must end in a way that
                // lets the next follow directly in one batch; a missing file makes
                // File.ReadAllText throw before any SQL runs.
                generatedSql.Append( File.ReadAllText(file));
            }

            return generatedSql.ToString();
        }

        protected global::NHibernate.ISession NHSession
        {
            get { return NHibernateSessionManager.Instance.GetSession(); }
        }

        /// <summary>
        /// Names of data sets; each yields "&lt;name&gt;.setup.sql" and "&lt;name&gt;.teardown.sql"
        /// in the configured directory.
        /// </summary>
        protected abstract string[] DataClasses{ get; }

        private static void SetupDatabase(out string connectionString, out DbProviderFactory DbFactory)
        {
            // If the named entry is missing the collection returns null and the next line throws
            // NullReferenceException.
            ConnectionStringSettings connectionStringSettings = ConfigurationManager.ConnectionStrings["staff-intranet-database"];
            connectionString = connectionStringSettings.ConnectionString;
            string providerName =  connectionStringSettings.ProviderName;
            DbFactory = DbProviderFactories.GetFactory(providerName);
        }
    }
}
