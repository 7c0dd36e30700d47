// Stand-in for the host's MyAppExt.Db.Contexts.ExtendedAppDbContext over its Firebird database: an
// EF Core model on SQLite that also does what that database did by itself: numbering new orders,
// line amounts, pending quantities and order totals (see CalculsComanda), and the stored procedure
// TRS_LIN_PEDCOM_ALBCOM that receives one order line into a goods-received note.
using System.Data.Common;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;

namespace MyAppExt.Db.Contexts;

public class ExtendedAppDbContext(DbContextOptions<ExtendedAppDbContext> options) : DbContext(options)
{
    protected override void OnModelCreating(ModelBuilder b)
    {
        b.Entity<Empresa>().HasKey(e => e.CodiEmpresa);
        b.Entity<Moneda>().HasKey(e => e.CodiMoneda);
        b.Entity<MonedaCanvi>().HasKey(e => new { e.CodiEmpresa, e.CodiMoneda });
        b.Entity<Magatzem>().HasKey(e => new { e.CodiEmpresa, e.CodiMagatzem });
        b.Entity<FormaPago>().HasKey(e => e.CodiFormaPago);
        b.Entity<Creditor>().HasKey(e => e.CodiCreditor);
        b.Entity<ModalitatIva>().HasKey(e => e.CodiModalitatIva);
        b.Entity<TipusIva>().HasKey(e => e.CodiTipusIva);
        b.Entity<Article>().HasKey(e => e.CodiArticle);
        b.Entity<ExistenciaSerieLot>().HasKey(e => new { e.CodiArticle, e.CodiMagatzem, e.CodiSerieLot });
        b.Entity<Proveidor>().HasKey(e => e.CodiProveidor);
        Fk<Proveidor, Moneda>(b, p => p.Moneda, p => p.CodiMoneda);
        Fk<Proveidor, FormaPago>(b, p => p.FormaPago, p => p.CodiFormaPago);
        Fk<Proveidor, Creditor>(b, p => p.Creditor, p => p.CodiCreditor);
        Fk<Proveidor, ModalitatIva>(b, p => p.ModalitatIva, p => p.CodiModalitatIva);
        b.Entity<ComandaCompra>().HasKey(c => c.KeyDoc);
        b.Entity<ComandaCompra>().HasIndex(c => c.Id).IsUnique();
        Fk<ComandaCompra, Empresa>(b, c => c.Empresa, c => c.CodiEmpresa);
        Fk<ComandaCompra, Proveidor>(b, c => c.Proveidor, c => c.CodiProveidor);
        Fk<ComandaCompra, FormaPago>(b, c => c.FormaPago, c => c.CodiFormaPago);
        Fk<ComandaCompra, Magatzem>(b, c => c.Magatzem, c => new { c.CodiEmpresa, c.CodiMagatzem });
        Fk<ComandaCompra, Creditor>(b, c => c.Creditor, c => c.CodiCreditor);
        Fk<ComandaCompra, Moneda>(b, c => c.Moneda, c => c.CodiMoneda);
        Fk<ComandaCompra, ModalitatIva>(b, c => c.ModalitatIva, c => c.CodiModalitatIva);
        b.Entity<ComandaCompraArticle>().HasKey(a => new { a.KeyDoc, a.Linia });
        b.Entity<ComandaCompra>().HasMany(c => c.Articles).WithOne(a => a.ComandaCompra).HasForeignKey(a => a.KeyDoc);
        Fk<ComandaCompraArticle, Article>(b, a => a.Article, a => a.CodiArticle);
        Fk<ComandaCompraArticle, TipusIva>(b, a => a.TipusIva, a => a.CodiTipusIva);
        b.Entity<AlbaraCompra>().HasKey(a => a.KeyDoc);
        b.Entity<AlbaraCompraArticle>().HasKey(a => new { a.KeyDoc, a.Linia });
        b.Entity<AlbaraCompra>().HasMany(a => a.Articles).WithOne().HasForeignKey(l => l.KeyDoc);
    }

