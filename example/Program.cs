/*
 * Uses the first command-line argument as a connection string, inserts each remaining argument as
 * a person's name, then prints the row count and every row in Id order.
 */
using System;
using System.Linq;

namespace Bridavex.Example
{
    public class Person
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Program
    {
        public static void Main(string[] Args)
        {
            DapperWrapper Db = new DapperWrapper(Args[0]);
            // IF NOT EXISTS lets a rerun reuse the table, so the count includes rows from earlier
            // runs.
            Db.Execute("CREATE TABLE IF NOT EXISTS People (Id INTEGER PRIMARY KEY, Name TEXT)", new { });
            foreach (string Name in Args.Skip(1))
            {
                Db.Execute("INSERT INTO People (Name) VALUES (@Name)", new { Name });
            }
            Console.WriteLine("Count: " + Db.ExecuteScalar("SELECT COUNT(*) FROM People"));
            foreach (Person P in DapperWrapper.MapEntity(new Person(), Db.Query("SELECT Id, Name FROM People ORDER BY Id")))
            {
                Console.WriteLine(P.Id + " " + P.Name);
            }
        }
    }
}
