/*
 * Serves the lines grid through MediatR: it gets the order's lines as a query and deletes a line
 * by its order key and line number.
 */
using MediatR;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Facades;

/// <summary>
/// Facade behind the lines grid: the order's lines as a query, and deleting a line, through MediatR.
/// </summary>
public class ComandaCompraArticleGridFacade : IComandaCompraArticleGridFacade
{
    private readonly IMediator _mediator;

    public ComandaCompraArticleGridFacade(IMediator mediator)
    {
        _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
    }

    public async Task<IQueryable<ObtenirComandaCompraArticleTabularRes>> LoadDataSourceAsync(int keyDoc)
    {
        var res = await _mediator.Send(new ObtenirComandaCompraArticlesTabularReq { KeyDoc = keyDoc });
        // The query is handed back unexecuted; Data! can be null when the request fails.
        return res.Data!;
    }

    public async Task<Result<EliminarComandaCompraArticleRes>> EliminarModelAsync(int keyDoc, int linia)
    {
        // The grid deletes by keys alone, without loading the line's form model.
        return await _mediator.Send(new EliminarComandaCompraArticleReq { KeyDoc = keyDoc, Linia = linia });
    }
}
