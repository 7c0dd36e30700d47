using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Projections;

/// <summary>
/// Maps an order line to its row in the lines grid, as an expression tree the query can translate.
/// </summary>
public interface IComandaCompraArticleTabularProj : IDisposable
{
    Task<Expression<Func<ComandaCompraArticle, ObtenirComandaCompraArticleTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}
