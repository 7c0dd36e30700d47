/*
 * Drives a DevExpress grid of article lines that belong to a purchase order root document.
 * InitGridAsync loads a queryable from the facade for the root KeyDoc and wraps it in an
 * instant-feedback source keyed by the entity's primary key fields. The row actions for add,
 * modify, clone and delete only set PopupFormAction, PKeys and the UI flags that the view reads to
 * open the edit popup or the delete confirmation. The backend is called again only when the delete
 * is confirmed or after the popup closes, and both paths reload the grid and refresh the parent
 * form.
 */
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Application.Infrastructure.Services;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Facades;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Responses;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System;

namespace MyApp.ComandesCompra.StdFormPlugin.Controllers
{
    public class ComandaCompraArticleGridController : IComandaCompraArticleGridController, IDisposable
    {
        #region DI
        private IStringLocalizer<ComandesCompraTranslation> _trad { get; set; }
        private IComandaCompraArticleGridFacade _facade { get; set; }
        private IAdsToastService _toastService { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Rebuilt on every InitGridAsync call, so the grid always reflects the last load.
        /// </summary>
        public EntityInstantFeedbackSource DataSource { get; set; }
        /// <summary>
        /// Raised only after a completed load so the view re-renders with the new source and flags.
        /// </summary>
        public event Action? OnStateChanged;
        /// <summary>
        /// Keys of the row last chosen for modify, clone or delete; DeleteItemAsync reads them and
        /// the popup form presumably does too.
        /// </summary>
        public ComandaCompraArticlePkeysReq? PKeys { get; set; }
        public EventCallback RefreshParentForm { get; set; }
        /// <summary>
        /// Must be assigned by the view before any row action, since GetPkeyValues reads key names
        /// and values through it.
        /// </summary>
        public IGrid GridRef { get; set; }
        /// <summary>
        /// Resolved once in the constructor from the entity keys service for
        /// "ComandaCompraArticle"; joined with ";" to form the grid key expression, e.g. two names
        /// A and B become "A;B".
        /// </summary>
        public IReadOnlyList<string> KeyFieldNames { get; set; }
        public bool IsLoadingGrid { get; set; }
        public ComandaCompraRootModel RootModel { get; set; }
        public bool MostrarEliminarModelPopupVisible { get; set; }
        public bool ShowPopupForm { get; set; }
        public FormAction PopupFormAction { get; set; }
        #endregion

        #region Constructors
        public ComandaCompraArticleGridController(
            IComandaCompraArticleGridFacade facade,
            IStringLocalizer<ComandesCompraTranslation> trad,
            IAdsToastService toastService,
            IEntityPkeysSvc entityPkeysSvc)
        {
            // Every dependency is required; construction fails immediately if any is null.
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("ApTrad not ijected");
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");

            if (entityPkeysSvc == null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
            this.KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ComandaCompraArticle");
        }

        /// <summary>
        /// Sets all three flags together; callers pass the current value for each flag they do not
        /// mean to change.
        /// </summary>
        private void SetUIFlags(bool isLoadingGrid, bool mostrarEliminarModelPopupVisible, bool showPopupForm)
        {
            IsLoadingGrid = isLoadingGrid;
            MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
            ShowPopupForm = showPopupForm;
        }
        #endregion

        #region Grid State Loading

        public async Task InitGridAsync()
        {
            // Without root keys there is no document to load lines for, so it returns without
            // touching the flags or raising OnStateChanged.
            if (RootModel == null || RootModel.RootPkeysDto == null) return;

            // The loading flag is raised before awaiting the facade so the view can show a busy
            // state during the query.
            SetUIFlags(true, MostrarEliminarModelPopupVisible, ShowPopupForm);

            var data = await _facade.LoadDataSourceAsync(RootModel.RootPkeysDto.KeyDoc);

            // The loaded queryable is captured by the configuration callback, which the source
            // applies when it sets itself up.
            DataSource = new EntityInstantFeedbackSource(
                e =>
                {
                    e.KeyExpression = string.Join(";", KeyFieldNames);
                    e.QueryableSource = data;
                });

            SetUIFlags(false, MostrarEliminarModelPopupVisible, ShowPopupForm);

            this.OnStateChanged?.Invoke();
        }

        /// <summary>
        /// Adding lines needs a root with at least one primary key value and a state other than
        /// EstatsDocumentEnum.Tancat.
        /// </summary>
        public bool CanAltaRecord() =>
            RootModel != null && RootModel.RootPkeysDto != null &&
            RootModel.RootPkeysDto.GetPksArray().Count() != 0 &&
            RootModel.Estat != EstatsDocumentEnum.Tancat;

        /// <summary>
        /// Modify is allowed in any document state, including Tancat, as long as a root is loaded.
        /// </summary>
        public bool CanModificarRecord() => RootModel != null;

        public bool CanEliminarRecord() =>
            RootModel != null &&
            RootModel.Estat != EstatsDocumentEnum.Tancat;

        public bool CanClonarRecord() =>
            RootModel != null &&
            RootModel.Estat != EstatsDocumentEnum.Tancat;

        /// <summary>
        /// Returns the row's values in the order of the grid's own KeyFieldNames, or an empty array
        /// when GridRef is not set.
        /// </summary>
        private object[] GetPkeyValues(object model)
        {
            object[] values = [];

            if (GridRef != null)
            {
                IReadOnlyList<string> keyFieldNames = GridRef.KeyFieldNames;
                foreach (var field in keyFieldNames)
                {
                    values = values.Append(GridRef.GetDataItemValue(model, field)).ToArray();
                }
            }

            return values;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Fails with a translated message when no row was chosen; otherwise deletes by KeyDoc and
        /// Linia and maps the response to value 1 on success or 0 on failure, carrying the first
        /// message (null if there is none).
        /// </summary>
        private async Task<Result<int>> DeleteItemAsync()
        {
            if (this.PKeys is null) return await Result<int>.FailAsync(0, BuscarTrad("No s'ha trobat cap registre."));

            var response = await _facade.EliminarModelAsync(PKeys.KeyDoc, PKeys.Linia);

            // The confirmation is closed and the parent refreshed before the outcome is checked,
            // so both happen even when the delete fails.
            SetUIFlags(IsLoadingGrid, false, ShowPopupForm);

            await RefreshParentForm.InvokeAsync();

            if (!response.Succeeded)
                return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());

            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        private void DisplayToast(Result<int> result)
        {
            var resultToastModel = new ResultToastModel(result);
            _toastService.ShowToast(resultToastModel.ResultDescription, resultToastModel.AdsToastLevel);
        }
        #endregion

        #region Complete
        /// <summary>
        /// Order matters: hide the popup, reload the lines, then refresh the parent so it sees the
        /// updated lines.
        /// </summary>
        public async Task PopupFormIsClosedAsync()
        {
            SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, false);
            await InitGridAsync();
            await RefreshParentForm.InvokeAsync();
        }

        /// <summary>
        /// The text passed in is used directly as the localizer key.
        /// </summary>
        public string BuscarTrad(string trad) => this._trad[trad];
        #endregion

        #region IBaseGridController implementation
        /// <summary>
        /// PKeys is left as it is; the popup distinguishes a new record by PopupFormAction.
        /// </summary>
        public async Task AltaModelAsync()
        {
            PopupFormAction = FormAction.ALTA;
            SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, true);
            await Task.CompletedTask;
        }

        /// <summary>
        /// A null row is ignored and no popup opens.
        /// </summary>
        public async Task ModificarModelAsync(object model)
        {
            if (model is not null)
            {
                PopupFormAction = FormAction.MODIFICAR;
                var pkeys = GetPkeyValues(model);

                // Assumes the grid's key fields are two boxed ints in the order KeyDoc, Linia; any
                // other shape throws on the cast.
                PKeys = new ComandaCompraArticlePkeysReq
                {
                    KeyDoc = (int)pkeys[0],
                    Linia = (int)pkeys[1]
                };

                SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, true);
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// Only records the target and opens the confirmation; the delete itself runs in
        /// OnAcceptEliminarModelAsync.
        /// </summary>
        public async Task EliminarModelAsync(object model)
        {
            var pkeys = GetPkeyValues(model);

            PKeys = new ComandaCompraArticlePkeysReq
            {
                KeyDoc = (int)pkeys[0],
                Linia = (int)pkeys[1]
            };

            SetUIFlags(IsLoadingGrid, true, ShowPopupForm);

            await Task.CompletedTask;
        }

        /// <summary>
        /// The parent form was already refreshed inside DeleteItemAsync; here the toast is shown
        /// and then the grid reloads.
        /// </summary>
        public async Task OnAcceptEliminarModelAsync()
        {
            var result = await DeleteItemAsync();

            DisplayToast(result);

            await InitGridAsync();
        }

        public async Task OnRejectEliminarModelAsync()
        {
            // Closing the confirmation leaves PKeys set to the rejected row until the next row
            // action.
            SetUIFlags(IsLoadingGrid, false, ShowPopupForm);
            await Task.CompletedTask;
        }
        #endregion

        #region Other Actions Implementation
        /// <summary>
        /// Clone reuses the edit popup with FormAction.CLONAR. PKeys points at the source line to
        /// copy from.
        /// </summary>
        public async Task ClonarModelAsync(object model)
        {
            if (model is not null)
            {
                PopupFormAction = FormAction.CLONAR;

                var pkeys = GetPkeyValues(model);

                PKeys = new ComandaCompraArticlePkeysReq
                {
                    KeyDoc = (int)pkeys[0],
                    Linia = (int)pkeys[1],
                };

                SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, true);
            }

            await Task.CompletedTask;
        }
        #endregion

        #region Disposable & Destructor
        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// The finalizer path passes false, so only the disposed flag is touched.
        /// </summary>
        ~ComandaCompraArticleGridController()
        {
            Dispose(false);
        }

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
            // Finalization is suppressed after an explicit dispose because no cleanup remains.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
