/*
 * Serves the goods receipt tab through MediatR: it gets the order's lines as a query, then sends
 * the rows the user filled in, with their quantities, as a single receive request for the order.
 */
using MediatR;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Facades;

/// <summary>
/// Facade behind the goods receipt tab: the lines still to receive, and receiving the chosen ones,
/// through MediatR.
/// </summary>
public class ComandaCompraArticleRecepcioFacade : IComandaCompraArticleRecepcioFacade
{
    private readonly IMediator _mediator;

    public ComandaCompraArticleRecepcioFacade(IMediator mediator)
    {
        _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
    }

    public async Task<IQueryable<ObtenirComandaCompraArticleRecepcionarRes>> LoadDataSourceAsync(int keyDoc)
    {
        var res = await _mediator.Send(new ObtenirComandaCompraArticlesRecepcionarReq { KeyDoc = keyDoc });
        // The query is handed back unexecuted; Data! can be null when the request fails.
        return res.Data!;
    }

    public async Task<Result<RecepcionarComandaCompraArticleRes>> RecepcionarAsync(int keyDoc, List<ObtenirComandaCompraArticleRecepcionarRes> articlesARecepcionar)
    {
        // The list is handed to the request as it is, with the quantities to receive entered on
        // each row.
        return await _mediator.Send(new RecepcionarComandaCompraArticleReq { KeyDoc = keyDoc, ArticlesARecepcionar = articlesARecepcionar });
    }
}
