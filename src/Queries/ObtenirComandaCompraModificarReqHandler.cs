/*
 * Loads an existing purchase order by Id and maps it into the form model for editing. The model
 * keeps the order's identity and gains the line count and the ports wrapper. Handle runs
 * MainHandleAsync through the base ExecuteHandlerAsync with ReadCommitted isolation, using the
 * delegate set in the constructor. When no order matches, the model stays null and is still
 * returned as a success.
 */
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.Domain.Entities;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Extensions;
using MyApp.Common.Enums;
using System.ComponentModel.DataAnnotations;

namespace MyApp.ComandesCompra.StdFormPlugin.Queries;

public class ObtenirComandaCompraModificarReqHandler : SingleReqHandlerBase<ObtenirComandaCompraModificarReq, ComandaCompraModel>, IRequestHandler<ObtenirComandaCompraModificarReq, Result<ComandaCompraModel>>
{
    private ILogger<ObtenirComandaCompraModificarReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IMapper _mapper;

    public ObtenirComandaCompraModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ComandesCompraTranslation> trad, ILogger<ObtenirComandaCompraModificarReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirComandaCompraModificarReqHandler);
    }

    public async Task<Result<ComandaCompraModel>> Handle(ObtenirComandaCompraModificarReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ComandaCompraModel>> MainHandleAsync(ObtenirComandaCompraModificarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        ComandaCompraModel? model = null;

        // The query has no Includes, so any navigation read after this point has whatever content
        // it holds when accessed.
        Domain.Entities.ComandaCompra? comandaCompra = await ctx.Set<Domain.Entities.ComandaCompra>()
            .Where(new GetComandaCompraPerIdSpc(req.Id).ToExpression())
            .FirstOrDefaultAsync(cancellationToken);
        if (comandaCompra is not null)
        {
            model = _mapper.Map<ComandaCompraModel>(comandaCompra);
            // Linies is set after mapping, so it overrides any value the mapper wrote. It is the
            // number of entries the Articles navigation holds when it is accessed.
            model.Linies = comandaCompra.Articles.Count();
            model.Ports = GetPorts(comandaCompra);
        }

        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Lazily returns the first PortsEnum wrapper whose Type matches CodiPorts, with its localized
    /// DisplayAttribute name, or null when no value matches. A member without a DisplayAttribute
    /// throws at the null-forgiving access.
    /// </summary>
    private PortTypeWrapper? GetPorts(Domain.Entities.ComandaCompra comandaCompra) => Enum.GetValues(typeof(PortsEnum)).OfType<PortsEnum>().Select(t => new PortTypeWrapper { Type = t, DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>()!.Name ?? string.Empty]! }).FirstOrDefault(c => c.Type == comandaCompra.CodiPorts);

    /// <summary>
    /// Maps the numeric database result to a message key and localizes it.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
