/*
 * Gives the tests direct access to the site's PostgreSQL database. Scalar and Exec each open a
 * fresh connection for every call and close it on return, so no state or transaction spans calls.
 * Both bind their arguments through Command, which names them @p0, @p1 and so on by position.
 * CreateUser builds on them to insert a customer whose stored password matches what Hash computes.
 * Unique makes names that are unlikely to collide in the shared database.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Npgsql;

namespace SolmeMex.Tests
{
    /// <summary>Reads and writes the site's database, to arrange test data and check what a job stored.</summary>
    public static class Db
    {
        /// <summary>
        /// Read once, when the class is first used, so SITE_DB must be set before then to point the
        /// tests at another database.
        /// </summary>
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("SITE_DB") ?? "Host=127.0.0.1;Port=55432;Database=solmemex;Username=postgres";

        public static T Scalar<T>(string sql, params object[] args)
        {
            using var conn = new NpgsqlConnection(ConnectionString);
            conn.Open();
            using var cmd = Command(conn, sql, args);
            object value = cmd.ExecuteScalar();
            // A NULL result, or no row at all, gives default(T): null for string, 0 for int, false
            // for bool. Any other value is converted to T, or to T's underlying type when T is
            // nullable, so Scalar<int?> also works. count(*) comes back as bigint, which is why
            // callers compare counts with long values such as 0L.
            return value == null || value is DBNull ? default : (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }

        public static int Exec(string sql, params object[] args)
        {
            using var conn = new NpgsqlConnection(ConnectionString);
            conn.Open();
            using var cmd = Command(conn, sql, args);
            return cmd.ExecuteNonQuery();
        }

        static NpgsqlCommand Command(NpgsqlConnection conn, string sql, object[] args)
        {
            var cmd = new NpgsqlCommand(sql, conn);
            // Argument i is named p followed by i, so SQL refers to the arguments by position as
            // @p0, @p1 and so on. A statement may use one of them twice or out of order. A null
            // argument is sent as DBNull and stored as SQL NULL.
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>A user with a password the site accepts, in the given role; returns its id.</summary>
        public static int CreateUser(string userName, string password, int roleId, bool isAdmin = false, bool changePassNextLogin = false)
        {
            // A fresh GUID string for each user serves as that user's salt, and is stored next to
            // the hash.
            string salt = Guid.NewGuid().ToString();
            string hash = Hash(userName, password, salt);
            // @p1, the user name, fills both Username and LastName, and the e-mail is built from
            // it. FirstName is always 'Test', which tests later expect to see in pages and mails.
            int id = Scalar<int>(@"INSERT INTO ""Customer"" (""CustomerGuid"", ""Username"", ""Email"", ""Password"", ""PasswordSalt"", ""FirstName"", ""LastName"", ""Active"", ""IsAdmin"", ""ChangePassNextLogin"", ""CreatedOnUtc"", ""LastLoginDateUtc"", ""LastActivityDateUtc"")
                VALUES (@p0, @p1, @p2, @p3, @p4, 'Test', @p1, true, @p5, @p6, now(), now(), now()) RETURNING ""Id""",
                Guid.NewGuid(), userName, userName + "@solmemex.test", hash, salt, isAdmin, changePassNextLogin);
            // The role mapping runs on its own connection after the insert, so if it fails the
            // customer is left without a role.
            Exec(@"INSERT INTO ""Customer_CustomerRole_Mapping"" (""Customer_Id"", ""CustomerRole_Id"", ""AddedBy"", ""DateAdded"") VALUES (@p0, @p1, 1, now())", id, roleId);
            return id;
        }

        /// <summary>The password hash the site stores for a user name, password and salt.</summary>
        public static string Hash(string userName, string password, string salt) =>
            Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(userName.ToLower() + "+" + password + "+" + salt),
                Encoding.UTF8.GetBytes("SolmeMex.Customer.Password"), 10000, HashAlgorithmName.SHA256, 32));

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, so Unique("Type ") gives "Type " followed
        /// by eight characters.
        /// </summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }
}
