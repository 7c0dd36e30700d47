/*
 * Holds only a KeyDoc sent through MediatR; its handler answers with a Result wrapping
 * EliminarComandaCompraRes.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record EliminarComandaCompraReq : IFeatureReq, IRequest<Result<EliminarComandaCompraRes>>
{
    public int KeyDoc { get; init; }
}
