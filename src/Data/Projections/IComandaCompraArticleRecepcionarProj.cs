using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Projections;

/// <summary>
/// Maps an order line to its row in the goods receipt list, as an expression tree.
/// </summary>
public interface IComandaCompraArticleRecepcionarProj : IDisposable
{
    Task<Expression<Func<ComandaCompraArticle, ObtenirComandaCompraArticleRecepcionarRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}
