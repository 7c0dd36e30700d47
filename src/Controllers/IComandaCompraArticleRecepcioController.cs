/*
 * Declares the controller behind the reception grid of a purchase order's article lines. It holds
 * the grid reference, the loading and popup flags, the rows and their key fields, and the selected
 * row. InitGridAsync fills the grid, the select-all, clear and receive actions run synchronously,
 * the popup is accepted or rejected asynchronously, and OnStateChanged notifies listeners of state
 * changes.
 */
using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;

using MyApp.Application.Features.ComandaCompraFeatures.CommandsQueries;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;


namespace MyApp.ComandesCompra.StdFormPlugin.Controllers
{
    public interface IComandaCompraArticleRecepcioController
    {
        // Estado / UI
        IGrid GridRef { get; set; }
        bool IsLoadingGrid { get; set; }
        bool MostrarRecepcionarPopupVisible { get; set; }

        // Datos
        public List<ObtenirComandaCompraArticleRecepcionarRes> DataSource { get; set; }
        IReadOnlyList<string> KeyFieldNames { get; set; }
       
        // Input
        ComandaCompraRootModel? RootModel { get; set; }
        ObtenirComandaCompraArticleRecepcionarRes? SelectedItem { get; set; }
        EventCallback RefreshParentForm { get; set; }

        // Evento de notificación de cambio de estado
        event Action OnStateChanged;

        // Estado / Validaciones
        bool IsRecepcionarEnabled();

        // Acciones
        Task InitGridAsync();
        Task OnAcceptRecepcionarModelAsync();
        Task OnRejectRecepcionarModelAsync();
        void OnSeleccionarTotPerRecepcionar();
        void OnNetejarTot();
        void OnRecepcionar();

        string BuscarTrad(string trad);
    }
}
