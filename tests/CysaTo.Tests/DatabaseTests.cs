/*
 * Integration tests for the LinqToDB repository extensions and the unit of work, run against
 * in-memory SQLite. The test entities opt into behaviours through marker interfaces (activation,
 * archiving, soft delete, concurrency stamp, modification time, anonymization), and the extensions
 * act on those interfaces and on the mapping attributes. xUnit builds a new instance for each
 * test, so every test gets a fresh connection seeded with persons 1 to 5 and two pairs, and
 * disposing that connection drops the database. The unit-of-work test instead uses a named
 * shared-cache database that a second connection keeps open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CysaTo.Common.Validators;
using CysaTo.Database.Abstractions.Entities;
using CysaTo.Database.Abstractions.Entities.Audit;
using CysaTo.Database.Abstractions.Entities.Gdpr;
using CysaTo.Database.Abstractions.Entities.Structure;
using CysaTo.Database.Abstractions.Exceptions;
using CysaTo.Database.LinqToDb.Exceptions;
using CysaTo.Database.LinqToDb.Extensions;
using CysaTo.Database.LinqToDb.Repository;
using LinqToDB;
using LinqToDB.Async;
using LinqToDB.Data;
using LinqToDB.DataProvider.SQLite;
using LinqToDB.Mapping;
using Xunit;

namespace CysaTo.Tests;

/// <summary>
/// Implements every behaviour interface exercised here, with an identity int key, so the same
/// entity works with every extension.
/// </summary>
[Table("Person")]
public class Person : IPrimaryKeyEntity<int>, IActivableEntity, IArchivableEntity, ISoftDeleteEntity, IConcurrentEntity,
    IModifiedAtEntity, IAnonymizableEntity
{
    [PrimaryKey, Identity] public int Id { get; set; }
    [Column] public string? Name { get; set; }
    [Column] public string? Email { get; set; }
    [Column] public long? PersonalCode { get; set; }
    [Column] public bool Active { get; set; }
    [Column] public DateTime? ArchivedAt { get; set; }
    [Column] public DateTime? DeletedAt { get; set; }
    [Column] public Guid ConcurrencyStamp { get; set; }
    [Column] public DateTime? ModifiedAt { get; set; }
    [Column] public DateTime? AnonymizedAt { get; set; }
}

/// <summary>
/// Has only the base interface and a long identity key; it checks that a long key is read back
/// after insert.
/// </summary>
[Table("Counter")]
public class Counter : IBaseEntity
{
    [PrimaryKey, Identity] public long Id { get; set; }
    [Column] public string? Name { get; set; }
}

/// <summary>
/// Composite key (Left, Right): single-key lookups refuse it, while updates and soft deletes must
/// match on both columns.
/// </summary>
[Table("Pair")]
public class Pair : ISoftDeleteEntity, IConcurrentEntity
{
    [PrimaryKey(1)] public int Left { get; set; }
    [PrimaryKey(2)] public int Right { get; set; }
    [Column] public string? Label { get; set; }
    [Column] public DateTime? DeletedAt { get; set; }
    [Column] public Guid ConcurrencyStamp { get; set; }
}

/// <summary>
/// Declares activation and a concurrency stamp but marks both NotColumn and has no table, so the
/// extensions that need those columns throw.
/// </summary>
[Table("Flag")]
public class Flag : IActivableEntity, IConcurrentEntity
{
    [PrimaryKey] public int Id { get; set; }
    [NotColumn] public bool Active { get; set; }
    [NotColumn] public Guid ConcurrencyStamp { get; set; }
}

public class DatabaseTests : IDisposable
{
    /// <summary>
    /// ":memory:" gives this connection a private database that lives only as long as the
    /// connection.
    /// </summary>
    private readonly DataConnection _db = new(new DataOptions().UseSQLite("Data Source=:memory:", SQLiteProvider.Microsoft));

    public DatabaseTests()
    {
        _db.CreateTable<Person>();
        _db.CreateTable<Counter>();
        _db.CreateTable<Pair>();
        foreach (var name in new[] { "Ana", "Bob", "Cid", "Dan", "Eve" })
        {
            // All persons share one personal code and get fresh stamps; Active starts false and
            // the date columns start null.
            _db.Insert(new Person { Name = name, Email = $"{name}@mail.test", PersonalCode = 1900101123456, ConcurrencyStamp = Guid.NewGuid() });
        }
        _db.Insert(new Pair { Left = 1, Right = 1, Label = "a" });
        _db.Insert(new Pair { Left = 1, Right = 2, Label = "b" });
    }

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Reads the row again from the database, so assertions see stored values rather than the
    /// in-memory object.
    /// </summary>
    private Person Load(int id) => _db.GetTable<Person>().Single(p => p.Id == id);

    [Fact]
    public async Task Find_ByIdAndIds()
    {
        Assert.Equal("Bob", _db.FindById<Person>(2)!.Name);
        // The async overload accepts a long id for an int key.
        Assert.Equal("Cid", (await _db.FindByIdAsync<Person>(3L))!.Name);
        // A null id gives null rather than an error; ids with no row are skipped, so 1, 5 and 9
        // return two rows, and empty or null id lists return an empty result.
        Assert.Null(_db.FindById<Person>(null!));
        Assert.Equal(new[] { "Ana", "Eve" }, _db.FindByIds<Person, int>(new[] { 1, 5, 9 }).Select(p => p.Name).OrderBy(n => n));
        Assert.Equal(2, (await _db.FindByIdsAsync<Person, int>(new List<int> { 1, 2 })).Count);
        Assert.Empty(_db.FindByIds<Person, int>(new List<int>()));
        Assert.Empty(await _db.FindByIdsAsync<Person, int>(null));

        // A composite key makes FindById throw with this fixed message.
        var composite = Assert.Throws<EntityPrimaryKeyNotFoundException>(() => _db.FindById<Pair>(1));
        Assert.Equal("Find method must have only one primary key", composite.Message);
    }

    [Fact]
    public async Task Activate_ByIdsAndEntity()
    {
        // The returned counts are rows affected.
        Assert.Equal(2, _db.ActivateByIds<Person, int>(new[] { 1, 2 }));
        Assert.Equal(new[] { 1, 2 }, _db.GetTable<Person>().Where(p => p.Active).Select(p => p.Id).OrderBy(i => i));
        Assert.Equal(1, await _db.DeactivateByIdsAsync<Person, int>(new[] { 1 }));
        Assert.False(Load(1).Active);

        var person = Load(3);
        Assert.Equal(1, _db.Activate(person));
        Assert.True(Load(3).Active);
        Assert.Equal(1, await _db.DeactivateAsync(person));
        Assert.False(Load(3).Active);

        // An empty or null id list returns 0 without touching the table.
        Assert.Equal(0, _db.ActivateByIds<Person, int>(new List<int>()));
        Assert.Equal(0, _db.DeactivateByIds<Person, int>(null!));
        // Flag has no mapped Active column, so activation throws EntityActiveNotFoundException.
        Assert.Throws<EntityActiveNotFoundException>(() => _db.ActivateByIds<Flag, int>(new[] { 1 }));
    }

    [Fact]
    public async Task Archive_ByIdsAndEntity()
    {
        // Archiving sets ArchivedAt and unarchiving clears it, both by ids and by entity.
        Assert.Equal(2, _db.ArchiveByIds<Person, int>(new[] { 1, 2 }));
        Assert.NotNull(Load(2).ArchivedAt);
        Assert.Equal(1, await _db.UnarchiveByIdsAsync<Person, int>(new[] { 2 }));
        Assert.Null(Load(2).ArchivedAt);

        var person = Load(4);
        Assert.Equal(1, await _db.ArchiveAsync(person, false));
        Assert.NotNull(Load(4).ArchivedAt);
        Assert.Equal(1, _db.Unarchive(person));
        Assert.Null(Load(4).ArchivedAt);
        Assert.Equal(0, _db.ArchiveByIds<Person, int>(Array.Empty<int>()));
    }

    [Fact]
    public async Task SoftDelete_AndRestore()
    {
        var person = Load(1);
        person.Name = "Changed";
        // By default only the deletion column is written, so the changed Name is still "Ana" in
        // storage, and the stored stamp equals the object's.
        Assert.Equal(1, _db.SoftDelete(person));
        var stored = Load(1);
        Assert.NotNull(stored.DeletedAt);
        Assert.Equal("Ana", stored.Name);
        Assert.Equal(person.ConcurrencyStamp, stored.ConcurrencyStamp);
        // Soft-deleting a row that is already deleted affects 0 rows.
        Assert.Equal(0, _db.SoftDelete(person));

        var other = Load(2);
        other.Name = "Renamed";
        // updateAllFields: true also writes the object's other changed columns.
        Assert.Equal(1, await _db.SoftDeleteAsync(other, updateAllFields: true));
        Assert.Equal(("Renamed", true), (Load(2).Name, Load(2).DeletedAt.HasValue));

        // Restore clears DeletedAt and sets ModifiedAt; restoring a row that isn't deleted affects
        // 0 rows.
        Assert.Equal(1, _db.Restore(person));
        stored = Load(1);
        Assert.Null(stored.DeletedAt);
        Assert.NotNull(stored.ModifiedAt);
        Assert.Equal(0, await _db.RestoreAsync(person));

        // Both key columns are matched, so only pair (1, 2) is deleted and (1, 1) is left alone.
        Assert.Equal(1, _db.SoftDelete(new Pair { Left = 1, Right = 2 }));
        Assert.Null(_db.GetTable<Pair>().Single(p => p.Right == 1).DeletedAt);
    }

    [Fact]
    public async Task UpdateConcurrent_WritesFreshStampAndRejectsStaleOrDeleted()
    {
        var holder = Load(1);
        var stale = Load(1);
        var oldStamp = holder.ConcurrencyStamp;
        holder.Name = "First";

        // UpdateConcurrent writes a new stamp and ModifiedAt to the row and copies the new stamp
        // into the passed object.
        Assert.Equal(1, _db.UpdateConcurrent(holder));
        var stored = Load(1);
        Assert.NotEqual(oldStamp, holder.ConcurrencyStamp);
        Assert.Equal(holder.ConcurrencyStamp, stored.ConcurrencyStamp);
        Assert.Equal("First", stored.Name);
        Assert.NotNull(stored.ModifiedAt);

        holder.Name = "Second";
        Assert.Equal(1, await _db.UpdateConcurrentAsync(holder));
        stale.Name = "Stale";
        // stale still holds the original stamp, which no longer matches the row, so its update
        // affects 0 rows and the name stays "Second".
        Assert.Equal(0, _db.UpdateConcurrent(stale));
        Assert.Equal("Second", Load(1).Name);

        var deleted = Load(2);
        _db.SoftDelete(deleted);
        // A soft-deleted row isn't updated either, even with the stamp it was loaded with.
        Assert.Equal(0, _db.UpdateConcurrent(deleted));

        // Pair rows were inserted with the default empty stamp, which equals the new object's, so
        // only (1, 2) is updated and (1, 1) keeps label "a".
        Assert.Equal(1, _db.UpdateConcurrent(new Pair { Left = 1, Right = 2, Label = "c" }));
        Assert.Equal("a", _db.GetTable<Pair>().Single(p => p.Right == 1).Label);

        // Flag has no mapped stamp column, so it throws EntityConcurrencyStampNotFoundException.
        Assert.Throws<EntityConcurrencyStampNotFoundException>(() => _db.UpdateConcurrent(new Flag()));
    }

    [Fact]
    public async Task UpdateWithEntity_ReturnsStoredRow()
    {
        var person = Load(1);
        person.Email = "new@mail.test";
        // The row is returned as stored after the update, or null when no row has that key.
        Assert.Equal("new@mail.test", _db.UpdateWithEntity(person)!.Email);
        person.Name = "Async";
        Assert.Equal("Async", (await _db.UpdateWithEntityAsync(person))!.Name);
        Assert.Null(_db.UpdateWithEntity(new Person { Id = 99, Name = "Ghost" }));

        var pair = _db.UpdateWithEntity(new Pair { Left = 1, Right = 2, Label = "c" })!;
        Assert.Equal((2, "c"), (pair.Right, pair.Label));
    }

    [Fact]
    public async Task InsertWithEntity_ReadsBackIntAndLongKeys()
    {
        // The inserted row comes back with its generated key: 6 after the five seeded persons, and
        // 1 as a long in the empty Counter table.
        var person = _db.InsertWithEntity(new Person { Name = "Fay", ConcurrencyStamp = Guid.NewGuid() });
        Assert.Equal(6, person.Id);
        Assert.Equal("Fay", person.Name);

        var counter = await _db.InsertWithEntityAsync(new Counter { Name = "hits" });
        Assert.Equal(1L, counter.Id);
        Assert.Equal("hits", counter.Name);
    }

    [Fact]
    public async Task GetPaged_CountsPagesAndSkips()
    {
        // The page number, counted from 1, comes before the page size: page 2 of size 2 over 5
        // rows skips 2 and returns ids 3 and 4, with 5 / 2 rounded up giving 3 pages; page 3 then
        // holds only id 5.
        var page = _db.GetTable<Person>().OrderBy(p => p.Id).GetPaged(2, 2);
        Assert.Equal(5, page.RowCount);
        Assert.Equal(3, page.PageCount);
        Assert.Equal(new[] { 3, 4 }, page.Results.Select(p => p.Id));

        var last = await _db.GetTable<Person>().OrderBy(p => p.Id).GetPagedAsync(3, 2);
        Assert.Equal(new[] { 5 }, last.Results.Select(p => p.Id));
    }

    [Fact]
    public async Task Anonymize_MasksStringsAndCodes()
    {
        // Each entry names a column and the type used to anonymize it: strings are replaced at the
        // same length, and Cnp turns the stored code into another 13-digit number.
        var properties = new List<AnonymizableProperty>
        {
            new() { PropertyName = nameof(Person.Name), PropertyType = typeof(string) },
            new() { PropertyName = nameof(Person.Email), PropertyType = typeof(string) },
            new() { PropertyName = nameof(Person.PersonalCode), PropertyType = typeof(Cnp) },
        };

        // AnonymizeByIds also sets AnonymizedAt on each matched row.
        Assert.Equal(2, _db.AnonymizeByIds<Person, int>(new[] { 1, 2 }, properties));
        var stored = Load(1);
        Assert.NotEqual("Ana", stored.Name);
        Assert.Equal(3, stored.Name!.Length);
        Assert.NotEqual("Ana@mail.test", stored.Email);
        Assert.NotEqual(1900101123456, stored.PersonalCode);
        Assert.InRange(stored.PersonalCode!.Value, 1_000_000_000_000L, 9_999_999_999_999L);
        Assert.NotNull(stored.AnonymizedAt);

        var person = Load(3);
        // The entity overload writes the new values back into the passed object too, so
        // person.Name matches the stored name.
        Assert.Equal(1, await _db.AnonymizeAsync(person, properties));
        stored = Load(3);
        Assert.NotEqual("Cid", stored.Name);
        Assert.Equal(person.Name, stored.Name);
        Assert.NotNull(stored.AnonymizedAt);

        // Empty ids return 0, but a null or empty property list throws
        // EntityNoAnonymizablePropertiesException.
        Assert.Equal(0, _db.AnonymizeByIds<Person, int>(new List<int>(), properties));
        Assert.Throws<EntityNoAnonymizablePropertiesException>(() => _db.AnonymizeByIds<Person, int>(new[] { 1 }, null!));
        Assert.Throws<EntityNoAnonymizablePropertiesException>(() => _db.Anonymize(Load(4), new List<AnonymizableProperty>()));
    }

    [Fact]
    public async Task UnitOfWork_WritesInTransactionsAndReads()
    {
        // A named shared-cache memory database lives while any connection to it is open; keeper
        // holds it open and reads what the unit of work commits through its own connection.
        var dataConnection = new DataConnection(new DataOptions().UseSQLite("Data Source=uow;Mode=Memory;Cache=Shared", SQLiteProvider.Microsoft));
        using var keeper = new DataConnection(new DataOptions().UseSQLite("Data Source=uow;Mode=Memory;Cache=Shared", SQLiteProvider.Microsoft));
        keeper.CreateTable<Person>();
        var unitOfWork = new LinqToSqlUnitOfWork(dataConnection);

        // Writes outside an explicit transaction open one implicitly; it stays open until Flush
        // commits it, and then keeper sees all three rows.
        unitOfWork.Insert(new Person { Name = "Ana" });
        await unitOfWork.InsertRangeAsync(new List<Person> { new() { Name = "Bob" }, new() { Name = "Cid" } });
        Assert.NotNull(unitOfWork.GetCurrentTransaction());
        unitOfWork.Flush();
        Assert.Null(unitOfWork.GetCurrentTransaction());
        Assert.Equal(3, keeper.GetTable<Person>().Count());

        // The update, the soft delete and the forced delete are committed together by
        // EndTransaction.
        var transaction = unitOfWork.BeginTransaction();
        var bob = unitOfWork.GetById<Person, int>(2)!;
        bob.Email = "bob@mail.test";
        unitOfWork.Update(bob);
        // Delete on a soft-delete entity only sets DeletedAt, so row 1 remains; forceDelete
        // removes row 3, leaving 2 rows.
        unitOfWork.Delete(unitOfWork.GetByExpression<Person>(p => p.Name == "Ana").Single());
        await unitOfWork.DeleteAsync(unitOfWork.GetById<Person, int>(3)!, forceDelete: true);
        unitOfWork.EndTransaction(transaction);
        Assert.Null(unitOfWork.GetCurrentTransaction());
        Assert.Equal("bob@mail.test", keeper.GetTable<Person>().Single(p => p.Id == 2).Email);
        Assert.NotNull(keeper.GetTable<Person>().Single(p => p.Id == 1).DeletedAt);
        Assert.Equal(2, keeper.GetTable<Person>().Count());

        // Dan goes into a new implicit transaction: reads through the unit of work already see it,
        // and Dispose commits it so that keeper sees id 4.
        unitOfWork.Insert(new Person { Name = "Dan" });
        Assert.Equal(3, unitOfWork.GetAll<Person>().Count());
        Assert.Equal("Dan", (await unitOfWork.GetByIdAsync<Person, int>(4))!.Name);
        unitOfWork.Dispose();
        Assert.Equal("Dan", keeper.GetTable<Person>().Single(p => p.Id == 4).Name);

        // After Dispose, calls throw GenericRepositoryException; EndTransaction(null) throws the
        // same, and the constructor rejects a null connection.
        Assert.Throws<GenericRepositoryException>(() => unitOfWork.GetAll<Person>());
        Assert.Throws<GenericRepositoryException>(() => unitOfWork.EndTransaction(null!));
        Assert.Throws<ArgumentNullException>(() => new LinqToSqlUnitOfWork(null!));
    }
}
