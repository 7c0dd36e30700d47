/*
 * Renders the lines grid and the line popup with bUnit, or drives the form controller directly.
 * Each test gets a new HostTestContext, and so a freshly seeded database. OrderAsync creates an
 * order and its lines through the mediator and returns the root model that the grid and form
 * receive. StoredLinesAsync reads the lines straight from the database, so each test checks what
 * was stored, not what the UI shows. Rows turns each grid row into one string for comparison.
 */
using Bunit;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using MyApp.ComandesCompra.StdFormPlugin.Components;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Tests;

/// <summary>An order's lines in the grid and the popup form, each on a database of its own.</summary>
public class LinesTests : HostTestContext
{
    /// <summary>
    /// A PINTURA line gets lot LOT-2026-A with Lot tracking; any other article gets none. Every
    /// line gets VAT type 3 with 21% and 5.2%.
    /// </summary>
    private async Task<ComandaCompraRootModel> OrderAsync(int codiMagatzem = 1, params (string Article, decimal Quantitat, decimal Preu)[] linies)
    {
        var mediator = Resolve<IMediator>();
        var alta = await mediator.Send(TestOrders.Alta() with { CodiMagatzem = codiMagatzem });
        var keyDoc = alta.Data!.PkeysDto.KeyDoc;
        foreach (var (article, quantitat, preu) in linies)
        {
            await mediator.Send(new AltaComandaCompraArticleReq { KeyDoc = keyDoc, CodiArticle = article, Descripcio = article, NumSerieLot = article == "PINTURA" ? "LOT-2026-A" : "", CodiTipusSerial = article == "PINTURA" ? TipusSerialEnum.Lot : TipusSerialEnum.Cap, Quantitat2 = quantitat, PreuAmbDivisa = preu, CodiTipusIva = 3, PercentIva = 0.21m, PercentRecarrec = 0.052m });
        }
        // This root model is built by hand. N4 and N2 are the price and amount formats, and they
        // show as 0.1200 and 12.00 in the grid.
        return new ComandaCompraRootModel { RootPkeysDto = new() { KeyDoc = keyDoc }, CodiMagatzem = codiMagatzem, DecimalPreu = "N4", DecimalImport = "N2", Estat = EstatsDocumentEnum.Pendent };
    }

    private async Task<List<ComandaCompraArticle>> StoredLinesAsync(int keyDoc)
    {
        // A new context with AsNoTracking reads the rows as stored and shares no tracked entities
        // with the form's context.
        await using var db = await Resolve<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync();
        return await db.Set<ComandaCompraArticle>().AsNoTracking().Where(l => l.KeyDoc == keyDoc).OrderBy(l => l.Linia).ToListAsync();
    }

    private IRenderedComponent<ComandaCompraArticleGrid> Grid(ComandaCompraRootModel root)
    {
        var grid = Render<ComandaCompraArticleGrid>(p => p.Add(g => g.RootModel, root));
        // The lines load asynchronously, so this waits for a first body row before anything is
        // asserted.
        grid.WaitForElement("table.grid tbody tr");
        return grid;
    }

    private static string[] Rows(IRenderedComponent<ComandaCompraArticleGrid> grid) =>
        grid.FindAll("table.grid tbody tr").Select(r => string.Join("|", r.QuerySelectorAll("td").Skip(1).Select(td => td.TextContent.Trim()))).ToArray();

    /// <summary>The lines with price and amount in the order currency's formats, and the total.</summary>
    [Fact]
    public async Task LinesTabListsTheLinesAndTheirTotal()
    {
        var grid = Grid(await OrderAsync(1, ("PINTURA", 4, 24.9m), ("CARGOL", 100, 0.12m)));

        // The descriptions shown are the articles' own, not the codes that OrderAsync sent as
        // descriptions. Amounts: 100 × 0.12 = 12.00 and 4 × 24.9 = 99.60.
        Assert.Equal(["CARGOL|Cargol M6 x 40||100.00|100.00|0.1200|12.00", "PINTURA|Pintura blanca 5 l||4.00|4.00|24.9000|99.60"], Rows(grid));
        // The footer total is 12.00 + 99.60 = 111.60.
        Assert.Equal("111.60", grid.Find("table.grid tfoot").TextContent.Trim());
    }