    private static void Fk<T, TPrincipal>(ModelBuilder b, Expression<Func<T, TPrincipal?>> navigation, Expression<Func<T, object?>> key)
        where T : class where TPrincipal : class =>
        b.Entity<T>().HasOne(navigation).WithMany().HasForeignKey(key);

    public override int SaveChanges(bool acceptAllChangesOnSuccess) =>
        SaveChangesAsync(acceptAllChangesOnSuccess).GetAwaiter().GetResult();

    /// <summary>
    /// Saves, doing first what the host database's triggers did: a new order gets the next number
    /// of its company, series and year, and each new or changed line its amount and pending
    /// quantities; then the totals of every order touched are computed again and saved.
    /// </summary>
    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        ChangeTracker.DetectChanges();
        var comandes = ChangeTracker.Entries<ComandaCompra>()
            .Where(e => e.State is EntityState.Added or EntityState.Modified).Select(e => e.Entity).ToList();
        var linies = ChangeTracker.Entries<ComandaCompraArticle>()
            .Where(e => e.State is EntityState.Added or EntityState.Modified or EntityState.Deleted).ToList();
        var keyDocs = linies.Select(e => e.Entity.KeyDoc).ToHashSet();

        foreach (var nova in comandes.Where(c => Entry(c).State == EntityState.Added && c.CodiComanda == 0))
        {
            int maxBd = await Set<ComandaCompra>()
                .Where(c => c.CodiEmpresa == nova.CodiEmpresa && c.CodiSerie == nova.CodiSerie && c.CodiExercici == nova.CodiExercici)
                .MaxAsync(c => (int?)c.CodiComanda, cancellationToken) ?? 0;
            int maxLot = comandes.Where(c => c.CodiEmpresa == nova.CodiEmpresa && c.CodiSerie == nova.CodiSerie && c.CodiExercici == nova.CodiExercici)
                .Max(c => c.CodiComanda);
            nova.CodiComanda = Math.Max(maxBd, maxLot) + 1;
        }

        foreach (var linia in linies.Where(e => e.State != EntityState.Deleted).Select(e => e.Entity))
        {
            var comanda = linia.ComandaCompra ?? await Set<ComandaCompra>().FindAsync([linia.KeyDoc], cancellationToken);
            CalculsComanda.Linia(linia, await DecimalsAsync(comanda!.CodiMoneda, cancellationToken));
        }

