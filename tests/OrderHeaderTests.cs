/*
 * Drives the purchase-order header through its form controller and through the rendered page,
 * checking the results against the navigation address, the toasts and the stored rows.
 * NewOrderFormAsync opens a blank form and picks a supplier, which leaves the form with unsaved
 * changes. SavedOrderFormAsync then submits that form, and the controller stays open on the stored
 * order. QueryAsync reads the database through a context of its own, so each assertion sees what
 * was stored rather than what the controller holds in memory.
 */
using Bunit;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.StdFormPlugin.Components;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Pages;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Domain.Entities;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Tests;

/// <summary>The order header through its controller and its page, each on a database of its own.</summary>
public class OrderHeaderTests : HostTestContext
{
    /// <summary>
    /// Controller redirects land here, so tests check where the user was sent by reading its Uri.
    /// </summary>
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();
    /// <summary>
    /// Throws if no toast has been raised yet, because Last on an empty list has no element to
    /// return.
    /// </summary>
    private string LastToast => Resolve<AdsToastService>().Toasts.Last().Message;

    /// <summary>
    /// Guid.Empty with ALTA opens a blank order; Single throws unless the supplier code appears
    /// exactly once in the combo's source.
    /// </summary>
    private async Task<IComandaCompraFormController> NewOrderFormAsync(int proveidor = 1, string serie = "A", int exercici = 2026)
    {
        var form = Resolve<IComandaCompraFormController>();
        await form.InitFormAsync(FormAction.ALTA, Guid.Empty, exercici, serie);
        // The supplier goes through the combo's event handler, so its conditions are copied into
        // the model just as they are on the page.
        await form.OnSelectedProveidorEventHandlerAsync(form.ProveidorsDataSource.Single(p => p.CodiProveidor == proveidor));
        return form;
    }

    private async Task<IComandaCompraFormController> SavedOrderFormAsync(int proveidor = 1, string serie = "A", int exercici = 2026)
    {
        var form = await NewOrderFormAsync(proveidor, serie, exercici);
        await form.HandleValidSubmitAsync();
        return form;
    }

    /// <summary>
    /// The context is created per call and disposed as soon as the query ends.
    /// </summary>
    private async Task<T> QueryAsync<T>(Func<ExtendedAppDbContext, Task<T>> query)
    {
        await using var db = await Resolve<IDbContextFactory<ExtendedAppDbContext>>().CreateDbContextAsync();
        return await query(db);
    }

    [Fact]
    public async Task PickingASupplierFillsItsConditions()
    {
        // Supplier 2 carries USD at 0.92, payment CTD, creditor 2, Deguts carriage and VAT mode 2.
        var form = await NewOrderFormAsync(proveidor: 2);

        var m = form.EditModel;
        Assert.Equal(("USD", "CTD", 2, PortsEnum.Deguts, 2, 0.92m), (m.CodiMoneda, m.CodiFormaPago, m.CodiCreditor, m.CodiPorts, m.CodiModalitatIva, m.CanviDivisa));
        // The selected carriage must equal the data source's Deguts entry, or the combo would show
        // nothing selected.
        Assert.Equal(form.PortsEnumDataSource.Single(p => p.Type == PortsEnum.Deguts), m.Ports);
        // A supplier alone is enough for the save to be allowed.
        Assert.True(form.GetCanSave());
    }

    [Fact]
    public async Task SavingANewOrderStoresItAndReloadsItForEditing()
    {
        var form = await SavedOrderFormAsync();

        // After an insert the controller navigates to the edit route of the new Id.
        Assert.EndsWith($"/comandacompra_form/{form.EditModel.Id}", Navigation.Uri);
        // This is the first order of series A in 2026 on this database, hence number 1; KeyDoc
        // comes from the database and is positive.
        Assert.Equal(1, form.EditModel.CodiComanda);
        Assert.True(form.EditModel.KeyDoc > 0);
        Assert.True(form.GetDependentTabsVisible());
        // Straight after a save nothing is unsaved, so saving is not offered.
        Assert.False(form.GetCanSave());
        Assert.Equal("Operació realitzada correctament.", LastToast);
    }

