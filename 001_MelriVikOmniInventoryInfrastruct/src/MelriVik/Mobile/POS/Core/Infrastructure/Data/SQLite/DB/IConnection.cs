/*
 * Abstracts a source that builds a SqliteCommand from given command text.
 */
using Mono.Data.Sqlite;

namespace MelriVik.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    public interface IConnection
    {
        SqliteCommand CreateCommand(string commandText);        
    }
}
