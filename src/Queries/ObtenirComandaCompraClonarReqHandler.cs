/*
 * Loads an existing purchase order by Id and returns it as a form model prepared as a new draft
 * copy. The order is read with its Proveidor, FormaPago, Magatzem, Creditor, Moneda and
 * ModalitatIva navigations included before AutoMapper maps it. Its identifying fields are then
 * cleared. Handle runs MainHandleAsync through the base ExecuteHandlerAsync with ReadCommitted
 * isolation. The ports code is rebuilt as a wrapper that carries its localized display text.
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
using System.ComponentModel.DataAnnotations;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Queries;

public class ObtenirComandaCompraClonarReqHandler : SingleReqHandlerBase<ObtenirComandaCompraClonarReq, ComandaCompraModel>, IRequestHandler<ObtenirComandaCompraClonarReq, Result<ComandaCompraModel>>
{
    private ILogger<ObtenirComandaCompraClonarReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IMapper _mapper;

    public ObtenirComandaCompraClonarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ComandesCompraTranslation> trad, ILogger<ObtenirComandaCompraClonarReqHandler> logger, IMapper mapper) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ObtenirComandaCompraClonarReqHandler);
    }

    public async Task<Result<ComandaCompraModel>> Handle(ObtenirComandaCompraClonarReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<ComandaCompraModel>> MainHandleAsync(ObtenirComandaCompraClonarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        // The model stays null when no order matches, and that null is still returned through
        // SuccedResponseAsync instead of a failure.
        ComandaCompraModel? model = null;

        // The Includes load the related entities in the same query, so those navigations are
        // populated when the entity is mapped.
        Domain.Entities.ComandaCompra? comandaCompra = await ctx.Set<Domain.Entities.ComandaCompra>()
            .Where(new GetComandaCompraPerIdSpc(req.Id).ToExpression())
            .Include(c => c.Proveidor)
            .Include(c => c.FormaPago)
            .Include(c => c.Magatzem)
            .Include(c => c.Creditor)
            .Include(c => c.Moneda)
            .Include(c => c.ModalitatIva)
            .FirstOrDefaultAsync(cancellationToken);
        if (comandaCompra is not null)
        {
            model = _mapper.Map<ComandaCompraModel>(comandaCompra);
            // Clearing Id, KeyDoc and CodiComanda and setting Estat to Esborrany leaves the copy
            // with no identity from the source order and marks it as a draft. All other mapped
            // values are kept.
            model.Id = Guid.Empty;
            model.KeyDoc = 0;
            model.CodiComanda = 0;
            model.Estat = EstatsDocumentEnum.Esborrany;
            model.Ports = GetPorts(comandaCompra);
        }

        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Walks the PortsEnum values lazily and returns the first wrapper whose Type equals CodiPorts,
    /// or null if none match. For example, if the second value matches, only two display texts are
    /// looked up. Each member it checks must carry a DisplayAttribute, because the null-forgiving
    /// access throws otherwise. A null Name becomes an empty localizer key.
    /// </summary>
    private PortTypeWrapper? GetPorts(Domain.Entities.ComandaCompra comandaCompra) => Enum.GetValues(typeof(PortsEnum)).OfType<PortsEnum>().Select(t => new PortTypeWrapper { Type = t, DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>()!.Name ?? string.Empty]! }).FirstOrDefault(c => c.Type == comandaCompra.CodiPorts);

    /// <summary>
    /// Maps the numeric database result to a message key and localizes it.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
