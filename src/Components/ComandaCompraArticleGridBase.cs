/*
 * Drives an article grid through its injected controller in Blazor's lifecycle order.
 * OnInitializedAsync subscribes to OnStateChanged, OnParametersSetAsync copies RootModel and
 * RefreshParentForm into the controller on every parameter update, and OnAfterRenderAsync calls
 * InitGridAsync once, after the first render. Parameters are set before the first render, so the
 * controller already holds the root model when the grid initializes, provided RootModel was not
 * null.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.App.Translations;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

public class ComandaCompraArticleGridBase : ComponentBase, IDisposable
{
    [Inject]
    public IComandaCompraArticleGridController Controller { get; set; }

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

        // A null RootModel leaves the controller's previous values in place instead of overwriting
        // them with null.
        if (Controller == null || RootModel == null) return;

        Controller.RootModel = RootModel;
        Controller.RefreshParentForm = RefreshParentForm;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        if (!firstRender || Controller == null) return;

        await Controller.InitGridAsync();
    }

    ~ComandaCompraArticleGridBase()
    {
        Dispose(false);
    }

    private bool _disposed = false;

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                if (Controller != null)
                {
                    Controller.OnStateChanged -= StateHasChanged;
                }
            }
            _disposed = true;
        }
    }

    public void Dispose()
    {
        // Dispose(true) removes the StateHasChanged handler, and SuppressFinalize then stops the
        // finalizer from running the teardown again.
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
