/*
 * Declares the reception data access: it loads an order's receivable lines by KeyDoc, and it
 * receives a chosen list of those lines for the same order, returning a wrapped result.
 */
using MyApp.Application.Features.ComandaCompraFeatures.Projections;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Domain.Merges;

using System.Linq;

namespace MyApp.ComandesCompra.StdFormPlugin.Facades
{
    public interface IComandaCompraArticleRecepcioFacade
    {
        public Task<IQueryable<ObtenirComandaCompraArticleRecepcionarRes>> LoadDataSourceAsync(int keyDoc);

        public Task<Result<RecepcionarComandaCompraArticleRes>> RecepcionarAsync(int keyDoc, List<ObtenirComandaCompraArticleRecepcionarRes> articlesARecepcionar);
    }
}
