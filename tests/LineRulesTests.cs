using MediatR;
using Microsoft.EntityFrameworkCore;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The rules the line jobs rest on: numbering, amounts, and the serial/lot choice.</summary>
public class LineRulesTests(HostFixture host) : IClassFixture<HostFixture>
{
    private readonly IMediator _mediator = host.Resolve<IMediator>();

    private async Task<int> OrderAsync() => (await _mediator.Send(TestOrders.Alta("L"))).Data!.PkeysDto.KeyDoc;

    private Task<MyApp.Common.Wrapper.Result<StdFormPlugin.Data.Responses.AltaComandaCompraArticleRes>> LineAsync(int keyDoc, decimal quantitat, decimal preu = 1, decimal dteUnit = 0, decimal dte1 = 0, decimal dte2 = 0) =>
        _mediator.Send(new AltaComandaCompraArticleReq
        {
            KeyDoc = keyDoc, CodiArticle = "CARGOL", Descripcio = "Cargol", Quantitat2 = quantitat, PreuAmbDivisa = preu,
            DescompteUnit = dteUnit, PercentDescompte1 = dte1, PercentDescompte2 = dte2, CodiTipusIva = 1,
        });

    private async Task<ComandaCompraArticle> StoredAsync(int keyDoc, int linia)
    {
        await using var db = await host.Resolve<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync();
        return await db.Set<ComandaCompraArticle>().AsNoTracking().SingleAsync(l => l.KeyDoc == keyDoc && l.Linia == linia);
    }

    /// <summary>A new line takes the number after the order's last line.</summary>
    [Fact]
    public async Task NumbersLinesAfterTheLastOne()
    {
        var keyDoc = await OrderAsync();
        var numbers = new List<int>();
        for (var i = 0; i < 3; i++) numbers.Add((await LineAsync(keyDoc, 1)).Data!.PkeysReq.Linia);
        await _mediator.Send(new EliminarComandaCompraArticleReq { KeyDoc = keyDoc, Linia = 1 });
        numbers.Add((await LineAsync(keyDoc, 1)).Data!.PkeysReq.Linia);

        Assert.Equal([1, 2, 3, 4], numbers);
    }

    /// <summary>Amount = units × (price − unit discount) less both discount fractions, rounded half away from zero to the currency's decimals; all of it pending.</summary>
    [Fact]
    public async Task ComputesTheLineAmount()
    {
        var keyDoc = await OrderAsync();
        var linia = (await LineAsync(keyDoc, 3, preu: 10, dteUnit: 1, dte1: 0.1m, dte2: 0.05m)).Data!.PkeysReq.Linia;

        var stored = await StoredAsync(keyDoc, linia);
        Assert.Equal((23.09m, 3m), (stored.ImportLiniaAmbDivisa, stored.Quantitat2Pendent));
    }

    /// <summary>Only a serial- or lot-tracked article takes a serial/lot, listed from the order's warehouse; the choice is the line's serial/lot code.</summary>
    [Fact]
    public async Task SerialOrLotFollowsTheArticleAndWarehouse()
    {
        var root = new ComandaCompraRootModel { RootPkeysDto = new() { KeyDoc = await OrderAsync() }, CodiMagatzem = 2 };
        var form = host.Resolve<IComandaCompraArticleFormController>();
        await form.InitFormAsync(root, FormAction.ALTA, null!, default);
        Assert.False(form.GetSerieLotEnabled());

        var trepant = form.ArticlesDataSource.Single(a => a.CodiArticle == "TREPANT");
        form.EditModel.Article = trepant;
        await form.OnSelectedArticleEventHandlerAsync(trepant);
        form.EditModel.SerieLot = Assert.Single(form.SerieLotsDataSource);
        Assert.Equal((true, "SN-0100"), (form.GetSerieLotEnabled(), form.EditModel.NumSerieLot));

        var cargol = form.ArticlesDataSource.Single(a => a.CodiArticle == "CARGOL");
        form.EditModel.Article = cargol;
        await form.OnSelectedArticleEventHandlerAsync(cargol);
        Assert.Equal((false, "", 0), (form.GetSerieLotEnabled(), form.EditModel.NumSerieLot, form.SerieLotsDataSource.Count()));
    }
}