        int result = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);

        foreach (var keyDoc in keyDocs)
        {
            if (await Set<ComandaCompra>().FindAsync([keyDoc], cancellationToken) is { } comanda && !comandes.Contains(comanda))
                comandes.Add(comanda);
        }
        foreach (var comanda in comandes.Where(c => Entry(c).State != EntityState.Detached))
        {
            var liniesComanda = await Set<ComandaCompraArticle>().Where(l => l.KeyDoc == comanda.KeyDoc).ToListAsync(cancellationToken);
            var empresa = await Set<Empresa>().FindAsync([comanda.CodiEmpresa], cancellationToken);
            CalculsComanda.Totals(comanda, liniesComanda,
                await DecimalsAsync(comanda.CodiMoneda, cancellationToken), await DecimalsAsync(empresa?.CodiMoneda ?? string.Empty, cancellationToken));
        }
        if (ChangeTracker.HasChanges()) await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        return result;
    }

    /// <summary>Amount decimals of a currency; 2 when the currency is unknown.</summary>
    private async Task<int> DecimalsAsync(string codiMoneda, CancellationToken cancellationToken) =>
        (await Set<Moneda>().FindAsync([codiMoneda], cancellationToken))?.DecimalImport ?? 2;

    /// <summary>
    /// Runs "EXECUTE PROCEDURE TRS_LIN_PEDCOM_ALBCOM(...)" with its C# stand-in, binding the
    /// DbParameters by name and writing its output parameters; any other SQL goes to EF Core as given.
    /// </summary>
    public async Task<int> ExecuteSqlRawAsync(string sql, object[] parameters, CancellationToken cancellationToken = default)
    {
        if (!Regex.IsMatch(sql, @"^\s*EXECUTE\s+PROCEDURE\s+TRS_LIN_PEDCOM_ALBCOM\b", RegexOptions.IgnoreCase))
            return await Database.ExecuteSqlRawAsync(sql, parameters, cancellationToken);
        var p = parameters.OfType<DbParameter>().ToDictionary(x => x.ParameterName, StringComparer.OrdinalIgnoreCase);
        return await TrsLinPedcomAlbcomAsync(p, cancellationToken);
    }

    /// <summary>
    /// Receives Q1_SERV/Q2_SERV of order line (KEY_DOC, LIN_ORI) into a goods-received note: a new
    /// note when NOU_ALB is "S", else note KD_ALB. The line counts as received when nothing is
    /// pending or DAR_SERV is "S"; once every line is, the order is Recepcionat. Writes the note's
    /// key (KD9), number (RIG9) and line (LIN9). An unknown order line or note fails as a
    /// DbUpdateException. Returns -1, as the provider does for a procedure.
    /// </summary>
    private async Task<int> TrsLinPedcomAlbcomAsync(Dictionary<string, DbParameter> p, CancellationToken cancellationToken)
    {
        int Int(string name) => Convert.ToInt32(p[name].Value);
        decimal Dec(string name) => Convert.ToDecimal(p[name].Value);
        string Text(string name) => Convert.ToString(p[name].Value) ?? string.Empty;

        var linia = await Set<ComandaCompraArticle>().FindAsync([Int("KEY_DOC"), Int("LIN_ORI")], cancellationToken)
            ?? throw new DbUpdateException($"La línia {Int("LIN_ORI")} de la comanda {Int("KEY_DOC")} no existeix.");
        var comanda = (await Set<ComandaCompra>().FindAsync([linia.KeyDoc], cancellationToken))!;

        AlbaraCompra? albara;
        if (Text("NOU_ALB") == "S")
        {
            int maxAlbara = await Set<AlbaraCompra>().Where(a => a.CodiEmpresa == comanda.CodiEmpresa)
                .MaxAsync(a => (int?)a.CodiAlbara, cancellationToken) ?? 0;
            albara = new AlbaraCompra
            {
                CodiEmpresa = comanda.CodiEmpresa, CodiAlbara = maxAlbara + 1, CodiProveidor = comanda.CodiProveidor,
                Data = Convert.ToDateTime(p["DATA_TREBALL"].Value), CodiUsuari = Int("CODI_USUARI"),
            };
            Add(albara);
            await SaveChangesAsync(cancellationToken);
        }
        else
        {
            albara = await Set<AlbaraCompra>().FindAsync([Int("KD_ALB")], cancellationToken)
                ?? throw new DbUpdateException($"L'albarà {Int("KD_ALB")} no existeix.");
        }

        var liniaAlbara = new AlbaraCompraArticle
        {
            KeyDoc = albara.KeyDoc,
            Linia = await Set<AlbaraCompraArticle>().CountAsync(a => a.KeyDoc == albara.KeyDoc, cancellationToken) + 1,
            KeyDocComanda = linia.KeyDoc, LiniaComanda = linia.Linia, CodiArticle = linia.CodiArticle,
            NumSerieLot = Text("NSERIE_LOT"), Quantitat1 = Dec("Q1_SERV"), Quantitat2 = Dec("Q2_SERV"),
        };
        Add(liniaAlbara);
        linia.Quantitat1Servida += liniaAlbara.Quantitat1;
        linia.Quantitat2Servida += liniaAlbara.Quantitat2;
        linia.Rebuda = Text("DAR_SERV") == "S"
            || (linia.Quantitat1 - linia.Quantitat1Servida <= 0 && linia.Quantitat2 - linia.Quantitat2Servida <= 0);
        await SaveChangesAsync(cancellationToken);

        if (!await Set<ComandaCompraArticle>().AnyAsync(l => l.KeyDoc == comanda.KeyDoc && !l.Rebuda, cancellationToken))
        {
            comanda.Estat = EstatsDocumentEnum.Recepcionat;
            await SaveChangesAsync(cancellationToken);
        }

        p["KD9"].Value = albara.KeyDoc;
        p["RIG9"].Value = albara.CodiAlbara;
        p["LIN9"].Value = liniaAlbara.Linia;
        return -1;
    }
}

