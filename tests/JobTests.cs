/*
 * Exercises the program's entity commands and select wrappers against the table us, inserting rows
 * under a fresh random name so that each test can count and find its own rows among whatever else
 * the table holds. Writes go through command and reads through select, with UsQuery used directly
 * for stored procedures and the log event. Checks over the whole table compare two reads with each
 * other rather than with fixed numbers, since other rows may be present. One test also runs the
 * built program as a child process and reads its standard output and the tail of log.txt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NBearLite;
using NSun;
using Xunit;

namespace NSunV2Test.Tests
{
    /// <summary>
    /// One test a job of the program, on the MariaDB that setup-db.sh starts; each makes its own rows.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own command and select
        /// objects.
        /// </summary>
        private readonly EntityCommand command = new EntityCommand();
        private readonly SelectCommand select = new SelectCommand();

        public JobTests()
        {
            // LoaderFactory stores the connection string in the static Db.ConnectionString that
            // every entity and query reads, so this must run before any database call; if
            // App.config has no connection string named db, the indexer gives null and the
            // constructor throws.
            DbBaseLoader.LoaderFactory(new ConnectionDatabase("db"));
        }

        private static string Unique()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        private static UsEntity Us(string name, string pass = "p")
        {
            return new UsEntity { Name = name, Pass = pass };
        }

        private static SelectSqlSection Named(string name)
        {
            // The overloaded == on the column builds a WhereClip with "=" instead of comparing,
            // which Db.Where later renders as " WHERE column = @w".
            return new SelectSqlSection(UsEntity.__name == name);
        }

        private static CustomSqlSection ById(string sql, int id)
        {
            // CustomSqlSection's constructor is internal, so the section is obtained through a
            // query object.
            CustomSqlSection cus = new UsQuery().GetCustomSqlSection(sql);
            // Binds the value to @a, the placeholder used in every SQL text passed here.
            cus.AddInputParameter("a", DbType.Int32, id);
            return cus;
        }

        [Fact]
        public void Start_PrintsTheRowWithId55AndLogsItsSql()
        {
            // REPLACE INTO deletes any existing row with the same key before inserting, so row 55
            // holds tom and 123 whatever earlier runs left.
            CustomSqlSection row = ById("replace into us (id, name, pass) values (@a, @name, @pass)", 55);
            row.AddInputParameter("name", DbType.String, "tom");
            row.AddInputParameter("pass", DbType.String, "123");
            select.GetCustomint(row);
            string log = Path.Combine(AppContext.BaseDirectory, "log.txt");
            // The log's length before the run, or 0 when the file is absent, so the final check
            // reads only what the child appends.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            // The child runs from the test output folder, so it writes the same log.txt under
            // AppContext.BaseDirectory.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "NSunV2Test.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true };
            using (Process program = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, because waiting first can deadlock
                // once the child fills the redirected pipe.
                string output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                // Splitting on '\n' and trimming each line also strips a trailing '\r', so the
                // check works with either line ending.
                Assert.Equal(new[] { "123", "select  * from us where id=@a", "55tom123" }, output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
            }
            // The leading space in the expected text separates the SQL from whatever precedes it
            // on the appended line.
            Assert.EndsWith(" select  * from us where id=@a", File.ReadAllText(log).Substring((int)before).Trim());
        }

        [Fact]
        public void Insert_SavesRowsAndReturnsTheNewIds()
        {
            string name = Unique();
            // The four insert forms all use the same name, so the count below covers exactly these
            // rows.
            command.Save(Us(name));
            command.SaveTran(Us(name));
            int id = command.SaveReturn(Us(name));
            int tranId = command.SaveReturnTran(Us(name));
            Assert.Equal(4, select.GetList(Named(name)).Count);
            Assert.Equal(name, select.GetEntity(id).Name);
            Assert.Equal(name, select.GetEntity(tranId).Name);
            // The increment key grows with each insert, so the later insert has the larger id.
            Assert.True(tranId > id);

            string pass = Unique();
            // The test expects a 51-character name to make the database reject the insert.
            string tooLong = new string('x', 51);
            // The returning form is expected to report the failure as -1, while the forms below
            // are expected to let an exception escape.
            Assert.Equal(-1, command.SaveReturnTran(Us(tooLong, pass)));
            Assert.ThrowsAny<Exception>(() => command.SaveTran(Us(tooLong, pass)));
            Assert.ThrowsAny<Exception>(() => new NSunV2SampleForms.EntityCommand().SaveTran(new NSunV2SampleForms.UsEntity { Name = tooLong, Pass = pass }));
            // The fresh pass marks the failed inserts, so an empty result shows that none of them
            // left a row.
            Assert.Empty(select.GetList(new SelectSqlSection(UsEntity.__pass == pass)));
        }

        [Fact]
        public void Update_WritesValuesToTheSelectedRowsOnly()
        {
            string name = Unique();
            int id = command.SaveReturn(Us(name, "old"));
            // A second row that the updates must leave untouched.
            int other = command.SaveReturn(Us(Unique(), "old"));
            // The name is passed again because Update writes every non-key property, so a null
            // Name would overwrite the stored one.
            command.Update(Us(name, "new"), new UpdateSqlSection(UsEntity.__id == id));
            Assert.Equal("new", select.GetEntity(id).Pass);
            // Selecting by name reaches only the first row, since the control row has another
            // unique name.
            command.UpdateTran(Us(name, "newer"), new UpdateSqlSection(UsEntity.__name == name));
            Assert.Equal("newer", select.GetEntity(id).Pass);
            Assert.Equal("old", select.GetEntity(other).Pass);
        }

        [Fact]
        public void Delete_RemovesByEntityKeyKeysAndSection()
        {
            string name = Unique();
            // Seven rows: the calls below remove ids 0 to 5 one way each, and id 6 must survive
            // them.
            int[] ids = Enumerable.Range(0, 7).Select(i => command.SaveReturn(Us(name))).ToArray();
            command.Delete(new UsEntity { Id = ids[0] });
            command.DeleteTran(new UsEntity { Id = ids[1] });
            // The cast to object selects the overload that takes a key value.
            command.Delete((object)ids[2]);
            command.DeleteTran((object)ids[3]);
            command.Delete(new object[] { ids[4], ids[5] });
            Assert.Equal(new[] { ids[6] }, select.GetList(Named(name)).Select(u => u.Id));
            // The section form then removes the one remaining row by name.
            command.Delete(new DeleteSqlSection(UsEntity.__name == name));
            Assert.Empty(select.GetList(Named(name)));
        }

        [Fact]
        public void ReadMany_ListsAndTablesAllOrSelectedRows()
        {
            string name = Unique();
            command.Save(Us(name));
            command.Save(Us(name));
            Assert.Equal(2, select.GetList(Named(name)).Count);
            Assert.Equal(2, select.GetTable(Named(name)).Rows.Count);
            Assert.Contains(select.GetList(), u => u.Name == name);
            // The table may hold other rows, so the list and the table are compared with each
            // other.
            Assert.Equal(select.GetList().Count, select.GetTable().Rows.Count);
        }

        [Fact]
        public void ReadOne_GivesTheFirstMatchingRowOrNull()
        {
            string name = Unique();
            int id = command.SaveReturn(Us(name, "first"));
            command.Save(Us(name, "second"));
            Assert.Equal("first", select.GetEntity(id).Pass);
            // The row saved first has the smaller id, so these checks rely on results ordered by
            // key.
            Assert.Equal(id, select.GetEntity(Named(name)).Id);
            Assert.Equal(id, select.GetTopOne(Named(name)).Id);
            Assert.NotNull(select.GetTopOne());
            // Expects no row with id int.MaxValue, and null rather than an exception.
            Assert.Null(select.GetEntity(int.MaxValue));
            Assert.Null(select.GetTopOne(Named(Unique())));
        }

        [Fact]
        public void TopN_GivesAtMostNRows()
        {
            string name = Unique();
            for (int i = 0; i < 3; i++)
            {
                command.Save(Us(name));
            }
            Assert.Equal(2, select.GetTopNList(Named(name), 2).Count);
            Assert.Equal(2, select.GetTopN(Named(name), 2).Rows.Count);
            // The unfiltered forms need at least two rows in the table, which this test's three
            // inserts guarantee.
            Assert.Equal(2, select.GetTopNList(2).Count);
            Assert.Equal(2, select.GetTopN(2).Rows.Count);
        }

        [Fact]
        public void Pages_CountFromOneAndCountALastPartialPage()
        {
            string name = Unique();
            int[] ids = Enumerable.Range(0, 3).Select(i => command.SaveReturn(Us(name))).ToArray();
            int cp;
            // With 3 rows and page size 2, page 1 starts at ids[0]; page 2 has offset (2-1)*2 = 2
            // and holds only ids[2]; the page count is (3+2-1)/2 = 2; page 3 has offset 4, past
            // the end, and is empty.
            Assert.Equal(ids[0], (int)select.GetPageDataTable(Named(name), 2, 1, out cp).Rows[0]["id"]);
            Assert.Equal(new[] { ids[2] }, select.GetPageList(Named(name), 2, 2, out cp).Select(u => u.Id));
            Assert.Equal(2, cp);
            Assert.Empty(select.GetPageList(Named(name), 2, 3, out cp));

            int rows = select.GetTable().Rows.Count;
            Assert.Equal(2, select.GetPageList(2, 1, out cp).Count);
            // (rows+1)/2 rounds up for page size 2; for example, 5 rows give 3 pages.
            Assert.Equal((rows + 1) / 2, cp);
            Assert.Equal(2, select.GetPageDataTable(2, 1, out cp).Rows.Count);
        }

        [Fact]
        public void CustomSql_RunsTextAndSectionsWithTheirParameters()
        {
            // An extra row, so that the by-id queries must actually filter.
            command.Save(Us(Unique()));
            int id = command.SaveReturn(Us(Unique(), "b"));
            const string byId = "select * from us where id=@a";
            Assert.Equal(new[] { id }, select.GetCustomIList(ById(byId, id)).Select(u => u.Id));
            Assert.Equal("b", select.GetCustomEntity(ById(byId, id)).Pass);
            Assert.Single(select.GetCustomDataTable(ById(byId, id)).Rows);
            Assert.Equal("b", select.GetCustomObject(ById("select pass from us where id=@a", id)));
            // Disposing the reader closes the connection it holds open; the single matching row
            // means a second Read gives false.
            using (IDataReader reader = select.GetCustom(ById(byId, id)))
            {
                Assert.True(reader.Read());
                Assert.Equal("b", reader["pass"]);
                Assert.False(reader.Read());
            }
            // Deletes the row this test made, so exactly one row is reported.
            Assert.Equal(1, select.GetCustomint(ById("delete from us where id=@a", id)));

            const string all = "select * from us order by id desc";
            // The count is read first, and each whole-table form below is compared with it.
            int rows = Convert.ToInt32(select.GetCustomObject("select count(*) from us"));
            Assert.Equal(rows, select.GetCustomIList(all).Count);
            Assert.Equal(rows, select.GetCustomDataTable(all).Rows.Count);
            // The query sorts by id descending, so its first entity has the largest id.
            Assert.Equal(select.GetCustomEntity(all).Id, Convert.ToInt32(select.GetCustomObject("select max(id) from us")));
            using (IDataReader reader = select.GetCustom(all))
            {
                Assert.True(reader.Read());
            }
            // Assigning pass to itself changes no value, so the expectation is a count of rows
            // matched, one for every row.
            Assert.Equal(rows, select.GetCustomint("update us set pass = pass"));
        }

        [Fact]
        public void StoredProcedures_RunByNameAndWithParameters()
        {
            string name = Unique();
            int id = command.SaveReturn(Us(name));
            command.Save(Us(name));
            UsQuery uq = new UsQuery();
            StoredProcedureSection stored = new StoredProcedureSection("us_by_name");
            stored.AddInputParameter("p_name", DbType.String, name);
            // Both rows with this name come back from the procedure through its p_name parameter.
            Assert.Equal(2, uq.StoredProcedureToList(stored).Count);
            // This expects the procedure to return the first-saved row first.
            Assert.Equal(id, uq.StoredProcedureToEntity(stored).Id);
            Assert.Contains(uq.StoredProcedureToList("us_all"), u => u.Id == id);
            Assert.NotNull(uq.StoredProcedureToEntity("us_all"));
        }

        [Fact]
        public void Log_GetsEachSqlTextBeforeItRuns()
        {
            UsQuery uq = new UsQuery();
            List<string> logged = new List<string>();
            uq.OnLog += logged.Add;
            // The event receives the SQL text before the command runs, so the failing query still
            // leaves exactly one entry.
            Assert.ThrowsAny<Exception>(() => uq.CustomSqlToList("select * from no_such_table"));
            Assert.Equal(new[] { "select * from no_such_table" }, logged);
        }

        [Fact]
        public void Xml_SerializeThenDeserializeGivesTheSameValues()
        {
            UsEntity us = new UsEntity { Id = 7, Name = "tom", Pass = "123" };
            // Serialiaze is spelled as declared.
            UsEntity back = (UsEntity)SerializeUtil.Deserialize(SerializeUtil.Serialiaze(us), typeof(UsEntity));
            Assert.Equal((7, "tom", "123"), (back.Id, back.Name, back.Pass));
        }

        [Fact]
        public void QueryWrite_PrintsIdNamePassLines()
        {
            string name = Unique();
            int id = command.SaveReturn(Us(name, "pw"));
            SelectSqlSection section = new SelectSqlSection(UsEntity.__id == id);
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Captures what QueryWrite prints; the finally block restores the console even if an
            // assertion or call throws.
            Console.SetOut(output);
            try
            {
                Program.QueryWrite(select.GetList(section));
                Program.QueryWrite(select.GetTable(section));
                Program.QueryWrite(select.GetEntity(id));
                Program.QueryWrite(select.GetCustom(ById("select * from us where id=@a", id)));
                // The cast to object selects the general overload, which is expected to print the
                // value followed by "----".
                Program.QueryWrite((object)name);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each of the four row forms should print the id, name and pass, each followed by
            // "----".
            string line = id + "----" + name + "----pw----";
            Assert.Equal(new[] { line, line, line, line, name + "----" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
