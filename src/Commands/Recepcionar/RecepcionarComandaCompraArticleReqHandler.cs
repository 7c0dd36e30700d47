/*
 * Receives purchase-order article lines. MediatR calls Handle, which runs MainHandleAsync through
 * the base class's transactional executor at ReadCommitted isolation. MainHandleAsync validates
 * the request and passes the articles, along with the session's user code and working date, to the
 * receiving service. It stores the service's integer result in DbIResult and then commits or rolls
 * back. The overrides supply the success and failure response shapes and the localized messages
 * for result codes.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Common.Interfaces;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.ComandesCompra.StdFormPlugin.Services;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Common.Wrapper;
using System.Data;

namespace MyApp.ComandesCompra.StdFormPlugin.Commands.Recepcionar;

internal class RecepcionarComandaCompraArticleReqHandler :
    ModificarReqHandlerBase<Domain.Entities.ComandaCompraArticle, RecepcionarComandaCompraArticleReq, RecepcionarComandaCompraArticleRes>,
    IRequestHandler<RecepcionarComandaCompraArticleReq, Result<RecepcionarComandaCompraArticleRes>>
{
    #region ATTRIBUTES

    private readonly ILogger<RecepcionarComandaCompraArticleReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IValidator<RecepcionarComandaCompraArticleReq> _validator;
    private readonly IRecepcionarComandaCompraSvc _recepcionarSvc;
    private readonly SessioDto sessioDto;

    #endregion
    #region MAINMETHODS

    public RecepcionarComandaCompraArticleReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<RecepcionarComandaCompraArticleReqHandler> logger,
        IStringLocalizer<ComandesCompraTranslation> trad,
        IValidator<RecepcionarComandaCompraArticleReq> validator,
        ISessioInfoService sessioInfoService,
        IRecepcionarComandaCompraSvc recepcionarSvc
        ) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // The session service is only null-checked and not kept, because it is used once, in the
        // constructor.
        if (sessioInfoService is null) throw new ArgumentNullException("SessioInfoService not injected!");
        _recepcionarSvc = recepcionarSvc ?? throw new ArgumentNullException("RecepcionarSvc not injected!");

        // The session is read once at construction, so every request this instance handles uses
        // that same user code and working date.
        sessioDto = sessioInfoService.GetSessio();

        // Handle passes MainHandleDelegate to ExecuteHandlerAsync, so it must be assigned here
        // before any request arrives.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(RecepcionarComandaCompraArticleReqHandler);
    }

    public async Task<Result<RecepcionarComandaCompraArticleRes>> Handle(RecepcionarComandaCompraArticleReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<RecepcionarComandaCompraArticleRes>> MainHandleAsync(RecepcionarComandaCompraArticleReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req);
        if (!validationResult.IsValid)
        {
            // An invalid request ends with result -1, and the validator's individual errors are
            // not returned to the caller.
            return await FailedResponseAsync(-1);
        }

        // The service's result is kept in DbIResult, which CreateFailedResponse later reports as
        // ResultCode.
        DbIResult = await _recepcionarSvc.DoAsync(req.ArticlesARecepcionar, sessioDto.CodiUsuari, sessioDto.DataTreball, cancellationToken);
        return await CommitOrRollbackAsync(tx);
    }

    /// <summary>
    /// A success response always carries ResultCode 1, whatever value DbIResult holds.
    /// </summary>
    public override RecepcionarComandaCompraArticleRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message
    };

    public override RecepcionarComandaCompraArticleRes CreateFailedResponse(string message) => new()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    /// <summary>
    /// The database result code is first mapped to a message key by DbResultsMap, and that key is
    /// then looked up in the purchase-order translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }

    #endregion
}