/// <summary>The amounts the host database computed for orders and their lines.</summary>
public static class CalculsComanda
{
    private static decimal Round(decimal value, int decimals) => Math.Round(value, decimals, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Line amount in the order's currency: units × (price − unit discount) less the two discount
    /// fractions one after the other; pending = ordered − received.
    /// </summary>
    public static void Linia(ComandaCompraArticle linia, int decimals)
    {
        linia.ImportLiniaAmbDivisa = Round(linia.Quantitat2 * (linia.PreuAmbDivisa - linia.DescompteUnit)
            * (1 - linia.PercentDescompte1) * (1 - linia.PercentDescompte2), decimals);
        linia.Quantitat1Pendent = linia.Quantitat1 - linia.Quantitat1Servida;
        linia.Quantitat2Pendent = linia.Quantitat2 - linia.Quantitat2Servida;
    }

    /// <summary>
    /// Order totals in its currency (gross, special discount on the gross, prompt-payment discount
    /// on what is left, ports, bases, VAT and surcharge per rate on the discounted lines, IRPF on
    /// the bases) and each converted to the company's currency with CanviDivisa. The ports amount
    /// is entered in the company's currency. A rate of 0 converts to 0.
    /// </summary>
    public static void Totals(ComandaCompra comanda, IReadOnlyCollection<ComandaCompraArticle> linies, int decimalsDocument, int decimalsEmpresa)
    {
        decimal Doc(decimal value) => Round(value, decimalsDocument);
        decimal Emp(decimal value) => Round(value * comanda.CanviDivisa, decimalsEmpresa);

        decimal brut = linies.Sum(l => l.ImportLiniaAmbDivisa);
        decimal descompteEspecial = Doc(brut * comanda.DescompteEspecial);
        decimal descompteProntoPago = Doc((brut - descompteEspecial) * comanda.DescompteProntoPago);
        decimal ports = comanda.CanviDivisa == 0 ? 0 : Doc(comanda.ImportPorts / comanda.CanviDivisa);
        decimal factor = (1 - comanda.DescompteEspecial) * (1 - comanda.DescompteProntoPago);
        var perTipus = linies.GroupBy(l => (l.PercentIva, l.PercentRecarrec))
            .Select(g => (g.Key.PercentIva, g.Key.PercentRecarrec, Base: g.Sum(l => l.ImportLiniaAmbDivisa) * factor)).ToList();

        comanda.ImportBrutAmbDivisa = brut;
        comanda.DescompteEspecialAmbDivisa = descompteEspecial;
        comanda.DescompteProntoPagoAmbDivisa = descompteProntoPago;
        comanda.PortsAmbDivisa = ports;
        comanda.SumaBasesAmbDivisa = brut - descompteEspecial - descompteProntoPago + ports;
        comanda.SumaIvaAmbDivisa = perTipus.Sum(t => Doc(t.Base * t.PercentIva));
        comanda.SumaRecarrecAmbDivisa = perTipus.Sum(t => Doc(t.Base * t.PercentRecarrec));
        comanda.IrpfAmbDivisa = Doc(comanda.SumaBasesAmbDivisa * comanda.RetencioIrpf);
        comanda.TotalAmbDivisa = comanda.SumaBasesAmbDivisa + comanda.SumaIvaAmbDivisa + comanda.SumaRecarrecAmbDivisa - comanda.IrpfAmbDivisa;

        comanda.ImportBrut = Emp(brut);
        comanda.TotalDescompteEspecial = Emp(descompteEspecial);
        comanda.TotalDescompteProntoPago = Emp(descompteProntoPago);
        comanda.SumaBases = Emp(comanda.SumaBasesAmbDivisa);
        comanda.SumaIva = Emp(comanda.SumaIvaAmbDivisa);
        comanda.SumaRecarrec = Emp(comanda.SumaRecarrecAmbDivisa);
        comanda.ImportIrpf = Emp(comanda.IrpfAmbDivisa);
        comanda.ImportTotal = Emp(comanda.TotalAmbDivisa);
    }
}
