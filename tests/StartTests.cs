using System.Reflection;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.StdFormPlugin;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Pages;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.Tests;

public class StartTests : HostTestContext
{
    /// <summary>The menu entry's address is a route of the plug-in's form page.</summary>
    [Fact]
    public async Task MenuEntryOpensTheOrderForm()
    {
        var item = Assert.Single(await new HtmlFragmentNavigationPlugin().GetNavigationItemsAsync());
        var routes = typeof(ComandaCompraFormView).GetCustomAttributes<RouteAttribute>().Select(r => r.Template.TrimStart('/'));
        Assert.Contains(item.Url, routes);
    }

    /// <summary>A new order takes the session's company and channel, the address's year and series, warehouse 1 and Pendent; the combos list the seeded rows.</summary>
    [Fact]
    public async Task NewOrderHasDefaultsAndCombos()
    {
        var controller = Resolve<IComandaCompraFormController>();
        await controller.InitFormAsync(FormAction.ALTA, Guid.Empty, 2026, "A");

        var model = controller.EditModel;
        Assert.Equal((1, 1, 2026, "A", 1, EstatsDocumentEnum.Pendent), (model.CodiEmpresa, model.CodiCanal, model.CodiExercici, model.CodiSerie, model.Magatzem!.CodiMagatzem, model.Estat));
        Assert.Equal([2, 2, 2, 2, 2, 3, 2], new[] { controller.MagatzemsDataSource.Count, controller.ProveidorsDataSource.Count(), controller.MonedesDataSource.Count,
            controller.FormesPagoDataSource.Count, controller.CreditorsDataSource.Count(), controller.PortsEnumDataSource.Count, controller.ModIvesDataSource.Count });
        Assert.False(controller.GetDependentTabsVisible());
    }

    /// <summary>The page renders the form with every view's parameters (a parameter a component lacks throws).</summary>
    [Fact]
    public void PageRendersTheNewOrderForm()
    {
        Services.GetRequiredService<NavigationManager>().NavigateTo("comandacompra_form?exercici=2026&serie=A");
        var page = Render<ComandaCompraFormView>();

        page.WaitForAssertion(() => Assert.Equal("1 Magatzem central", page.Find("select[name=magatzem_combobox] option[selected]").TextContent));
        Assert.Equal("A", page.Find("input[name=serie_textbox]").GetAttribute("value"));
        Assert.Equal(3, page.FindAll("select[name=proveidor_combobox] option").Count);
        Assert.Equal(["", "Indefinit", "Pagats", "Deguts"], page.FindAll("select[name=ports_combobox] option").Select(o => o.TextContent));
        Assert.Equal("0.0000", page.Find("input[name=importports_spinedit]").GetAttribute("value"));
    }
}
