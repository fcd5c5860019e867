/*
 * Console demo of the LinqToDb helpers on an in-memory SQLite database: it creates a
 * soft-deletable Customer table, inserts five rows, finds one by id, reads a page, soft-deletes
 * and restores a row, then inserts and deletes through a unit of work.
 */
using CysaTo.Database.Abstractions.Entities;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.LinqToDb.Extensions;
using CysaTo.Database.LinqToDb.Repository;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.SQLite;
using LinqToDB.Mapping;

namespace CysaTo.Examples;

public static class DatabaseExample
{
    [Table("Customer")]
    public class Customer : IPrimaryKeyEntity<int>, ISoftDeleteEntity
    {
        [PrimaryKey, Identity] public int Id { get; set; }
        [Column] public string? Name { get; set; }
        [Column] public DateTime? DeletedAt { get; set; }
    }

    public static void Run()
    {
        Console.WriteLine("== 001 database helpers ==");
        // With Mode=Memory and Cache=Shared, the second DataConnection below reaches the same
        // in-memory database while db stays open.
        var options = new DataOptions().UseSQLite("Data Source=example;Mode=Memory;Cache=Shared", SQLiteProvider.Microsoft);
        using var db = new DataConnection(options);
        db.CreateTable<Customer>();

        foreach (var name in new[] { "Ana", "Bob", "Cid", "Dan", "Eve" })
        {
            db.InsertWithEntity(new Customer { Name = name });
        }

        // Identity ids start at 1 in insert order, so id 2 is Bob, and the null-forgiving operator
        // assumes that row exists.
        var bob = db.FindById<Customer>(2)!;
        Console.WriteLine($"found #{bob.Id}: {bob.Name}");

        var page = db.GetTable<Customer>().OrderBy(c => c.Id).GetPaged(2, 2);
        Console.WriteLine($"page {page.CurrentPage} of {page.PageCount} ({page.RowCount} rows): {string.Join(", ", page.Results.Select(c => c.Name))}");

        // Each count reads rows whose DeletedAt is null straight from the table, the column that
        // ISoftDeleteEntity declares.
        Console.WriteLine($"soft-deleted: {db.SoftDelete(bob)}, live rows: {db.GetTable<Customer>().Count(c => c.DeletedAt == null)}");
        Console.WriteLine($"restored: {db.Restore(bob)}, live rows: {db.GetTable<Customer>().Count(c => c.DeletedAt == null)}");

        // The unit of work gets its own connection to the shared in-memory database, and the using
        // block disposes it before the final listing.
        using (var unitOfWork = new LinqToSqlUnitOfWork(new DataConnection(options)))
        {
            unitOfWork.Insert(new Customer { Name = "Fay" });
            unitOfWork.Delete(unitOfWork.GetById<Customer, int>(1)!, forceDelete: true);
        }

        Console.WriteLine($"after the unit of work: {string.Join(", ", db.GetTable<Customer>().Select(c => c.Name))}");
    }
}
