/*
 * Checks line numbering and the serial/lot rules through the mediator and the form controller,
 * both taken from one HostFixture. All tests in the class therefore share one seeded database.
 * Each test first creates an order of its own, so their lines never mix.
 */
using MediatR;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The rules the line jobs rest on: numbering and the serial/lot choice.</summary>
public class LineRulesTests(HostFixture host) : IClassFixture<HostFixture>
{
    private readonly IMediator _mediator = host.Resolve<IMediator>();

    private async Task<int> OrderAsync() => (await _mediator.Send(TestOrders.Alta("L"))).Data!.PkeysDto.KeyDoc;

    private Task<MyApp.Common.Wrapper.Result<StdFormPlugin.Data.Responses.AltaComandaCompraArticleRes>> LineAsync(int keyDoc) =>
        _mediator.Send(new AltaComandaCompraArticleReq
        {
            KeyDoc = keyDoc, CodiArticle = "CARGOL", Descripcio = "Cargol", Quantitat2 = 1, PreuAmbDivisa = 1, CodiTipusIva = 1,
        });

    /// <summary>A new line takes the number after the order's last line.</summary>
    [Fact]
    public async Task NumbersLinesAfterTheLastOne()
    {
        var keyDoc = await OrderAsync();
        var numbers = new List<int>();
        for (var i = 0; i < 3; i++) numbers.Add((await LineAsync(keyDoc)).Data!.PkeysReq.Linia);
        await _mediator.Send(new EliminarComandaCompraArticleReq { KeyDoc = keyDoc, Linia = 1 });
        numbers.Add((await LineAsync(keyDoc)).Data!.PkeysReq.Linia);

        Assert.Equal([1, 2, 3, 4], numbers);
    }

    /// <summary>Only a serial- or lot-tracked article takes a serial/lot, listed from the order's warehouse; the choice is the line's serial/lot code.</summary>
    [Fact]
    public async Task SerialOrLotFollowsTheArticleAndWarehouse()
    {
        // Warehouse 2 is the order's warehouse, so the serials offered must come from warehouse 2.
        var root = new ComandaCompraRootModel { RootPkeysDto = new() { KeyDoc = await OrderAsync() }, CodiMagatzem = 2 };
        var form = host.Resolve<IComandaCompraArticleFormController>();
        // A new line has no key yet, so no line key is passed for ALTA.
        await form.InitFormAsync(root, FormAction.ALTA, null!, default);
        Assert.False(form.GetSerieLotEnabled());

        var trepant = form.ArticlesDataSource.Single(a => a.CodiArticle == "TREPANT");
        form.EditModel.Article = trepant;
        await form.OnSelectedArticleEventHandlerAsync(trepant);
        // Assert.Single fails unless exactly one serial is listed. Choosing it must copy its code
        // into NumSerieLot.
        form.EditModel.SerieLot = Assert.Single(form.SerieLotsDataSource);
        Assert.Equal((true, "SN-0100"), (form.GetSerieLotEnabled(), form.EditModel.NumSerieLot));

        var cargol = form.ArticlesDataSource.Single(a => a.CodiArticle == "CARGOL");
        form.EditModel.Article = cargol;
        await form.OnSelectedArticleEventHandlerAsync(cargol);
        // Switching to the untracked CARGOL must disable the choice, reset the code to "" and
        // empty the list, so nothing from TREPANT is left behind.
        Assert.Equal((false, "", 0), (form.GetSerieLotEnabled(), form.EditModel.NumSerieLot, form.SerieLotsDataSource.Count()));
    }
}
