/*
 * Stores a USD order with one line through MediatR, opens its page, and checks the totals flyout
 * and the printed report. The shared setup gives both tests the same figures: 1000 units at 0.12
 * with 10 % VAT.
 */
using AngleSharp.Dom;
using Bunit;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Pages;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The totals flyout and printing on the page of a stored USD order with one line.</summary>
public class TotalsAndPrintTests : HostTestContext
{
    private async Task<IRenderedComponent<ComandaCompraFormView>> OrderPageAsync()
    {
        var mediator = Resolve<IMediator>();
        // The with expression keeps the default order and swaps in supplier 2's USD conditions.
        var alta = (await mediator.Send(TestOrders.Alta() with
        {
            CodiProveidor = 2, CodiMoneda = "USD", CanviDivisa = 0.92m, CodiFormaPago = "CTD", CodiCreditor = 2, CodiModalitatIva = 2, CodiPorts = PortsEnum.Deguts,
        })).Data!;
        // 1000 × 0.12 gives a gross of 120.00 and 10 % adds 12.00 of VAT, for 132.00; at 0.92
        // these become 110.40, 11.04 and 121.44 EUR.
        await mediator.Send(new AltaComandaCompraArticleReq { KeyDoc = alta.PkeysDto.KeyDoc, CodiArticle = "CARGOL", Descripcio = "Cargol M6", Quantitat2 = 1000, PreuAmbDivisa = 0.12m, CodiTipusIva = 2, PercentIva = 0.1m });
        Services.GetRequiredService<NavigationManager>().NavigateTo($"comandacompra_form/{alta.Id}");
        var page = Render<ComandaCompraFormView>(p => p.Add(v => v.Id, alta.Id));
        // The totals button appears once the order has loaded.
        page.WaitForElement("#extra-info");
        return page;
    }

    /// <summary>
    /// Splitting on whitespace with no separator and joining with single spaces makes the checks
    /// independent of markup layout.
    /// </summary>
    private static string Text(IElement element) => string.Join(" ", element.TextContent.Split((char[])null!, StringSplitOptions.RemoveEmptyEntries));

    /// <summary>The flyout shows the figures in the order's and the company's currency; closing hides it.</summary>
    [Fact]
    public async Task TotalsFlyoutShowsBothCurrencies()
    {
        var page = await OrderPageAsync();

        page.Find("#extra-info").Click();
        var flyout = page.WaitForElement(".flyout");
        Assert.Contains("Divisa USD EUR Total brut 120.00 110.40", Text(flyout));
        Assert.Contains("Suma IVA 12.00 11.04", Text(flyout));
        Assert.Contains("Total net 132.00 121.44", Text(flyout));

        // The flyout's first button closes it.
        flyout.QuerySelector("button")!.Click();
        Assert.Empty(page.FindAll(".flyout"));
    }

    /// <summary>Print asks for the type; Yes shows the report plug-in's text of the order; closing hides it.</summary>
    [Fact]
    public async Task PrintShowsTheOrdersReport()
    {
        var page = await OrderPageAsync();

        page.Find("button[name=Imprimir]").Click();
        // The second radio chooses the print type before confirming.
        page.FindAll("input[type=radio]")[1].Change(true);
        page.Find(".popup button.popup-primary").Click();

        // Waits until the report text has reached its total line.
        page.WaitForAssertion(() => Assert.Contains("Total:", page.Find("pre.report-viewer").TextContent));
        var report = page.Find("pre.report-viewer").TextContent;
        // A/2026/0000001 is series, year and the number padded to seven digits for the first
        // order.
        Assert.StartsWith("Etiqueta\nComanda de compra A/2026/0000001", report);
        Assert.Contains("Proveïdor: 2 Global Tools Inc", report);
        Assert.Contains("CARGOL", report);
        // The report total is the net in the order's currency.
        Assert.Contains("Total: 132.00 USD", report);

        page.Find(".popup button.popup-close").Click();
        Assert.Empty(page.FindAll("pre.report-viewer"));
    }
}
