// Stand-in for the SimpleSQL plugin's manager; sqlite-net (sqlite-net-pcl from NuGet) does the work.
using System.Collections.Generic;
using SQLite;

namespace SimpleSQL
{
    public class SimpleSQLManager
    {
        public string dbFileName;
        private SQLiteConnection m_connection;

        /// <summary>Opens dbFileName as it is, closing any earlier connection.</summary>
        public void Initialize(bool overwrite)
        {
            Close();
            m_connection = new SQLiteConnection(dbFileName);
        }

        public void Close()
        {
            m_connection?.Close();
            m_connection = null;
        }

        public List<T> Query<T>(string sql, params object[] args) where T : new() => m_connection.Query<T>(sql, args);

        public int Execute(string sql, params object[] args) => m_connection.Execute(sql, args);
    }
}
