/*
 * MediatR request keyed by KeyDoc and Linia; its handler replies with a Result holding one
 * ComandaCompraArticleModel.
 */
using MediatR;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record ObtenirComandaCompraArticleClonarReq : IRequest<Result<ComandaCompraArticleModel>>
{
    public int KeyDoc { get; init; }
    public int Linia { get; init; }
}
