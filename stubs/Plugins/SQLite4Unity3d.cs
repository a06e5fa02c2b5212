// Stand-in for SQLite4Unity3d, which is sqlite-net under another namespace: it hands on to sqlite-net-pcl.
// The attributes are aliased to sqlite-net's own in the scripts' build file, since sqlite-net matches them by exact type.
namespace SQLite4Unity3d
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath) { }
    }
}
