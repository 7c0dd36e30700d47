/*
 * Declares the data access a purchase order line form needs, with create, modify and delete coming
 * from the base facades. A model for a new line is initialised from the order's keys, and an
 * existing line is loaded by KeyDoc and line number for modifying or cloning. It also supplies the
 * combo data.
 */
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using System.Collections.Generic;


namespace MyApp.ComandesCompra.StdFormPlugin.Facades
{
    public interface IComandaCompraArticleFormFacade : IAltaFormFacade<AltaComandaCompraArticleRes, ComandaCompraArticleModel>, IModificarFormFacade<ModificarComandaCompraArticleRes, ComandaCompraArticleModel>, IEliminarFormFacade<EliminarComandaCompraArticleRes, ComandaCompraArticleModel>
    {
        public Task<ComandaCompraArticleModel> InitAltaModelAsync(ComandaCompraPkeysReq rootPkeys);

        public Task<ComandaCompraArticleModel> InitModificarModelAsync(int keyDoc, int linia);

        public Task<ComandaCompraArticleModel> InitClonarModelAsync(int keyDoc, int linia);

        public Task<IEnumerable<ArticleComandaCompraMinimalRes>> ArticleCmbDataAsync();
        /// <summary>
        /// The series/lot list is keyed by both the article code and the warehouse code, so both
        /// must be known when it is requested.
        /// </summary>
        public Task<IEnumerable<SerieLotMinimalRes>> SerieLotCmbDataAsync(string codiArticle, int codiMagatzem);
        public Task<List<TipusIvaMinimalRes>> TipusIvaCmbDataAsync();
    }
}
