/*
 * Connects a popup article form to its injected controller: on initialization it hands over the
 * root model, popup action, keys and closing callback, and it re-renders whenever the controller
 * raises OnFormStateChanged. Nothing is wired up unless both Controller and RootModel are present.
 * Disposal detaches the handler so the controller stops calling back into the component.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.App.Translations;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;
public class ComandaCompraArticleFormBase : ComponentBase, IDisposable
{
    [Inject]
    public IComandaCompraArticleFormController Controller { get; set; }

    [Parameter]
    public ComandaCompraRootModel RootModel { get; set; }

    [Parameter]
    public FormAction PopupFormAction { get; set; }

    [Parameter]
    public ComandaCompraArticlePkeysReq Pkeys { get; set; }

    [Parameter]
    public EventCallback OnFormIsClosing { get; set; } 


    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        if (Controller != null && RootModel != null)
        {
            // Subscribed before InitFormAsync so that state changes raised during initialization
            // already trigger a render.
            Controller.OnFormStateChanged += StateHasChanged;

            await Controller.InitFormAsync(RootModel, PopupFormAction, Pkeys, OnFormIsClosing);
        }
    }

    ~ComandaCompraArticleFormBase()
    {
        Dispose(false);
    }

    private bool _disposed = false;

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // Only an explicit Dispose detaches the handler; the finalizer path passes false and
            // leaves managed objects alone.
            if (disposing)
            {
                if (Controller != null)
                {
                    Controller.OnFormStateChanged -= StateHasChanged;
                }
            }
            _disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
