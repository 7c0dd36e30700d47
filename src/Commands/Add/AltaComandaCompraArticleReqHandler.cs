/*
 * Adds a purchase order line through MediatR. Handle hands MainHandleAsync to the base's
 * ExecuteHandlerAsync with ReadCommitted isolation. MainHandleAsync validates, numbers the line
 * after the order's highest Linia, maps and inserts it, saves, and leaves commit or rollback to
 * CommitOrRollbackAsync. The created line is kept in a field so the success response can return
 * its Id and key; failures report DbIResult with a translated text.
 */
using AutoMapper;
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

namespace MyApp.ComandesCompra.StdFormPlugin.Commands.Add;

/// <summary>
/// Handles the MediatR request that adds a line to an order, numbered after the order's last line.
/// </summary>
internal class AltaComandaCompraArticleReqHandler : AltaReqHandlerBase<ComandaCompraArticle, AltaComandaCompraArticleReq, AltaComandaCompraArticleRes>, IRequestHandler<AltaComandaCompraArticleReq, Result<AltaComandaCompraArticleRes>>
{
    private readonly ILogger<AltaComandaCompraArticleReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IValidator<AltaComandaCompraArticleReq> _validator;
    private readonly IMapper _mapper;

    /// <summary>
    /// The line created by the current request, for the response.
    /// </summary>
    private ComandaCompraArticle? registre = null;

    public AltaComandaCompraArticleReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ComandesCompraTranslation> trad,
        ILogger<AltaComandaCompraArticleReqHandler> logger,
        IValidator<AltaComandaCompraArticleReq> validator,
        IMapper mapper) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        // Handle passes this delegate to ExecuteHandlerAsync, so it has to point at
        // MainHandleAsync before any request arrives.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(AltaComandaCompraArticleReqHandler);
    }

    public async Task<Result<AltaComandaCompraArticleRes>> Handle(AltaComandaCompraArticleReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<AltaComandaCompraArticleRes>> MainHandleAsync(AltaComandaCompraArticleReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req, cancellationToken);
        if (!validationResult.IsValid)
        {
            return await FailedResponseAsync(-1);
        }

        int darreraLinia = await ctx.Set<ComandaCompraArticle>().Where(new GetArticlesComandaCompraSpc(req.KeyDoc).ToExpression())
            .MaxAsync(a => (int?)a.Linia, cancellationToken) ?? 0;

        registre = _mapper.Map<ComandaCompraArticle>(req);
        // Set after mapping, so they replace whatever the mapper copied for Id and Linia.
        registre.Id = Guid.NewGuid();
        registre.Linia = darreraLinia + 1;
        await ctx.AddAsync(registre, CancellationToken.None);

        // SaveChangesAsync returns the count of entries written; it is kept in DbIResult, which
        // CreateFailedResponse reports as ResultCode.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        return await CommitOrRollbackAsync(tx);
    }

    /// <summary>
    /// Reads registre, so it carries real values only after MainHandleAsync has stored a line;
    /// otherwise Id is Guid.Empty and both key parts are 0.
    /// </summary>
    public override AltaComandaCompraArticleRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message,
        Id = registre?.Id ?? Guid.Empty,
        PkeysReq = new() { KeyDoc = registre?.KeyDoc ?? 0, Linia = registre?.Linia ?? 0 }
    };

    public override AltaComandaCompraArticleRes CreateFailedResponse(string message) => new()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    /// <summary>
    /// Turns a database result code into a message key through DbResultsMap and looks that key up
    /// in the order translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
