/*
 * MediatR request carrying only KeyDoc; its reply wraps an IQueryable of
 * ObtenirComandaCompraArticleRecepcionarRes that callers can compose further.
 */
using MediatR;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;


namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record ObtenirComandaCompraArticlesRecepcionarReq : IRequest<Result<IQueryable<ObtenirComandaCompraArticleRecepcionarRes>>>
{
    public int KeyDoc { get; init; }
}
