using System;
using Mono.Data.Sqlite;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite;

namespace MelriVik.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    /// <summary>
    /// An open connection to the on-device database that hands out commands bound to it; disposing
    /// it closes the connection.
    /// </summary>
    public class Connection : IConnection, IDisposable
    {
        private readonly SqliteConnection connection;

        public Connection()
        {
            connection = new SqliteConnection(SqlMobileHelper.ConnectionString);
            connection.Open();
        }

        public SqliteCommand CreateCommand(string commandText)
        {
            return new SqliteCommand(commandText, connection);
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