    /// <summary>The popup fills the article's data, lists its lots, fills the VAT type's percentages, shows the validation messages and stores the line.</summary>
    [Fact]
    public async Task NewLineIsFilledFromItsArticleAndStored()
    {
        var root = await OrderAsync();
        var closed = false;
        var form = Render<ComandaCompraArticleForm>(p => p.Add(f => f.RootModel, root).Add(f => f.PopupFormAction, FormAction.ALTA)
            .Add(f => f.OnFormIsClosing, EventCallback.Factory.Create(this, () => closed = true)));
        // The article option with value 1 appears only once the articles have loaded. Until an
        // article is chosen, the serial/lot box is disabled.
        form.WaitForElement("select[name=codiarticle_combobox] option[value='1']");
        Assert.True(form.Find("select[name=serielot_combobox]").HasAttribute("disabled"));

        form.Find("input[name=descripcio_textedit]").Change("Sense article");
        form.Find(".popup button[name=Guardar]").Click();
        form.Find(".popup button[name=Errors]").Click();
        // A line with only a description fails three rules: no article, a zero quantity and no VAT
        // type.
        Assert.Equal(["Article és un camp obligatori!", "Quantitat no pot ser 0!", "IVA és un camp obligatori!"], form.FindAll(".validation-errors li").Select(li => li.TextContent));

        form.Find("select[name=codiarticle_combobox]").Change("1");
        // The list starts with an empty option, followed by the two lots of PINTURA.
        form.WaitForAssertion(() => Assert.Equal(["", "LOT-2026-A", "LOT-2026-B"], form.FindAll("select[name=serielot_combobox] option").Select(o => o.TextContent)));
        Assert.Equal("Pintura blanca 5 l", form.Find("input[name=descripcio_textedit]").GetAttribute("value"));
        // The option with value 1 is LOT-2026-B, as the stored line shows at the end.
        form.Find("select[name=serielot_combobox]").Change("1");
        form.Find("select[name=iva_combobox]").Change("2");
        // Choosing VAT type 3 fills both percentages, and 0.21 and 0.052 show as percentages with
        // two decimals.
        Assert.Equal(("21.00 %", "5.20 %"), (form.Find("input[name=percentIva_spinedit]").GetAttribute("value"), form.Find("input[name=percentRec_spinedit]").GetAttribute("value")));
        form.Find("input[name=quantitat2_spinedit]").Change("4");
        form.Find(".popup button[name=Guardar]").Click();

        form.WaitForAssertion(() => Assert.True(closed));
        var linia = Assert.Single(await StoredLinesAsync(root.RootPkeysDto.KeyDoc));
        // This is the order's first line, so it is number 1. Its amount is 4 × 24.9 = 99.6.
        Assert.Equal((1, "PINTURA", "LOT-2026-B", 24.9m, 99.6m, 3), (linia.Linia, linia.CodiArticle, linia.NumSerieLot, linia.PreuAmbDivisa, linia.ImportLiniaAmbDivisa, linia.CodiTipusIva));
    }

    /// <summary>The popup shows the stored line; changes are stored.</summary>
    [Fact]
    public async Task EditingALineStoresTheChanges()
    {
        var root = await OrderAsync(1, ("PINTURA", 4, 24.9m));
        var form = Resolve<IComandaCompraArticleFormController>();
        await form.InitFormAsync(root, FormAction.MODIFICAR, new ComandaCompraArticlePkeysReq { KeyDoc = root.RootPkeysDto.KeyDoc, Linia = 1 }, default);
        // MODIFICAR loads the stored line and rebuilds its article, lot and VAT choices from the
        // stored codes.
        Assert.Equal(("PINTURA", "LOT-2026-A", 3, 4m), (form.EditModel.Article!.CodiArticle, form.EditModel.SerieLot!.CodiSerieLot, form.EditModel.TipusIva!.CodiTipusIva, form.EditModel.Quantitat2));

        form.EditModel.Quantitat2 = 5;
        // Submitting directly skips the form's validation and saves the model as it is.
        await form.HandleValidSubmitAsync();

        // Saving recomputes the amount: 5 × 24.9 = 124.5.
        Assert.Equal((5m, 124.5m), (await StoredLinesAsync(root.RootPkeysDto.KeyDoc)).Select(l => (l.Quantitat2, l.ImportLiniaAmbDivisa)).Single());
    }

    /// <summary>The copy has no line number; saving stores a new line.</summary>
    [Fact]
    public async Task CloningALineStoresANewOne()
    {
        var root = await OrderAsync(1, ("CARGOL", 10, 0.12m));
        var form = Resolve<IComandaCompraArticleFormController>();
        await form.InitFormAsync(root, FormAction.CLONAR, new ComandaCompraArticlePkeysReq { KeyDoc = root.RootPkeysDto.KeyDoc, Linia = 1 }, default);
        Assert.Equal(0, form.EditModel.Linia);

        form.EditModel.Quantitat2 = 20;
        await form.HandleValidSubmitAsync();

        // The original line keeps number 1 and quantity 10.
        Assert.Equal([(1, 10m), (2, 20m)], (await StoredLinesAsync(root.RootPkeysDto.KeyDoc)).Select(l => (l.Linia, l.Quantitat2)));
    }

    /// <summary>Delete asks; No keeps the line, Yes removes it.</summary>
    [Fact]
    public async Task DeletingALineRemovesIt()
    {
        var root = await OrderAsync(1, ("CARGOL", 10, 0.12m), ("PINTURA", 1, 24.9m));
        var grid = Grid(root);

        grid.Find("tbody tr:nth-child(1) button[name=tt-delete-model]").Click();
        // No closes the question and keeps both rows.
        grid.FindAll(".popup button").Single(b => b.TextContent == "No").Click();
        Assert.Equal(2, Rows(grid).Length);
        grid.Find("tbody tr:nth-child(1) button[name=tt-delete-model]").Click();
        // Yes deletes the first row, CARGOL.
        grid.FindAll(".popup button").Single(b => b.TextContent == "Si").Click();

        // The removal and the refresh are asynchronous, so this waits. The database must then hold
        // only PINTURA.
        grid.WaitForAssertion(() => Assert.Single(Rows(grid)));
        Assert.Equal("PINTURA", Assert.Single(await StoredLinesAsync(root.RootPkeysDto.KeyDoc)).CodiArticle);
    }
}
