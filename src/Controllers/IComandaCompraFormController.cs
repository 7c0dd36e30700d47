/*
 * Declares the controller for the purchase order header form, which also covers saving, deleting
 * and reports through its base interfaces. InitFormAsync opens the form for an action and a Guid
 * id, with exercise and series for new orders. The controller then supplies the combo data
 * sources, handles supplier selection and drop-down visibility, and controls the totals flyout
 * through IsImportsFlyoutVisible and ImportsReq.
 */
using DevExpress.XtraReports.UI;

using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.CommandsQueries;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Projections;
using MyApp.Common.Enums;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

using System;

namespace MyApp.ComandesCompra.StdFormPlugin.Controllers
{
    public interface IComandaCompraFormController : IBaseFormController<ComandaCompraModel, ComandaCompraRootModel>, IGuardarFormController, IEliminarFormController, IBaseReportController
    {
        /// <summary>
        /// Checks a Guid id per session; the form facade offers the same check under the same name.
        /// </summary>
        public Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);

        public Task InitFormAsync(FormAction formAction, Guid id, int codiExercici, string codiSerie);

        public Task RefreshFormAsync();

        public string SetejaToolbarTitle();

        /// <summary>
        /// Reports whether the reception action is available; the reception grid controller keeps
        /// its own IsRecepcionarEnabled.
        /// </summary>
        public bool GetIsRecepcionarEnabled();

        /// <summary>
        /// Opening and closing the totals flyout go through these two calls, alongside the
        /// IsImportsFlyoutVisible flag and the ImportsReq data below.
        /// </summary>
        public Task MostrarImportsFlyoutAsync();

        public Task TancarImportsFlyoutAsync();

        bool IsImportsFlyoutVisible { get; set; }
        DocumentImportsReq ImportsReq { get; set; }

        #region DS
        List<MagatzemMinimalRes> MagatzemsDataSource { get; }
        IEnumerable<ProveidorComandaCompraMinimalRes> ProveidorsDataSource { get; }

        List<MonedaMinimalRes> MonedesDataSource { get; }

        List<FormaPagoMinimalRes> FormesPagoDataSource { get; }

        IEnumerable<CreditorMinimalRes> CreditorsDataSource { get; }

        List<PortTypeWrapper> PortsEnumDataSource { get; }

        List<ModalitatIvaMinimalRes> ModIvesDataSource { get; }
        #endregion

        #region EventHandles
        Task OnSelectedProveidorEventHandlerAsync(ProveidorComandaCompraMinimalRes proveidor);
        public Task OnDropDownMagatzemVisibleChangedAsync(bool value);
        public Task OnDropDownProveidorVisibleChangedAsync(bool value);
        public Task OnDropDownMonedaVisibleChangedAsync(bool value);
        public Task OnDropDownFormaPagoVisibleChangedAsync(bool value);
        public Task OnDropDownCreditorVisibleChangedAsync(bool value);
        public Task OnDropDownPortVisibleChangedAsync(bool value);
        public Task OnDropDownModalitatIvaVisibleChangedAsync(bool value);
        #endregion
    }
}
