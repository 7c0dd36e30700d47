/*
 * Drives a grid through IComandaCompraArticleRecepcioController. It subscribes to OnStateChanged
 * on initialization, copies RootModel and RefreshParentForm into the controller whenever
 * parameters are set, and calls InitGridAsync once after the first render, by which time those
 * parameters have been passed on. The selected grid row is forwarded to the controller as its
 * SelectedItem. Disposal detaches the handler.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.App.Translations;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

public class ComandaCompraRecepcioBase : ComponentBase, IDisposable
{
    private bool disposed = false;

    [Inject]
    public IComandaCompraArticleRecepcioController Controller { get; set; }

    [Parameter]
    public ComandaCompraRootModel RootModel { get; set; }
    [Parameter]
    public EventCallback RefreshParentForm { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        if (Controller != null)
        {
            Controller.OnStateChanged += StateHasChanged;
        }
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        if (Controller == null || RootModel == null) return;

        Controller.RootModel = RootModel;
        Controller.RefreshParentForm = RefreshParentForm;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // Later renders return here, so the grid is initialized once per component instance.
        if (!firstRender || Controller == null) return;

        await Controller.InitGridAsync();
    }

    protected void OnSelectedDataItemChanged(object selectedItem)
    {
        if (Controller != null)
        {
            // The direct cast throws InvalidCastException if the grid passes an item of another
            // type; a null selection is stored as null.
            Controller.SelectedItem = (ObtenirComandaCompraArticleRecepcionarRes)selectedItem;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                if (Controller != null)
                {
                    Controller.OnStateChanged -= StateHasChanged;
                }
            }
            disposed = true;
        }
    }
    public void Dispose() 
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~ComandaCompraRecepcioBase()
    {
        Dispose(false);
    }
}
