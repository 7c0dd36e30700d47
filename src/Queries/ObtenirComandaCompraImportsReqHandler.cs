/*
 * Gathers the amounts of one purchase order, in both the document currency and the company
 * currency, into a DocumentImportsReq for the caller. The order is found by KeyDoc. If no order
 * exists the handler fails with result code 0. Otherwise it looks up the company's currency to get
 * its decimal places and builds the request in GetRequest. Handle runs MainHandleAsync through the
 * base ExecuteHandlerAsync with ReadCommitted isolation.
 */
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Application.Features.MonedaFeatures.Specifications;
using MyApp.Common.Data.Projections;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.Domain.Entities;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Application.Infrastructure.DbMessages;

namespace MyApp.ComandesCompra.StdFormPlugin.Queries;

public class ObtenirComandaCompraImportsReqHandler : SingleReqHandlerBase<ObtenirComandaCompraImportsReq, DocumentImportsReq>, IRequestHandler<ObtenirComandaCompraImportsReq, Result<DocumentImportsReq>>
{
    private ILogger<ObtenirComandaCompraImportsReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IMapper _mapper;

    public ObtenirComandaCompraImportsReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ComandesCompraTranslation> trad, ILogger<ObtenirComandaCompraImportsReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirComandaCompraImportsReqHandler);
    }

    public async Task<Result<DocumentImportsReq>> Handle(ObtenirComandaCompraImportsReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<DocumentImportsReq>> MainHandleAsync(ObtenirComandaCompraImportsReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        Domain.Entities.ComandaCompra? comandaCompra = await ctx.Set<Domain.Entities.ComandaCompra>()
            .Where(new GetComandaCompraSpc(req.KeyDoc).ToExpression())
            .FirstOrDefaultAsync(cancellationToken);
        if (comandaCompra is null)
        {
            // A missing order ends the request as a failure with code 0, and nothing else is read.
            return await FailedResponseAsync(0);
        }

        // Empresa is a navigation read here without an Include, so it must be available on the
        // loaded entity when accessed. The company currency itself may be missing, and GetRequest
        // handles that case.
        Moneda? monedaEmpresa = await ctx.Set<Moneda>()
                        .Where(new GetMonedaSpc(comandaCompra.Empresa.CodiMoneda).ToExpression())
                        .FirstOrDefaultAsync(cancellationToken);

        DocumentImportsReq request = GetRequest(comandaCompra, monedaEmpresa);

        return await SuccedResponseAsync(request);
    }

    /// <summary>
    /// The arguments are positional. The two currency codes and the two decimal counts come first,
    /// with the document currency before the company currency. Nine amount pairs follow, each
    /// giving the AmbDivisa value before its plain counterpart: gross, ports, two discounts, bases,
    /// IVA, recàrrec, IRPF and total. If the company currency was not found, its decimal count
    /// falls back to 2. The document currency's decimal count is read from the Moneda navigation.
    /// </summary>
    private static DocumentImportsReq GetRequest(Domain.Entities.ComandaCompra comandaCompra, Moneda? monedaEmpresa) => new(comandaCompra.CodiMoneda, comandaCompra.Empresa.CodiMoneda, comandaCompra.Moneda.DecimalImport, monedaEmpresa?.DecimalImport ?? 2, comandaCompra.ImportBrutAmbDivisa, comandaCompra.ImportBrut, comandaCompra.PortsAmbDivisa, comandaCompra.ImportPorts, comandaCompra.DescompteEspecialAmbDivisa, comandaCompra.TotalDescompteEspecial, comandaCompra.DescompteProntoPagoAmbDivisa, comandaCompra.TotalDescompteProntoPago, comandaCompra.SumaBasesAmbDivisa, comandaCompra.SumaBases, comandaCompra.SumaIvaAmbDivisa, comandaCompra.SumaIva, comandaCompra.SumaRecarrecAmbDivisa, comandaCompra.SumaRecarrec, comandaCompra.IrpfAmbDivisa, comandaCompra.ImportIrpf, comandaCompra.TotalAmbDivisa, comandaCompra.ImportTotal);

    /// <summary>
    /// Maps the numeric database result to a message key and localizes it.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
