using Bunit;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using MyApp.ComandesCompra.StdFormPlugin.Components;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The goods receipt and the rules it rests on; each test on a database of its own.</summary>
public class ReceiptTests : HostTestContext
{
    private async Task<int> OrderAsync(params (string Article, decimal Quantitat)[] linies)
    {
        var mediator = Resolve<IMediator>();
        var keyDoc = (await mediator.Send(TestOrders.Alta())).Data!.PkeysDto.KeyDoc;
        foreach (var (article, quantitat) in linies)
            await mediator.Send(new AltaComandaCompraArticleReq { KeyDoc = keyDoc, CodiArticle = article, Descripcio = article, Quantitat2 = quantitat, PreuAmbDivisa = 1, CodiTipusIva = 1 });
        return keyDoc;
    }

    /// <summary>
    /// Every tuple becomes one line to receive, carrying the units received and the received flag.
    /// </summary>
    private Task<MyApp.Common.Wrapper.Result<RecepcionarComandaCompraArticleRes>> ReceiveAsync(int keyDoc, params (int Linia, decimal Quantitat, bool Rebuda)[] linies) =>
        Resolve<IMediator>().Send(new RecepcionarComandaCompraArticleReq
        {
            KeyDoc = keyDoc,
            ArticlesARecepcionar = linies.Select(l => new ObtenirComandaCompraArticleRecepcionarRes { KeyDoc = keyDoc, Linia = l.Linia, Quantitat2Recepcionat = l.Quantitat, Recepcionat = l.Rebuda }).ToList(),
        });

    /// <summary>
    /// liniesPerAlbara lists line counts per note in note-key order; [2, 1] means a first note with
    /// two lines and a second note with one.
    /// </summary>
    private async Task AssertStoredAsync(int keyDoc, EstatsDocumentEnum estat, (decimal Pendent, bool Rebuda)[] linies, int[] liniesPerAlbara)
    {
        var stored = await StoredAsync(keyDoc);
        Assert.Equal(estat, stored.Estat);
        Assert.Equal(linies, stored.Linies);
        Assert.Equal(liniesPerAlbara, stored.LiniesPerAlbara);
    }

    private async Task<(EstatsDocumentEnum Estat, (decimal Pendent, bool Rebuda)[] Linies, int[] LiniesPerAlbara)> StoredAsync(int keyDoc)
    {
        await using var db = await Resolve<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync();
        var comanda = await db.Set<ComandaCompra>().AsNoTracking().SingleAsync(c => c.KeyDoc == keyDoc);
        // Ordering by line number lets the arrays be compared position by position.
        var linies = await db.Set<ComandaCompraArticle>().AsNoTracking().Where(l => l.KeyDoc == keyDoc).OrderBy(l => l.Linia).Select(l => new { l.Quantitat2Pendent, l.Rebuda }).ToListAsync();
        // Notes are found through the order key stored on their lines, then grouped per note.
        var albarans = await db.Set<AlbaraCompraArticle>().AsNoTracking().Where(l => l.KeyDocComanda == keyDoc).GroupBy(l => l.KeyDoc).OrderBy(g => g.Key).Select(g => g.Count()).ToListAsync();
        return (comanda.Estat, linies.Select(l => (l.Quantitat2Pendent, l.Rebuda)).ToArray(), albarans.ToArray());
    }

    /// <summary>Select all and clear; units typed for the first line shown and for a clicked one; receiving leaves the part-received line listed with the rest pending.</summary>
    [Fact]
    public async Task ReceivingLinesFromTheTab()
    {
        var keyDoc = await OrderAsync(("PINTURA", 4), ("CARGOL", 10));
        var refreshed = false;
        var tab = Render<ComandaCompraRecepcio>(p => p
            .Add(r => r.RootModel, new ComandaCompraRootModel { RootPkeysDto = new() { KeyDoc = keyDoc } })
            .Add(r => r.RefreshParentForm, EventCallback.Factory.Create(this, () => refreshed = true)));
        tab.WaitForElement("table.grid tbody tr");
        // These are lambdas so each call queries the DOM again after a re-render; the second spin
        // edit is the units field.
        var recepcionar = () => tab.FindAll(".recepcio-form-buttons button").Single(b => b.TextContent == "Recepcionar");
        var unitats = () => tab.FindAll(".recepcio-form-right input.spin-edit")[1];

        tab.FindAll(".recepcio-form-buttons button").Single(b => b.TextContent == "Sel. tot").Click();
        // Sel. tot fills each line with all its pending units: 4 and 10.
        Assert.Equal(["4.0", "10.0"], tab.FindAll("table.grid tbody tr td:nth-child(5)").Select(td => td.TextContent));
        tab.FindAll(".recepcio-form-buttons button").Single(b => b.TextContent == "Neteja").Click();
        Assert.True(recepcionar().HasAttribute("disabled"));

        // The units go to the first line shown; clicking the second row then moves the entry to
        // that line.
        unitats().Change("4");
        tab.Find("table.grid tbody tr:nth-child(2)").Click();
        unitats().Change("6");
        recepcionar().Click();
        tab.Find(".popup button.popup-primary").Click();

        // PINTURA received 4 of 4 and leaves the list; CARGOL received 6 of 10, so 4 stay pending
        // in column 4.
        tab.WaitForAssertion(() => Assert.Single(tab.FindAll("table.grid tbody tr")));
        Assert.Equal("4.0", tab.Find("table.grid tbody tr td:nth-child(4)").TextContent);
        Assert.True(refreshed);
        // Both lines go on one note, and the order stays Pendent because a line is still open.
        await AssertStoredAsync(keyDoc, EstatsDocumentEnum.Pendent, [(0m, true), (4m, false)], [2]);
    }

    /// <summary>One note for all the lines of a receipt; a line is received when nothing is pending or its flag says so, and then the order.</summary>
    [Fact]
    public async Task ReceivesInFullInPartAndByFlag()
    {
        var keyDoc = await OrderAsync(("PINTURA", 4), ("CARGOL", 10));

        Assert.True((await ReceiveAsync(keyDoc, (1, 4, false), (2, 3, false))).Succeeded);
        await AssertStoredAsync(keyDoc, EstatsDocumentEnum.Pendent, [(0m, true), (7m, false)], [2]);

        Assert.True((await ReceiveAsync(keyDoc, (2, 5, true))).Succeeded);
        await AssertStoredAsync(keyDoc, EstatsDocumentEnum.Recepcionat, [(0m, true), (2m, true)], [2, 1]);
    }

    /// <summary>A failure inside the procedure rolls back every line of the receipt.</summary>
    [Fact]
    public async Task FailureRollsBackTheWholeReceipt()
    {
        var keyDoc = await OrderAsync(("PINTURA", 4));

        var result = await ReceiveAsync(keyDoc, (1, 4, false), (99, 1, false));

        Assert.Equal((false, "Error de base de dades."), (result.Succeeded, result.Messages.Single()));
        await AssertStoredAsync(keyDoc, EstatsDocumentEnum.Pendent, [(4m, false)], []);
    }
}
