using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

/// <summary>
/// Receives the given lines of the order with this document key, each with the quantities to
/// receive now.
/// </summary>
public record RecepcionarComandaCompraArticleReq : IFeatureReq, IRequest<Result<RecepcionarComandaCompraArticleRes>>
{
    public int KeyDoc { get; init; }
    public IList<ObtenirComandaCompraArticleRecepcionarRes> ArticlesARecepcionar { get; init; } = [];
}
