// Stand-in for the OLE DB provider and the Access engine behind the APIDB connection, which Mono does
// not implement. These classes are compiled with the site and take the place of System.Data's
// System.Data.OleDb; OleDbFactory is registered in web.config for SqlDataSource. All work is handed on
// to SQLite through Mono.Data.Sqlite: '?' parameters bind by position whatever their names, and
// ExecuteScalar returns integers that fit as Int32, as Access's Long Integer does.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbFactory : DbProviderFactory
    {
        public static readonly OleDbFactory Instance = new OleDbFactory();

        public override DbConnection CreateConnection() { return new OleDbConnection(); }
        public override DbCommand CreateCommand() { return new OleDbCommand(); }
        public override DbParameter CreateParameter() { return new SqliteParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new OleDbDataAdapter(); }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
    }

    public sealed class OleDbConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new OleDbCommand { Connection = this }; }
    }

    // '?' parameters all share one name, which SQLite's collection would let replace each other: they are
    // added without a name.
    public sealed class OleDbParameterCollection
    {
        readonly SqliteParameterCollection parameters;

        internal OleDbParameterCollection(SqliteParameterCollection parameters) { this.parameters = parameters; }

        public void Clear() { parameters.Clear(); }
        public void AddWithValue(string parameterName, object value) { parameters.Add(new SqliteParameter { Value = value }); }
    }

    public sealed class OleDbCommand : DbCommand
    {
        readonly SqliteCommand inner = new SqliteCommand();
        OleDbConnection connection;

        public override string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        public new OleDbConnection Connection { get { return connection; } set { connection = value; } }
        public new OleDbParameterCollection Parameters { get { return new OleDbParameterCollection(inner.Parameters); } }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }

        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }

        public override object ExecuteScalar()
        {
            object value = Ready().ExecuteScalar();
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            return value;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }

        // Unnamed parameters are bound by their position, as OLE DB binds '?' markers.
        SqliteCommand Ready()
        {
            inner.Connection = connection == null ? null : connection.Inner;
            foreach (SqliteParameter parameter in inner.Parameters)
                parameter.ParameterName = null;
            return inner;
        }
    }
}