    /// <summary>The page validates; the invalid toast, the errors button and its flyout; nothing stored.</summary>
    [Fact]
    public void SavingWithRequiredFieldsMissingShowsTheMessages()
    {
        // The page takes the year and series from the query string.
        Navigation.NavigateTo("comandacompra_form?exercici=2026&serie=A");
        var page = Render<ComandaCompraFormView>();
        // A selected warehouse option means the page has finished loading.
        page.WaitForElement("select[name=magatzem_combobox] option[selected]");

        // Changing the reference creates an unsaved change, which is what enables Guardar.
        page.Find("input[name=referencia_textbox]").Change("R");
        Assert.Null(page.Find("button[name=Guardar]").GetAttribute("disabled"));
        page.Find("button[name=Guardar]").Click();
        // The Errors button opens the flyout that lists the validation messages.
        page.Find("button[name=Errors]").Click();

        Assert.Equal("Registre invàlid, revisa els camps!", LastToast);
        // There is no warehouse message because the page has already selected a warehouse.
        Assert.Equal(["Proveidor és un camp obligatori!", "Forma pago és un camp obligatori!", "Agència és un camp obligatori!", "Moneda és un camp obligatori!", "Modalitat Iva és un camp obligatori!"],
            page.FindAll(".validation-errors li").Select(li => li.TextContent));
        // The table still holds a single order, so the refused save stored nothing.
        Assert.Equal(1, QueryAsync(db => db.Set<ComandaCompra>().CountAsync()).Result);
    }

    /// <summary>An order opens with its values; another company's sends the user to /avis and is not loaded.</summary>
    [Fact]
    public async Task OpeningAnOrderShowsItAndRefusesAnotherCompanys()
    {
        var id = (await SavedOrderFormAsync(proveidor: 2)).EditModel.Id;
        var form = Resolve<IComandaCompraFormController>();
        // Year 0 and an empty series are passed because an existing order supplies its own values.
        await form.InitFormAsync(FormAction.MODIFICAR, id, 0, string.Empty);
        // The loaded supplier must be an entry of the combo's source so that the combo can show
        // it.
        Assert.Equal((2, "USD", PortsEnum.Deguts, true), (form.EditModel.Proveidor!.CodiProveidor, form.EditModel.Moneda!.CodiMoneda, form.EditModel.Ports!.Type, form.ProveidorsDataSource.Contains(form.EditModel.Proveidor)));

        // The order with this Id belongs to another company.
        Navigation.NavigateTo("comandacompra_form/b1e2c3d4-0000-4000-8000-000000000002");
        var page = Render<ComandaCompraFormView>(p => p.Add(v => v.Id, Guid.Parse("b1e2c3d4-0000-4000-8000-000000000002")));
        page.WaitForAssertion(() => Assert.EndsWith("/avis/MisModelTitolNoValid", Navigation.Uri));
        var other = page.FindComponent<ComandaCompraForm>();
        // Waiting for a second render makes sure the load attempt has finished before KeyDoc is
        // checked.
        other.WaitForAssertion(() => Assert.True(other.RenderCount >= 2));
        Assert.Equal(0, other.Instance.Controller.EditModel.KeyDoc);
    }

    /// <summary>Changes are stored and the form reloads them; delete is offered while Pendent only; a refused save keeps the edits.</summary>
    [Fact]
    public async Task ModifyingAnOrderStoresTheChanges()
    {
        var form = await SavedOrderFormAsync();
        form.EditModel.Referencia = "Canviada";
        form.EditModel.DescompteEspecial = 0.05m;
        // With edits still unsaved, delete is not offered.
        Assert.False(form.IsEliminarModelButtonEnabled);

        await form.HandleValidSubmitAsync();

        Assert.Equal(("Canviada", 0.05m), (form.EditModel.Referencia, form.EditModel.DescompteEspecial));
        // Reading through a separate context shows the change reached the database.
        Assert.Equal("Canviada", await QueryAsync(db => db.Set<ComandaCompra>().Where(c => c.Id == form.EditModel.Id).Select(c => c.Referencia).SingleAsync()));
        Assert.True(form.IsEliminarModelButtonEnabled);

        // Setting the state directly in the database moves the order out of Pendent without going
        // through the controller.
        await QueryAsync(db => db.Set<ComandaCompra>().Where(c => c.Id == form.EditModel.Id).ExecuteUpdateAsync(s => s.SetProperty(c => c.Estat, EstatsDocumentEnum.Recepcionat)));
        await form.InitFormAsync(FormAction.MODIFICAR, form.EditModel.Id, 0, string.Empty);
        form.EditModel.Referencia = "Rebuda";
        await form.HandleValidSubmitAsync();
        // Whatever the save's outcome, the edit stays in the model, and delete is off because the
        // order is no longer Pendent.
        Assert.Equal(("Rebuda", false), (form.EditModel.Referencia, form.IsEliminarModelButtonEnabled));

        // Removing the row behind the form makes the next save find nothing to update.
        await QueryAsync(db => db.Set<ComandaCompra>().Where(c => c.Id == form.EditModel.Id).ExecuteDeleteAsync());
        form.EditModel.Referencia = "Esborrada";
        await form.HandleValidSubmitAsync();
        // The edit survives and saving is still offered.
        Assert.Equal(("Esborrada", true), (form.EditModel.Referencia, form.GetCanSave()));
    }

