/*
 * Changes one purchase order line through MediatR. Handle passes MainHandleAsync to the base's
 * ExecuteHandlerAsync in a ReadCommitted transaction. MainHandleAsync validates, finds the line by
 * KeyDoc and Linia, copies the request onto it with AutoMapper, saves and leaves commit or
 * rollback to CommitOrRollbackAsync. The found line stays in a field so the success response can
 * return its Id and key.
 */
using AutoMapper;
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

namespace MyApp.ComandesCompra.StdFormPlugin.Commands.Modify;

/// <summary>
/// Handles the MediatR request that changes one line of an order.
/// </summary>
internal class ModificarComandaCompraArticleReqHandler : ModificarReqHandlerBase<ComandaCompraArticle, ModificarComandaCompraArticleReq, ModificarComandaCompraArticleRes>, IRequestHandler<ModificarComandaCompraArticleReq, Result<ModificarComandaCompraArticleRes>>
{
    private readonly ILogger<ModificarComandaCompraArticleReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IValidator<ModificarComandaCompraArticleReq> _validator;
    private readonly IMapper _mapper;

    /// <summary>
    /// Set by MainHandleAsync and read by CreateSuccedResponse; it stays null when validation fails
    /// or the line is missing, which gives Guid.Empty and zero keys.
    /// </summary>
    private ComandaCompraArticle? registre = null;

    public ModificarComandaCompraArticleReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ComandesCompraTranslation> trad,
        ILogger<ModificarComandaCompraArticleReqHandler> logger,
        IValidator<ModificarComandaCompraArticleReq> validator,
        IMapper mapper) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ModificarComandaCompraArticleReqHandler);
    }

    public async Task<Result<ModificarComandaCompraArticleRes>> Handle(ModificarComandaCompraArticleReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    /// <summary>
    /// An invalid request fails with -1 and an unknown line with 0, before anything is written.
    /// </summary>
    public async Task<Result<ModificarComandaCompraArticleRes>> MainHandleAsync(ModificarComandaCompraArticleReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req, cancellationToken);
        if (!validationResult.IsValid)
        {
            return await FailedResponseAsync(-1);
        }

        // The composite key is given positionally, KeyDoc then Linia, the same pair the delete
        // handler uses.
        registre = await ctx.FindAsync<ComandaCompraArticle>(new object[] { req.KeyDoc, req.Linia });
        if (registre is null)
        {
            return await FailedResponseAsync(0);
        }

        // Map with a destination writes into the existing tracked line instead of creating a new
        // one, so the context keeps tracking the same entity.
        _mapper.Map(req, registre);
        // Update marks the whole entity as modified, so every column is written, not only those
        // that changed.
        ctx.Update(registre);

        // The count of written entries becomes DbIResult, reported as ResultCode if the response
        // fails.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        return await CommitOrRollbackAsync(tx);
    }

    /// <summary>
    /// Builds the key from the stored line, which was found by req.KeyDoc and req.Linia, so it
    /// echoes the line that was changed.
    /// </summary>
    public override ModificarComandaCompraArticleRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message,
        Id = registre?.Id ?? Guid.Empty,
        PkeysReq = new() { KeyDoc = registre?.KeyDoc ?? 0, Linia = registre?.Linia ?? 0 }
    };

    public override ModificarComandaCompraArticleRes CreateFailedResponse(string message) => new()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
