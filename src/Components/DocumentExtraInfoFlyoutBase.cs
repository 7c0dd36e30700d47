/*
 * Supplies a flyout's markup with its open flag, document import data, closed callback and an
 * injected localizer. It keeps no state of its own, and its initialization adds nothing beyond the
 * base.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Common.Data.Projections;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

public class DocumentExtraInfoFlyoutBase : ComponentBase
{
    [Parameter]
    public bool IsOpen { get; set; }

    [Parameter]
    public DocumentImportsReq DocumentExtraInfoReq { get; set; }

    [Parameter]
    public EventCallback<FlyoutClosedEventArgs> Closed { get; set; }

    [Inject]
    public IStringLocalizer<ComandesCompraTranslation> Trad { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
    }
}
