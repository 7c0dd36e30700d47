using MediatR;
using Microsoft.EntityFrameworkCore;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The totals the database stand-in keeps, read through the plug-in's totals request.</summary>
public class TotalsRulesTests(HostFixture host) : IClassFixture<HostFixture>
{
    /// <summary>
    /// An order in a currency with no decimals (one unit = 0.0061 EUR): special discount on the
    /// gross, prompt-payment discount on the rest, ports entered in EUR, VAT and surcharge per
    /// rate on the discounted lines, IRPF on the bases; each figure rounded to its currency.
    /// </summary>
    [Fact]
    public async Task ComputesOrderTotalsInBothCurrencies()
    {
        await using (var db = await host.Resolve<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync())
        {
            db.Add(new Moneda { CodiMoneda = "JPY", NomMoneda = "Ien", DecimalPreu = 0, DecimalImport = 0 });
            db.Add(new MonedaCanvi { CodiEmpresa = 1, CodiMoneda = "JPY", Canvi = 0.0061m });
            await db.SaveChangesAsync();
        }
        var mediator = host.Resolve<IMediator>();
        var keyDoc = (await mediator.Send(TestOrders.Alta("T") with
        {
            CodiProveidor = 2, CodiMoneda = "JPY", CanviDivisa = 0.0061m,
            CodiFormaPago = "CTD", CodiCreditor = 2, DescompteEspecial = 0.1m, DescompteProntoPago = 0.02m, RetencioIrpf = 0.15m, ImportPorts = 6.1m,
        })).Data!.PkeysDto.KeyDoc;
        await mediator.Send(new AltaComandaCompraArticleReq { KeyDoc = keyDoc, CodiArticle = "CARGOL", Descripcio = "A", Quantitat2 = 3, PreuAmbDivisa = 1000, PercentDescompte1 = 0.1m, CodiTipusIva = 3, PercentIva = 0.21m, PercentRecarrec = 0.052m });
        await mediator.Send(new AltaComandaCompraArticleReq { KeyDoc = keyDoc, CodiArticle = "CARGOL", Descripcio = "B", Quantitat2 = 1, PreuAmbDivisa = 333, DescompteUnit = 0.5m, CodiTipusIva = 2, PercentIva = 0.1m });

        var t = (await mediator.Send(new ObtenirComandaCompraImportsReq { KeyDoc = keyDoc })).Data!;

        Assert.Equal(("JPY", "EUR", "N0", "N2"), (t.CodiMonedaDocument, t.CodiMonedaEmpresa, t.DocumentDecimals, t.EmpresaDecimals));
        Assert.Equal(
            new decimal[] { 3033, 18.50m, 1000, 6.1m, 303, 1.85m, 55, 0.34m, 3675, 22.42m, 529, 3.23m, 124, 0.76m, 551, 3.36m, 3777, 23.04m },
            new[] { t.ImportBrutAmbDivisa, t.ImportBrut, t.PortsAmbDivisa, t.ImportPorts, t.DescompteEspecialAmbDivisa, t.TotalDescompteEspecial,
                t.DescompteProntoPagoAmbDivisa, t.TotalDescompteProntoPago, t.SumaBasesAmbDivisa, t.SumaBases, t.SumaIvaAmbDivisa, t.SumaIva,
                t.SumaRecarrecAmbDivisa, t.SumaRecarrec, t.IrpfAmbDivisa, t.ImportIrpf, t.TotalAmbDivisa, t.ImportTotal });
    }
}
