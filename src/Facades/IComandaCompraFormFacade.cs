/*
 * Declares the data access behind the purchase order header form, with create, modify and delete
 * from the base facades. It adds a per-session check on a Guid id, model initialisation, combo
 * data for each lookup field and an exchange-rate prefill by currency code. Existing orders are
 * opened and cloned by Guid id, while the totals query takes the integer KeyDoc, so callers work
 * with both keys of an order.
 */
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.CommandsQueries;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.CommandsQueries;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaCanviFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Common.Data.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using System;

namespace MyApp.ComandesCompra.StdFormPlugin.Facades
{
    public interface IComandaCompraFormFacade : IAltaFormFacade<AltaComandaCompraRes, ComandaCompraModel>, IModificarFormFacade<ModificarComandaCompraRes, ComandaCompraModel>, IEliminarFormFacade<EliminarComandaCompraRes, ComandaCompraModel>
    {
        #region validacions
        public Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);
        #endregion


        /// <summary>
        /// A new order starts from only an exercise and a series. The exchange rate for the chosen
        /// currency is looked up separately through GetCanviDivisaSegonsEmpresaAsync.
        /// </summary>
        public Task<ComandaCompraModel> InitAltaModelAsync(int codiExercici, string codiSerie);

        public Task<ComandaCompraModel> InitModificarModelAsync(Guid id);

        public Task<ComandaCompraModel> InitClonarModelAsync(Guid id);

        public Task<DocumentImportsReq> GetImportsCapcaleraAsync(int keyDoc);

        public Task<List<MagatzemMinimalRes>> MagatzemCmbDataAsync();

        public Task<IEnumerable<ProveidorComandaCompraMinimalRes>> ProveidorCmbDataAsync();

        public Task<List<MonedaMinimalRes>> MonedaCmbDataAsync();

        public Task<List<FormaPagoMinimalRes>> FormaPagoCmbDataAsync();

        public Task<IEnumerable<CreditorMinimalRes>> CreditorCmbDataAsync();

        public Task<List<Common.Enums.PortTypeWrapper>> PortEnumCmbDataAsync();

        public Task<List<ModalitatIvaMinimalRes>> ModalitatIvaCmbDataAsync();



        //prefills
        public Task<MonedaCanviMinimalRes> GetCanviDivisaSegonsEmpresaAsync(string codiMoneda);

    }
}
