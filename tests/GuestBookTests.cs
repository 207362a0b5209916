/*
 * Tests the business layer's guest book operations against a throwaway SQLite database. The
 * constructor runs before each test, makes a temp directory, points DataDirectory at it and runs
 * the site's schema script. Each test then posts entries through Post and checks listing order,
 * replying, deletion and lookup of an unknown id.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class GuestBookTests
    {
        public GuestBookTests()
        {
            // A fresh SQLite file made from the site's schema, found by the connection string in App.config.
            string dir = Path.Combine(Path.GetTempPath(), "gb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The directory name holds a new Guid, so each test gets an empty database of its own.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (DbConnection conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                conn.ConnectionString = "Data Source=" + Path.Combine(dir, "GuestBook.db");
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                // The whole schema script runs as a single command.
                cmd.CommandText = File.ReadAllText(Path.Combine(Paths.Root, "Web/src/App_Data/GuestBook.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes an entry through the business layer and returns it, so tests can use its Id.
        /// </summary>
        private static LTS.GuestBook Post(string name, string message, DateTime time)
        {
            var gb = new LTS.GuestBook { Id = Guid.NewGuid(), UserName = name, Message = message, PostTime = time };
            new BLL.GuestBook().Add(gb);
            return gb;
        }

        [Fact]
        public void AddListReplyAndDelete()
        {
            LTS.GuestBook first = Post("amy", "first", DateTime.Now.AddMinutes(-1));
            LTS.GuestBook second = Post("bob", "second", DateTime.Now);

            // Newest first: second was posted a minute after first.
            Assert.Equal(new[] { "second", "first" }, new BLL.GuestBook().GetAllGuestBook().Select(g => g.Message).ToArray());

            // As Admin/Reply.aspx does: load with one instance, update with another.
            LTS.GuestBook loaded = new BLL.GuestBook().GetGuestBook(first.Id);
            loaded.Reply = "thanks";
            // Only Reply was set, yet the test expects Update to mark the entry replied and keep
            // its UserName.
            new BLL.GuestBook().Update(loaded);
            LTS.GuestBook replied = new BLL.GuestBook().GetGuestBook(first.Id);
            Assert.True(replied.IsReplied);
            Assert.Equal("thanks", replied.Reply);
            Assert.Equal("amy", replied.UserName);

            new BLL.GuestBook().Delete(second.Id);
            Assert.Equal(new[] { first.Id }, new BLL.GuestBook().GetAllGuestBook().Select(g => g.Id).ToArray());
        }

        [Fact]
        public void UnknownIdThrows()
        {
            Post("amy", "first", DateTime.Now);
            // An entry is posted first, so the table is not empty; a missing id must throw rather
            // than return null.
            Assert.Throws<InvalidOperationException>(() => new BLL.GuestBook().GetGuestBook(Guid.NewGuid()));
        }
    }
}
