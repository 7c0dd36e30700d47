using MediatR;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

/// <summary>
/// Fetches the order with this Id as a form model for a copy.
/// </summary>
public record ObtenirComandaCompraClonarReq : IRequest<Result<ComandaCompraModel>>
{
    public Guid Id { get; init; }
}
