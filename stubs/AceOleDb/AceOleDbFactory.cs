// Stand-in for the ACE OLE DB provider (MICROSOFT.ACE.OLEDB.12.0), which exists on Windows only.
// It hands on to SQLite: the connection opens, as an SQLite database, the file named by the
// connection string's Data Source (its file name alone) in the folder Dossier, and commands bind
// their parameters by position, as OLE DB does.
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;

namespace AceOleDb
{
    /// <summary>
    /// The Provider keyword and every other connection-string key except Data Source are ignored
    /// here, whereas OLE DB reads Provider to choose its driver; the path's folders are dropped, so
    /// any Data Source that ends in the same file name opens the same SQLite file.
    /// </summary>
    public class AceOleDbFactory : DbProviderFactory
    {
        /// <summary>
        /// The folder that stands for the Windows folder of the Data Source path.
        /// </summary>
        public static string Dossier = Directory.GetCurrentDirectory();

        public override DbConnection CreateConnection()
        {
            return new AceOleDbConnection();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new AceOleDbDataAdapter();
        }
    }

    public class AceOleDbDataAdapter : DbDataAdapter
    {
    }

    public class AceOleDbConnection : DbConnection
    {
        private string cConnectionString = "";
        internal readonly SQLiteConnection Interne = new SQLiteConnection();

        public override string ConnectionString
        {
            get { return cConnectionString; }
            set
            {
                cConnectionString = value;
                DbConnectionStringBuilder Builder = new DbConnectionStringBuilder();
                Builder.ConnectionString = value;
                string[] Chemin = ((string)Builder["Data Source"]).Trim().Split('\\', '/');
                Interne.ConnectionString = new SQLiteConnectionStringBuilder { DataSource = Path.Combine(AceOleDbFactory.Dossier, Chemin[Chemin.Length - 1]) }.ConnectionString;
            }
        }

        public override string Database { get { return Interne.Database; } }
        public override string DataSource { get { return Interne.DataSource; } }
        public override string ServerVersion { get { return Interne.ServerVersion; } }
        public override ConnectionState State { get { return Interne.State; } }
        public override void ChangeDatabase(string databaseName) { Interne.ChangeDatabase(databaseName); }
        public override void Open() { Interne.Open(); }
        public override void Close() { Interne.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Interne.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new AceOleDbCommand(this); }
    }

    public class AceOleDbCommand : DbCommand
    {
        private AceOleDbConnection cConnection;
        private readonly SQLiteCommand Interne = new SQLiteCommand();

        public AceOleDbCommand(AceOleDbConnection aConnection)
        {
            DbConnection = aConnection;
        }

        /// <summary>
        /// Each @name placeholder becomes ?, so that parameters bind by position whatever their names.
        /// </summary>
        public override string CommandText
        {
            // Reading CommandText back gives the text with each @name already turned into ?,
            // unlike OleDbCommand, whose CommandText returns the text exactly as it was set.
            get { return Interne.CommandText; }
            set { Interne.CommandText = Regex.Replace(value, @"@\w+", "?"); }
        }

        public override int CommandTimeout { get { return Interne.CommandTimeout; } set { Interne.CommandTimeout = value; } }
        public override CommandType CommandType { get { return Interne.CommandType; } set { Interne.CommandType = value; } }
        public override bool DesignTimeVisible { get { return Interne.DesignTimeVisible; } set { Interne.DesignTimeVisible = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return Interne.UpdatedRowSource; } set { Interne.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection
        {
            get { return cConnection; }
            set { cConnection = (AceOleDbConnection)value; Interne.Connection = cConnection.Interne; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return Interne.Parameters; } }
        protected override DbTransaction DbTransaction { get { return Interne.Transaction; } set { Interne.Transaction = (SQLiteTransaction)value; } }
        public override void Cancel() { Interne.Cancel(); }
        public override void Prepare() { Interne.Prepare(); }
        protected override DbParameter CreateDbParameter() { return Interne.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Interne.ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return Interne.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Interne.ExecuteScalar(); }
    }
}
