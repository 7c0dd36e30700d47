/*
 * Changes a purchase order header through MediatR. Handle sends MainHandleAsync to the base's
 * ExecuteHandlerAsync with ReadCommitted isolation. MainHandleAsync validates, loads the header
 * through GetComandaCompraSpc, copies the editable fields with ModificaComandaCompra, saves and
 * lets CommitOrRollbackAsync end the transaction. The fields are copied by hand rather than
 * mapped, so the request changes nothing beyond them.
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

namespace MyApp.ComandesCompra.StdFormPlugin.Commands.Modify;

/// <summary>
/// Handles the MediatR request that changes an order's header, in one transaction.
/// </summary>
internal class ModificarComandaCompraReqHandler : ModificarReqHandlerBase<ComandaCompra, ModificarComandaCompraReq, ModificarComandaCompraRes>, IRequestHandler<ModificarComandaCompraReq, Result<ModificarComandaCompraRes>>
{
    private readonly ILogger<ModificarComandaCompraReqHandler> _logger;
    private readonly IStringLocalizer<ComandesCompraTranslation> _myTrad;
    private readonly IValidator<ModificarComandaCompraReq> _validator;

    public ModificarComandaCompraReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ComandesCompraTranslation> trad,
        ILogger<ModificarComandaCompraReqHandler> logger,
        IValidator<ModificarComandaCompraReq> validator) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // Handle passes this delegate on to ExecuteHandlerAsync, so it must be set before any
        // request.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(ModificarComandaCompraReqHandler);
    }

    public async Task<Result<ModificarComandaCompraRes>> Handle(ModificarComandaCompraReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    /// <summary>
    /// An invalid request fails with -1 and an unknown order with 0, before anything is written.
    /// </summary>
    public async Task<Result<ModificarComandaCompraRes>> MainHandleAsync(ModificarComandaCompraReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult = await _validator.ValidateAsync(req, cancellationToken);
        if (!validationResult.IsValid)
        {
            return await FailedResponseAsync(-1);
        }

        // The filter comes from the specification for KeyDoc; no match gives null and the 0
        // failure.
        var registre = await ctx.Set<ComandaCompra>().Where(new GetComandaCompraSpc(req.KeyDoc).ToExpression()).FirstOrDefaultAsync(cancellationToken);
        if (registre is null)
        {
            return await FailedResponseAsync(0);
        }

        // Edits the tracked header in place; KeyDoc and the order's lines are left as they were.
        ModificaComandaCompra(registre, req);
        // Update marks all columns modified, so the fields ModificaComandaCompra does not touch
        // are written back with their loaded values.
        ctx.Update(registre);

        // The entry count from the save is kept in DbIResult for a failed response's ResultCode.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);
        return await CommitOrRollbackAsync(tx);
    }

    /// <summary>
    /// Copies seventeen header fields one by one, from the date down to the notes. A field added to
    /// the request is ignored until a line is added here, and every listed field is overwritten
    /// even when the request leaves it at its default.
    /// </summary>
    private static void ModificaComandaCompra(ComandaCompra registre, ModificarComandaCompraReq cmd)
    {
        registre.Data = cmd.Data;
        registre.CodiMagatzem = cmd.CodiMagatzem;
        registre.CodiProveidor = cmd.CodiProveidor;
        registre.Referencia = cmd.Referencia;
        registre.CodiMoneda = cmd.CodiMoneda;
        registre.CanviDivisa = cmd.CanviDivisa;
        registre.DataEntrega = cmd.DataEntrega;
        registre.DescompteEspecial = cmd.DescompteEspecial;
        registre.DescompteProntoPago = cmd.DescompteProntoPago;
        registre.RetencioIrpf = cmd.RetencioIrpf;
        registre.CodiFormaPago = cmd.CodiFormaPago;
        registre.CodiCreditor = cmd.CodiCreditor;
        registre.Bultos = cmd.Bultos;
        registre.CodiPorts = cmd.CodiPorts;
        registre.ImportPorts = cmd.ImportPorts;
        registre.CodiModalitatIva = cmd.CodiModalitatIva;
        registre.Notes = cmd.Notes;
    }

    /// <summary>
    /// Returns no Id or key, unlike the line handlers; the request already carries KeyDoc.
    /// </summary>
    public override ModificarComandaCompraRes CreateSuccedResponse(string message) => new()
    {
        ResultCode = 1,
        ResultMessage = message
    };

    public override ModificarComandaCompraRes CreateFailedResponse(string message) => new()
    {
        ResultCode = DbIResult,
        ResultMessage = message
    };

    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
}
