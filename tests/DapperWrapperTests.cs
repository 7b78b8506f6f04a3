/*
 * Runs DapperWrapper against a fresh two-row database per test, checking Query, ExecuteScalar and
 * Execute with both DynamicParameters and anonymous-object parameters, plus MapEntity's column
 * conversion.
 */
using System.IO;
using System.Linq;
using Dapper;
using Xunit;

namespace Bridavex.Tests
{
    public class Person
    {
        public int Id { get; set; }
        public int? Age { get; set; }
    }

    public class DapperWrapperTests
    {
        private static DapperWrapper NewDatabase()
        {
            // Path.GetTempFileName creates a new empty file on each call, so no test sees another
            // test's rows.
            DapperWrapper Db = new DapperWrapper("Data Source=" + Path.GetTempFileName());
            Db.Execute("CREATE TABLE Person (Id INTEGER, Age INTEGER)", new { });
            // The (int?) casts give both anonymous objects one type, so they fit a single array;
            // row 2 gets a null Age.
            Db.Execute("INSERT INTO Person (Id, Age) VALUES (@Id, @Age)", new[] { new { Id = 1, Age = (int?)30 }, new { Id = 2, Age = (int?)null } });
            return Db;
        }

        [Fact]
        public void QueryReturnsMatchingRowsInAllThreeForms()
        {
            DapperWrapper Db = NewDatabase();
            DynamicParameters Parameters = new DynamicParameters(new { Id = 2 });
            Assert.Equal(2, Db.Query("SELECT * FROM Person").Count());
            // The dynamic Id is cast to long because the test expects the integer column to come
            // back as a 64-bit value.
            Assert.Equal(2L, (long)Db.Query("SELECT * FROM Person WHERE Id = @Id", Parameters).Single().Id);
            Assert.Equal(1L, (long)Db.Query("SELECT * FROM Person WHERE Id = @Id", new { Id = 1 }).Single().Id);
        }

        [Fact]
        public void ExecuteScalarCountsAndGivesZeroForNull()
        {
            DapperWrapper Db = NewDatabase();
            DynamicParameters Parameters = new DynamicParameters(new { Id = 2 });
            Assert.Equal(2, Db.ExecuteScalar("SELECT COUNT(*) FROM Person"));
            // Id 2 has a null Age, which ExecuteScalar is expected to report as 0.
            Assert.Equal(0, Db.ExecuteScalar("SELECT Age FROM Person WHERE Id = @Id", Parameters));
            Assert.Equal(30, Db.ExecuteScalar("SELECT Age FROM Person WHERE Id = @Id", new { Id = 1 }));
        }

        [Fact]
        public void ExecuteReturnsRowsAffected()
        {
            DapperWrapper Db = NewDatabase();
            DynamicParameters Parameters = new DynamicParameters(new { Age = 40 });
            Assert.Equal(2, Db.Execute("UPDATE Person SET Age = @Age", Parameters));
            Assert.Equal(1, Db.Execute("DELETE FROM Person WHERE Id = @Id", new { Id = 1 }));
        }

        [Fact]
        public void MapEntityConvertsColumnsAndSkipsNulls()
        {
            Person[] People = DapperWrapper.MapEntity(new Person(), NewDatabase().Query("SELECT * FROM Person ORDER BY Id")).ToArray();
            Assert.Equal(new[] { 1, 2 }, People.Select(P => P.Id));
            Assert.Equal(30, People[0].Age);
            // Row 2's null Age leaves the property at its default null rather than failing
            // conversion.
            Assert.Null(People[1].Age);
        }
    }
}
