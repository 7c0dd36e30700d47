using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using System.Data;

namespace MyApp.ComandesCompra.StdFormPlugin.Commands.Delete;

/// <summary>
/// Handles the MediatR request that deletes one line of an order.
/// </summary>
internal class EliminarComandaCompraArticleReqHandler : ModificarReqHandlerBase<ComandaCompraArticle, EliminarComandaCompraArticleReq, EliminarComandaCompraArticleRes>, IRequestHandler<EliminarComandaCompraArticleReq, Result<EliminarComandaCompraArticleRes>>
{
    private readonly ILogger<EliminarComandaCompraArticleReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IValidator<EliminarComandaCompraArticleReq> _validator;

    public EliminarComandaCompraArticleReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ComandesCompraTranslation> trad,
        ILogger<EliminarComandaCompraArticleReqHandler> logger,
        IValidator<EliminarComandaCompraArticleReq> validator) : base(dbCtxWrapperFactory)
    {
        // Each dependency is checked at construction, so a missing registration fails when the
        // handler is built rather than mid-request.
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(EliminarComandaCompraArticleReqHandler);
    }

    public async Task<Result<EliminarComandaCompraArticleRes>> Handle(EliminarComandaCompraArticleReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    /// <summary>
    /// An invalid request fails with -1 and an unknown line with 0, before anything is deleted.
    /// </summary>
    public async Task<Result<EliminarComandaCompraArticleRes>> MainHandleAsync(EliminarComandaCompraArticleReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req, cancellationToken);
        if (!validationResult.IsValid)
        {
            return await FailedResponseAsync(-1);
        }

        // The key values are positional, KeyDoc then Linia, and must follow the order in which the
        // entity's composite key is defined.
        var registre = await ctx.FindAsync<ComandaCompraArticle>(new object[] { req.KeyDoc, req.Linia });
        if (registre is null)
        {
            return await FailedResponseAsync(0);
        }

        // The delete is written only by SaveChangesAsync below.
        ctx.Remove(registre);

        // The entry count from the save goes into DbIResult, which a failed response reports as
        // its ResultCode.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        return await CommitOrRollbackAsync(tx);
    }

    /// <summary>
    /// The success response carries no key, since the line no longer exists.
    /// </summary>
    public override EliminarComandaCompraArticleRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message
    };

    public override EliminarComandaCompraArticleRes CreateFailedResponse(string message) => new()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
