/*
 * Declares the line grid's data access: an order's lines as a queryable source by KeyDoc, and
 * deletion of one line identified by KeyDoc and line number.
 */
using MyApp.Application.Features.ComandaCompraFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Domain.Merges;
using System.Linq;


namespace MyApp.ComandesCompra.StdFormPlugin.Facades
{
    public interface IComandaCompraArticleGridFacade
    {
        public Task<IQueryable<ObtenirComandaCompraArticleTabularRes>> LoadDataSourceAsync(int keyDoc);

        public Task<Common.Wrapper.Result<EliminarComandaCompraArticleRes>> EliminarModelAsync(int keyDoc, int linia);
    }
}
