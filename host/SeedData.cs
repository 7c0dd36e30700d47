/*
 * Fills a newly created database from a JSON file. EnsureDatabaseAsync takes a context from the
 * registered factory. Only when EnsureCreatedAsync has just built the schema does it deserialize
 * the file into the twelve SeedData lists, add them all and write them with one SaveChangesAsync.
 */
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Host;

/// <summary>
/// The example data of a new database, read from a JSON file and stored through EF Core.
/// </summary>
public class SeedData
{
    public List<Moneda> Monedes { get; set; } = [];
    public List<Empresa> Empreses { get; set; } = [];
    public List<MonedaCanvi> Canvis { get; set; } = [];
    public List<Magatzem> Magatzems { get; set; } = [];
    public List<FormaPago> FormesPago { get; set; } = [];
    public List<Creditor> Creditors { get; set; } = [];
    public List<ModalitatIva> ModalitatsIva { get; set; } = [];
    public List<TipusIva> TipusIva { get; set; } = [];
    public List<Proveidor> Proveidors { get; set; } = [];
    public List<Article> Articles { get; set; } = [];
    public List<ExistenciaSerieLot> Existencies { get; set; } = [];
    public List<ComandaCompra> Comandes { get; set; } = [];

    /// <summary>
    /// Creates the database when it is missing and loads the seed file into it.
    /// </summary>
    public static async Task EnsureDatabaseAsync(IServiceProvider services, string seedFile)
    {
        await using var db = await services.GetRequiredService<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync();
        // An existing database stops here, so later edits to the seed file never reach it.
        if (!await db.Database.EnsureCreatedAsync()) return;

        // JsonSerializerOptions.Web reads camel-case names case-insensitively; a list missing from
        // the file keeps its empty default and adds nothing.
        var seed = JsonSerializer.Deserialize<SeedData>(await File.ReadAllTextAsync(seedFile), JsonSerializerOptions.Web)!;
        db.AddRange(seed.Monedes);
        db.AddRange(seed.Empreses);
        db.AddRange(seed.Canvis);
        db.AddRange(seed.Magatzems);
        db.AddRange(seed.FormesPago);
        db.AddRange(seed.Creditors);
        db.AddRange(seed.ModalitatsIva);
        db.AddRange(seed.TipusIva);
        db.AddRange(seed.Proveidors);
        db.AddRange(seed.Articles);
        db.AddRange(seed.Existencies);
        db.AddRange(seed.Comandes);
        // If this save throws, the created database stays empty, and later starts skip seeding
        // because the database already exists.
        await db.SaveChangesAsync();
    }
}
