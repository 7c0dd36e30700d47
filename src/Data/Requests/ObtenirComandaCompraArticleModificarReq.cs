/*
 * Takes KeyDoc plus Linia, and its MediatR handler replies with a Result holding a single
 * ComandaCompraArticleModel.
 */
using MediatR;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record ObtenirComandaCompraArticleModificarReq : IRequest<Result<ComandaCompraArticleModel>>
{
    public int KeyDoc { get; init; }
    public int Linia { get; init; }
}
