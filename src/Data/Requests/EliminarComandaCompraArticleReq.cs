/*
 * Holds a KeyDoc and Linia pair sent through MediatR, whose handler answers with a Result wrapping
 * EliminarComandaCompraArticleRes.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record EliminarComandaCompraArticleReq : IFeatureReq, IRequest<Result<EliminarComandaCompraArticleRes>>
{
    public int KeyDoc { get; init; }
    public int Linia { get; init; }
}
