/*
 * Works out whether the purchase-order form is creating, cloning or editing a document, using the
 * route Id and the "clone" query-string value. FormAction is set only during OnInitializedAsync,
 * so code that reads it must run after initialization.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using MyApp.Common.Enums;
using MyApp.Facade.UI.Abstractions;

namespace MyApp.ComandesCompra.StdFormPlugin.Pages;

public class ComandaCompraFormViewBase : ComponentBase
{
    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Parameter]
    public Guid Id { get; set; }

    [Parameter]
    [SupplyParameterFromQuery(Name = "exercici")]
    public int CodiExercici { get; set; }

    [Parameter]
    [SupplyParameterFromQuery(Name = "serie")]
    public string CodiSerie { get; set; } = string.Empty;

    public FormAction FormAction { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // An empty Id means there is no existing order, so the form is a new entry and the query
        // string is never read.
        if (Guid.Empty == Id)
        {
            FormAction = FormAction.ALTA;
            return;
        }

        if (NavigationManager is null)
        {
            // Without a NavigationManager the query cannot be read, so FormAction keeps its
            // current value.
            return;
        }

        // ToAbsoluteUri turns the Uri string into a Uri object so its Query part can be parsed. A
        // "clone" value that converts to true, as in ?clone=true, selects CLONAR. False or no
        // value selects MODIFICAR.
        if (QueryHelpers.ParseQuery(NavigationManager.ToAbsoluteUri(NavigationManager.Uri).Query).TryGetValue("clone", out var _clone))
        {
            FormAction = Convert.ToBoolean(_clone) ? FormAction.CLONAR : FormAction.MODIFICAR;
        }
        else
        {
            FormAction = FormAction.MODIFICAR;
        }
    }

    public bool Skeleton = false;
}
