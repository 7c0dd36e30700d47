/*
 * Deletes a whole purchase order through MediatR. Handle gives MainHandleAsync to the base's
 * ExecuteHandlerAsync with ReadCommitted isolation. MainHandleAsync validates, loads the order
 * header by KeyDoc, removes it, saves and lets CommitOrRollbackAsync finish the transaction.
 * Unlike the line handlers, it finds the order with a filtered query rather than a key lookup.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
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
/// Handles the MediatR request that deletes an order; the database deletes its lines with it.
/// </summary>
internal class EliminarComandaCompraReqHandler : ModificarReqHandlerBase<ComandaCompra, EliminarComandaCompraReq, EliminarComandaCompraRes>, IRequestHandler<EliminarComandaCompraReq, Result<EliminarComandaCompraRes>>
{
    private readonly ILogger<EliminarComandaCompraReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IValidator<EliminarComandaCompraReq> _validator;

    public EliminarComandaCompraReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ComandesCompraTranslation> trad,
        ILogger<EliminarComandaCompraReqHandler> logger,
        IValidator<EliminarComandaCompraReq> validator) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // Handle passes MainHandleDelegate to ExecuteHandlerAsync, so it has to point at
        // MainHandleAsync before the first request.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(EliminarComandaCompraReqHandler);
    }

    public async Task<Result<EliminarComandaCompraRes>> Handle(EliminarComandaCompraReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    /// <summary>
    /// An invalid request fails with -1 and an unknown order with 0, before anything is deleted.
    /// </summary>
    public async Task<Result<EliminarComandaCompraRes>> MainHandleAsync(EliminarComandaCompraReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req, cancellationToken);
        if (!validationResult.IsValid)
        {
            return await FailedResponseAsync(-1);
        }

        // GetComandaCompraSpc turns KeyDoc into a filter expression; FirstOrDefaultAsync gives the
        // first match or null, and null becomes the 0 failure below.
        var registre = await ctx.Set<ComandaCompra>().Where(new GetComandaCompraSpc(req.KeyDoc).ToExpression()).FirstOrDefaultAsync(cancellationToken);
        if (registre is null)
        {
            return await FailedResponseAsync(0);
        }

        // Only the header is loaded and removed here; this code does not load or remove its lines
        // itself.
        ctx.Remove(registre);

        // The entry count from SaveChangesAsync goes into DbIResult, the ResultCode of a failed
        // response; whether the transaction commits is decided in CommitOrRollbackAsync.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        return await CommitOrRollbackAsync(tx);
    }

    public override EliminarComandaCompraRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message
    };

    /// <summary>
    /// ResultCode is DbIResult, the last value the handler stored there.
    /// </summary>
    public override EliminarComandaCompraRes CreateFailedResponse(string message) => new()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    /// <summary>
    /// The same mapping as in the other handlers: DbResultsMap gives the key, and the order
    /// translations give the text.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
