// Stand-in for the Windows OLE DB provider (System.Data.OleDb), which Mono does not implement.
// Only the members the site calls; every call is handed to MySqlConnector on MariaDB.
// Placeholders are "?" and bind by position: the name given to AddWithValue is ignored, as OLE DB ignores it.
using System;
using System.Data;
using MySqlConnector;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        /// <summary>
        /// This constructor is public here, while System.Data.OleDb's OleDbException has no public
        /// constructor.
        /// </summary>
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public class OleDbConnection
    {
        internal readonly MySqlConnection Inner;

        public OleDbConnection(string connectionString)
        {
            Inner = new MySqlConnection(connectionString);
        }

        public void Open()
        {
            try { Inner.Open(); }
            catch (MySqlException ex) { throw new OleDbException(ex.Message, ex); }
        }

        public void Close()
        {
            Inner.Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            try { return new OleDbTransaction { Inner = Inner.BeginTransaction() }; }
            catch (MySqlException ex) { throw new OleDbException(ex.Message, ex); }
        }
    }

    public class OleDbTransaction
    {
        internal MySqlTransaction Inner;

        public void Commit()
        {
            try { Inner.Commit(); }
            catch (MySqlException ex) { throw new OleDbException(ex.Message, ex); }
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly MySqlParameterCollection Inner;

        internal OleDbParameterCollection(MySqlParameterCollection inner)
        {
            Inner = inner;
        }

        /// <summary>
        /// Returns nothing here, while System.Data.OleDb's AddWithValue returns the OleDbParameter
        /// it adds.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Inner.Add(new MySqlParameter { Value = value });
        }
    }

    public class OleDbCommand
    {
        internal readonly MySqlCommand Inner;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Inner = new MySqlCommand(commandText, connection.Inner);
            Parameters = new OleDbParameterCollection(Inner.Parameters);
        }

        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Set-only here, while OleDbCommand.Transaction in System.Data.OleDb can also be read.
        /// </summary>
        public OleDbTransaction Transaction
        {
            set { Inner.Transaction = value == null ? null : value.Inner; }
        }

        public OleDbDataReader ExecuteReader()
        {
            try { return new OleDbDataReader(Inner.ExecuteReader()); }
            catch (MySqlException ex) { throw new OleDbException(ex.Message, ex); }
        }

        public int ExecuteNonQuery()
        {
            try { return Inner.ExecuteNonQuery(); }
            catch (MySqlException ex) { throw new OleDbException(ex.Message, ex); }
        }
    }

    public class OleDbDataReader
    {
        private readonly MySqlDataReader mReader;

        internal OleDbDataReader(MySqlDataReader reader)
        {
            mReader = reader;
        }

        public object this[string name]
        {
            get { return mReader[name]; }
        }

        public bool Read()
        {
            return mReader.Read();
        }

        public void Close()
        {
            mReader.Close();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; private set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            try { return new MySqlDataAdapter(SelectCommand.Inner).Fill(dataSet, srcTable); }
            catch (MySqlException ex) { throw new OleDbException(ex.Message, ex); }
        }
    }
}
