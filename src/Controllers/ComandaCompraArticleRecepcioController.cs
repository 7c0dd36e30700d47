/*
 * Lets a user record received quantities for the lines of a purchase order. InitGridAsync copies
 * the facade's result into an in-memory list and selects its first row. The user then edits
 * received quantities per row, fills them all from the pending amounts or clears them all, and
 * each edit changes the list items in place. OnRecepcionar opens a confirmation. Accepting it
 * sends the touched rows to the facade, shows a toast, and on success reloads the list and
 * refreshes the parent form.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Application.Infrastructure.Services;
using MyApp.Common.Data.Models;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdFormPlugin.Facades;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MyApp.ComandesCompra.StdFormPlugin.Controllers
{
    public class ComandaCompraArticleRecepcioController : IComandaCompraArticleRecepcioController, IDisposable
    {
        #region DI
        private IStringLocalizer<ComandesCompraTranslation> _trad { get; set; }
        private IComandaCompraArticleRecepcioFacade _facade { get; set; }
        private IAdsToastService _toastService { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// A materialized list, not a query; user edits live only in these items until a successful
        /// receipt triggers a reload.
        /// </summary>
        public List<ObtenirComandaCompraArticleRecepcionarRes> DataSource { get; set; }
        public event Action? OnStateChanged;
        public IGrid GridRef { get; set; }
        public IReadOnlyList<string> KeyFieldNames { get; set; }
        public bool IsLoadingGrid { get; set; }
        public bool MostrarRecepcionarPopupVisible { get; set; }
        public ComandaCompraRootModel RootModel { get; set; }
        /// <summary>
        /// Starts as an empty instance so it is never null; InitGridAsync points it at the first
        /// loaded row.
        /// </summary>
        public ObtenirComandaCompraArticleRecepcionarRes SelectedItem { get; set; }
        public EventCallback RefreshParentForm { get; set; }
        #endregion

        #region Constructors
        public ComandaCompraArticleRecepcioController(
            IComandaCompraArticleRecepcioFacade facade,
            IStringLocalizer<ComandesCompraTranslation> trad,
            IAdsToastService toastService,
            IEntityPkeysSvc entityPkeysSvc)
        {
            // Every dependency is required; construction fails immediately if any is null.
            _facade = facade ?? throw new Exception("GridFacade not ijected");
            _trad = trad ?? throw new Exception("AppTrad not ijected");
            _toastService = toastService ?? throw new Exception("ToastService not ijected");

            if (entityPkeysSvc == null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
            this.KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ComandaCompraArticle");
            SelectedItem = new ObtenirComandaCompraArticleRecepcionarRes();
        }

        private void SetUIFlags(bool isLoadingGrid, bool mostrarRecepcionarPopupVisible)
        {
            IsLoadingGrid = isLoadingGrid;
            MostrarRecepcionarPopupVisible = mostrarRecepcionarPopupVisible;
        }

        #endregion

        #region Misc
        /// <summary>
        /// Enabled only when some row has a positive received quantity in either unit; a row with
        /// just the Recepcionat flag set does not enable it.
        /// </summary>
        public bool IsRecepcionarEnabled() => DataSource != null && DataSource
            .Where(w => w.Quantitat1Recepcionat > 0 || w.Quantitat2Recepcionat > 0)
            .Any();
        #endregion

        #region Grid State Loading

        public async Task InitGridAsync()
        {
            // Without root keys there is nothing to load, so flags and data stay unchanged.
            if (RootModel == null || RootModel.RootPkeysDto == null) return;

            SetUIFlags(true, MostrarRecepcionarPopupVisible);

            var data = await _facade.LoadDataSourceAsync(RootModel.RootPkeysDto.KeyDoc);
            // Copies the facade result into a new list, replacing any previous rows and the edits
            // made on them.
            DataSource = [.. data];

            // On an empty result SelectedItem keeps its previous value.
            if (DataSource.Any()) SelectedItem = DataSource.First();

            SetUIFlags(false, MostrarRecepcionarPopupVisible);

            this.OnStateChanged?.Invoke();
        }

        private void DisplayToast(Result<int> result)
        {
            var resultToastModel = new ResultToastModel(result);
            _toastService.ShowToast(resultToastModel.ResultDescription, resultToastModel.AdsToastLevel);
        }
        #endregion

        #region Complete
        public string BuscarTrad(string trad) => this._trad[trad];
        #endregion

        #region Other actions

        /// <summary>
        /// Sets every row's received quantities to its pending ones, e.g. pending 5 and 2 become
        /// received 5 and 2, and marks each row received.
        /// </summary>
        public void OnSeleccionarTotPerRecepcionar()
        {
            if (DataSource == null || !DataSource.Any()) return;

            foreach (var item in DataSource)
            {
                item.Quantitat1Recepcionat = item.Quantitat1Pendent;
                item.Quantitat2Recepcionat = item.Quantitat2Pendent;
                item.Recepcionat = true;
            }
                
            // Re-binds SelectedItem to the list row with the same Linia; a row with that Linia
            // must exist in DataSource or First throws.
            SelectedItem = DataSource.First(w => w.Linia == SelectedItem.Linia);
        }

        /// <summary>
        /// Resets every row to nothing received; SelectedItem stays bound to the same row object.
        /// </summary>
        public void OnNetejarTot()
        {
            if (DataSource == null) return;
            foreach (var item in DataSource)
            {
                item.Quantitat1Recepcionat = 0;
                item.Quantitat2Recepcionat = 0;
                item.Recepcionat = false;
            }
        }

        public void OnRecepcionar()
        {
            // Only opens the confirmation; nothing is sent until it is accepted.
            SetUIFlags(IsLoadingGrid, true);
        }
        #endregion

        #region IRecepcioarController implementation

        public async Task OnAcceptRecepcionarModelAsync()
        {
            // The popup is closed before the guard, so it closes even when there is nothing to
            // send.
            SetUIFlags(IsLoadingGrid, false);

            if (RootModel == null || RootModel.RootPkeysDto == null || DataSource == null) return;

            // A row is sent if either quantity is positive or it is marked received, so a marked
            // row with zero quantities is still included.
            var articlesARecepcionar = DataSource
                    .Where(w => w.Quantitat1Recepcionat > 0 || w.Quantitat2Recepcionat > 0 || w.Recepcionat)
                    .ToList();

            var response = await _facade.RecepcionarAsync(RootModel.RootPkeysDto.KeyDoc, articlesARecepcionar);

            if (response.Succeeded)
            {
                String messege = response.Messages.FirstOrDefault();

                DisplayToast(await Result<int>.SuccessAsync(1, messege));

                // The reload replaces DataSource with fresh facade data, discarding the submitted
                // edits.
                await InitGridAsync();

                await RefreshParentForm.InvokeAsync();
            }
            else
            {
                // On failure the edits remain in DataSource so the user can adjust them and retry.
                DisplayToast(await Result<int>.FailAsync(0, response.Messages.FirstOrDefault()));
            }
        }

        public async Task OnRejectRecepcionarModelAsync()
        {
            SetUIFlags(IsLoadingGrid, false);
            await Task.CompletedTask;
        }
        #endregion

        #region Disposable & Destructor
        /// <summary>
        /// Makes repeated Dispose calls no-ops; the finalizer calls Dispose(false) and only the
        /// flag is set.
        /// </summary>
        private bool _disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                }
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ComandaCompraArticleRecepcioController()
        {
            Dispose(false);
        }
        #endregion
    }
}
