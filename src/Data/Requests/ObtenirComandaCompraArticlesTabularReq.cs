/*
 * MediatR request carrying only KeyDoc; its reply wraps an IQueryable of
 * ObtenirComandaCompraArticleTabularRes that callers can compose further.
 */
using MediatR;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;


namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record ObtenirComandaCompraArticlesTabularReq: IRequest<Result<IQueryable<ObtenirComandaCompraArticleTabularRes>>>
{
    public int KeyDoc { get; init; } 
}
