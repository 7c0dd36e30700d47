/*
 * Hosts the main purchase order form. On initialization, an existing record (non-empty Id) is
 * first checked against the session through the controller, and a failing check redirects to a
 * notice page; otherwise the controller is initialized with the action, Id, exercise and series.
 * After that, the first available report plugin is picked, and GetReportAsync uses it to build the
 * report for the loaded document. An early redirect also skips the plugin lookup, so
 * GetReportAsync then yields an empty report.
 */
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using MyApp.CommonPlugin;
using MyApp.ComandesCompra.StdFormPlugin.Controllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.Common.Enums;
using MyApp.ReportPlugin.Abstractions;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

public class ComandaCompraFormBase : ComponentBase, IDisposable
{
    private bool _disposed = false;

    [Inject]
    public IComandaCompraFormController Controller { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public GenericPluginProvider<IComandaCompraReportPlugin> ComandaCompraReportPluginProvider { get; set; }

    [Parameter]
    public string CodiSerie { get; set; } = string.Empty;

    [Parameter]
    public FormAction FormAction { get; set; }

    [Parameter]
    public Guid Id { get; set; }
    [Parameter]
    public int CodiExercici { get; set; }  

    public IList<DxButton> ButtonSlot1 { get; set; }
    public IList<DxButton> ButtonSlot2 { get; set; }

    private IComandaCompraReportPlugin _comandaCompraReportPlugin { get; set; }


    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        if (Controller != null)
        {
            // Guid.Empty marks a form with no stored record, so the session check is skipped.
            if (Id != Guid.Empty)
            {
                bool isValidSessioModel = await Controller!.ValidaRegistreExisteixPerSessioAsync(Id);

                // A record that fails the check is not loaded: the form navigates away and stops here.
                if (!isValidSessioModel)
                {
                    NavigationManager?.NavigateTo($"/avis/{AdsAvisosEnum.MisModelTitolNoValid}", forceLoad: false, replace: false);
                    return;
                }
            }

            await Controller.InitFormAsync(FormAction, Id, CodiExercici, CodiSerie);
        }

        if (ComandaCompraReportPluginProvider != null)
        {
            if (ComandaCompraReportPluginProvider.GetPlugins().Any())
            {
                // When several plugins are registered, only the first one returned by the provider
                // is used.
                _comandaCompraReportPlugin = ComandaCompraReportPluginProvider.GetPlugins().First();
            }
        }
    }

    public async Task<XtraReport> GetReportAsync()
    {
        // Returns a blank XtraReport instead of null when no plugin was found or no controller was
        // injected, so callers still receive a report object in that case.
        if (_comandaCompraReportPlugin == null || Controller == null) return new XtraReport();

        return await _comandaCompraReportPlugin.ObtenirStdReportAsync(new List<int> { Controller.EditModel.KeyDoc });
    }

    ~ComandaCompraFormBase()
    {
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                if (Controller != null)
                {
                    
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