    /// <summary>Delete asks; No keeps the order, Yes removes it with its lines and opens the list.</summary>
    [Fact]
    public async Task DeletingAnOrderRemovesItWithItsLines()
    {
        var form = await SavedOrderFormAsync();
        var keyDoc = form.EditModel.KeyDoc;
        // Adding a line means the delete must also remove lines.
        await Resolve<IMediator>().Send(new AltaComandaCompraArticleReq { KeyDoc = keyDoc, CodiArticle = "CARGOL", Descripcio = "Cargol", Quantitat2 = 10, CodiTipusIva = 1 });

        // The first call only opens the confirmation; declining closes it and leaves the order
        // stored.
        await form.EliminarModelAsync();
        await form.OnRejectEliminarModelAsync();
        Assert.False(form.MostrarEliminarModelPopupVisible);
        await form.EliminarModelAsync();
        await form.OnAcceptEliminarModelAsync();

        Assert.EndsWith("/comandescompra?reloadSettings=true", Navigation.Uri);
        // Both the header and its lines are looked up by the same KeyDoc.
        Assert.False(await QueryAsync(db => db.Set<ComandaCompra>().AnyAsync(c => c.KeyDoc == keyDoc)));
        Assert.False(await QueryAsync(db => db.Set<ComandaCompraArticle>().AnyAsync(l => l.KeyDoc == keyDoc)));
    }

    /// <summary>A copy is a draft with no number; saving it stores a new order.</summary>
    [Fact]
    public async Task CloningAnOrderStoresANewOne()
    {
        var id = (await SavedOrderFormAsync()).EditModel.Id;
        var form = Resolve<IComandaCompraFormController>();
        await form.InitFormAsync(FormAction.CLONAR, id, 0, string.Empty);
        // A clone has no number and no key until it is saved.
        Assert.Equal((EstatsDocumentEnum.Esborrany, 0, 0), (form.EditModel.Estat, form.EditModel.CodiComanda, form.EditModel.KeyDoc));

        form.EditModel.Referencia = "Còpia";
        await form.HandleValidSubmitAsync();

        Assert.NotEqual(id, form.EditModel.Id);
        // Number 2 follows the first order of the same series and year.
        Assert.Equal((2, EstatsDocumentEnum.Pendent), (form.EditModel.CodiComanda, form.EditModel.Estat));
    }

    /// <summary>With unsaved changes Close asks (No stays, Yes leaves); without, it leaves at once.</summary>
    [Fact]
    public async Task ClosingAsksOnlyWithUnsavedChanges()
    {
        var form = await NewOrderFormAsync();
        // The picked supplier counts as an unsaved change, so Close asks for confirmation.
        await form.TancarFormAsync();
        Assert.True(form.GetTancarPopupVisible());
        await form.OnRejectTancarAsync();
        // Declining leaves the address at the host's base, so no navigation took place.
        Assert.EndsWith("localhost/", Navigation.Uri);
        await form.TancarFormAsync();
        await form.OnAcceptTancarAsync();
        Assert.EndsWith("/comandescompra?reloadSettings=true", Navigation.Uri);

        var saved = await SavedOrderFormAsync();
        // Resetting the address means the final assertion can only pass on a new navigation.
        Navigation.NavigateTo("/");
        await saved.TancarFormAsync();
        Assert.False(saved.GetTancarPopupVisible());
        Assert.EndsWith("/comandescompra?reloadSettings=true", Navigation.Uri);
    }
}
