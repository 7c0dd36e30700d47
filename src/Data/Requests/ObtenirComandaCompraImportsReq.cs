using MediatR;
using MyApp.Common.Data.Projections;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

/// <summary>
/// Fetches the totals of the order with this document key.
/// </summary>
public record ObtenirComandaCompraImportsReq : IRequest<Result<DocumentImportsReq>>
{
    public int KeyDoc { get; init; }
}
