// A PostgreSQL database stands in for the configuration data store.
using System;
using Npgsql;

namespace IpPbx.Samples.Shared
{
    public class CDSLib
    {
        /// <summary>
        /// Connection pool built once in the constructor and reused by every call, always pointed
        /// at the database named ippbx.
        /// </summary>
        private NpgsqlDataSource dataSource;

        public String ServerName { get; }

        public CDSLib(String serverName = "localhost", String userName = null, String password = null)
        {
            ServerName = serverName;
            dataSource = NpgsqlDataSource.Create(new NpgsqlConnectionStringBuilder { Host = serverName, Username = userName, Password = password, Database = "ippbx" });
        }

        /// <summary>
        /// Checks reachability by opening one connection and disposing it at once; any exception,
        /// such as an unresolvable host or rejected credentials, becomes false instead of
        /// propagating.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                dataSource.OpenConnection().Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void EditUserCommentForOneUser(String username, String comment)
        {
            // The username and comment are bound as parameters, not spliced into the SQL text.
            using (var command = dataSource.CreateCommand("UPDATE users SET comment = @comment WHERE name = @name"))
            {
                command.Parameters.AddWithValue("name", username);
                command.Parameters.AddWithValue("comment", comment);
                // Zero affected rows means no user has that name, which is raised as an
                // ArgumentException; if several rows share the name, all of them are updated.
                if (command.ExecuteNonQuery() == 0)
                {
                    throw new ArgumentException("No user named " + username);
                }
            }
        }
    }
}
