/*
 * Answers a MediatR query for the article lines of one purchase order as a queryable of tabular
 * rows, filtered by the request's KeyDoc and ordered by Linia. Handle passes the request to the
 * base ExecuteHandlerAsync with ReadCommitted isolation, together with the delegate set in the
 * constructor, and that delegate receives the context and transaction in MainHandleAsync. The
 * shape of each row comes from a projection factory whose expression is built against the same
 * context. Database result codes are turned into messages through the shared translation
 * localizer.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Dotnetsvcs.Svc.Abstractions;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Abstractions.Specifications;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using System.Linq.Expressions;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Application.Infrastructure.DbMessages;

namespace MyApp.ComandesCompra.StdFormPlugin.Queries;

public class ObtenirComandaCompraArticlesTabularReqHandler : QueryableReqHandlerBase<ObtenirComandaCompraArticlesTabularReq, ObtenirComandaCompraArticleTabularRes>, IRequestHandler<ObtenirComandaCompraArticlesTabularReq, Result<IQueryable<ObtenirComandaCompraArticleTabularRes>>>
{
    private ILogger<ObtenirComandaCompraArticlesTabularReqHandler> _logger;
    private readonly IProjectionFactory<IComandaCompraArticleTabularProj> _projection;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;

    public ObtenirComandaCompraArticlesTabularReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ComandesCompraTranslation> trad, IProjectionFactory<IComandaCompraArticleTabularProj> projection, ILogger<ObtenirComandaCompraArticlesTabularReqHandler> logger) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
        // MainHandleDelegate must be assigned here because Handle hands it to ExecuteHandlerAsync.
        // MethodInvoker gives the base class this handler's name.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirComandaCompraArticlesTabularReqHandler);
    }

    public async Task<Result<IQueryable<ObtenirComandaCompraArticleTabularRes>>> Handle(ObtenirComandaCompraArticlesTabularReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<IQueryable<ObtenirComandaCompraArticleTabularRes>>> MainHandleAsync(ObtenirComandaCompraArticlesTabularReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        IComandaCompraArticleTabularProj projection = _projection.Create();
        // The expression is obtained with the same context and then passed to Select on an
        // IQueryable. The query provider therefore translates it as part of the query instead of
        // running it in memory.
        Expression<Func<Domain.Entities.ComandaCompraArticle, ObtenirComandaCompraArticleTabularRes>> projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // Nothing runs here, because the IQueryable is returned without being enumerated and the
        // caller's enumeration executes the query. SetAsNoTracking means the entities read are not
        // tracked for changes. Rows come out in ascending Linia order.
        IOrderedQueryable<ObtenirComandaCompraArticleTabularRes> result =
            ctx.SetAsNoTracking<Domain.Entities.ComandaCompraArticle>()
                .Where(new GetArticlesComandaCompraSpc(req.KeyDoc).ToExpression())
                .Select(projectionExpr)
                .Cast<ObtenirComandaCompraArticleTabularRes>()
                .OrderBy(c => c.Linia);

        return await SuccedResponseAsync(result);
    }

    /// <summary>
    /// Maps the numeric database result to a message key and then localizes that key with the
    /// translation resource.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
