/*
 * Builds a query of the purchase order lines in one document that a receiving specification
 * selects, shaped for receiving. Handle runs MainHandleAsync through the base's
 * ExecuteHandlerAsync with ReadCommitted isolation. MainHandleAsync creates a projection from the
 * injected factory and awaits its expression. It then combines two specifications into one filter
 * and composes Where, Select, Cast and OrderBy on a no-tracking set. The line query is returned as
 * an IQueryable and is not executed inside the handler itself.
 */
using Microsoft.Extensions.Logging;
using MyApp.Domain.Entities;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Common.Wrapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using MediatR;
using Microsoft.Extensions.Localization;
using MyApp.ComandesCompra.StdFormPlugin.Data.Projections;
using System.Linq.Expressions;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using System;
using System.Linq;
using System.Threading.Tasks;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using System.Threading;
using MyApp.Application.Infrastructure.DbMessages;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace MyApp.ComandesCompra.StdFormPlugin.Queries;


public class ObtenirComandaCompraArticlesRecepcionarReqHandler : QueryableReqHandlerBase<ObtenirComandaCompraArticlesRecepcionarReq, ObtenirComandaCompraArticleRecepcionarRes>, IRequestHandler<ObtenirComandaCompraArticlesRecepcionarReq, Result<IQueryable<ObtenirComandaCompraArticleRecepcionarRes>>>
{

    #region Private Fields
    private ILogger<ObtenirComandaCompraArticlesRecepcionarReqHandler> _logger;
    /// <summary>
    /// Projection factory; Create is called once per request, so each call works with a fresh
    /// projection.
    /// </summary>
    private IProjectionFactory<IComandaCompraArticleRecepcionarProj> _projection;
    private IStringLocalizer<ComandesCompraTranslation> _myTrad;
    #endregion
    #region Constructors
    public ObtenirComandaCompraArticlesRecepcionarReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ComandesCompraTranslation> trad,
        IProjectionFactory<IComandaCompraArticleRecepcionarProj> projection,
        ILogger<ObtenirComandaCompraArticlesRecepcionarReqHandler> logger
    ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");

        // ExecuteHandlerAsync reaches MainHandleAsync only through this delegate, so it is
        // assigned before any request is handled.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirComandaCompraArticlesRecepcionarReqHandler);
    }
    #endregion

    #region Public Methods



    /// <summary>
    /// Performs the core handling of the request. Only executes the internal code of the query.
    /// </summary>
    /// <param name="req"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<Result<IQueryable<ObtenirComandaCompraArticleRecepcionarRes>>> Handle(
        ObtenirComandaCompraArticlesRecepcionarReq req,
        CancellationToken cancellationToken
    )
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }


    /// <summary>
    /// Handler's main core
    /// </summary>
    /// <param name="req"></param>
    /// <param name="ctx"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<Result<IQueryable<ObtenirComandaCompraArticleRecepcionarRes>>> MainHandleAsync(
        ObtenirComandaCompraArticlesRecepcionarReq req,
        IDbCtxWrapper ctx,
        ITxWrapper tx,
        CancellationToken cancellationToken
    )
    {
        //Obtenim loc Projection
        var projection = _projection.Create();

        //Obtenim valor Projection
        var projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // GetArticlesComandaCompraSpc limits lines to the request's KeyDoc, and And adds
        // GetArticlesComandaCompraRebudaSpc(false). A line passes only if it matches both, and the
        // combined specification yields a single expression for the Where.
        var capcaleraSpc = new GetArticlesComandaCompraSpc(req.KeyDoc);
        var rebudaSpc = capcaleraSpc.And(new GetArticlesComandaCompraRebudaSpc(false));


        // The chain is deferred. Select applies the projection expression, Cast turns each
        // projected item into the response type, and OrderBy sorts by Linia, so the lines come
        // back in line order once the caller enumerates the query.
        var result = ctx.SetAsNoTracking<ComandaCompraArticle>().Where(rebudaSpc.ToExpression()).Select(projectionExpr).Cast<ObtenirComandaCompraArticleRecepcionarRes>().OrderBy(c => c.Linia);

        return await SuccedResponseAsync(result);
    }

    /// <summary>
    /// Maps a numeric database result to a message key through DbResultsMap, then localizes it with
    /// the purchase order translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];
    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
    #endregion

}
