/*
 * Handles the create request for a purchase order. Handle gives the base class MainHandleAsync and
 * the ReadCommitted isolation level; MainHandleAsync validates the request, builds a ComandaCompra
 * entity with a new Guid, adds and saves it, then commits or rolls back. The created entity is
 * kept in a field so the success response can report its Id and KeyDoc. Failed responses carry
 * DbIResult as their code, and GetTranslation turns a database result code into a localized
 * message.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

using FluentValidation;

using MediatR;

using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Domain.Entities;

using System.Data;

namespace MyApp.ComandesCompra.StdFormPlugin.Commands.Add
{
    internal class AltaComandaCompraReqHandler : AltaReqHandlerBase<ComandaCompra, AltaComandaCompraReq, AltaComandaCompraRes>, IRequestHandler<AltaComandaCompraReq, Result<AltaComandaCompraRes>>
    {
        ILogger<AltaComandaCompraReqHandler> _logger;
        IStringLocalizer<ComandesCompraTranslation> _myTrad;
        IValidator<AltaComandaCompraReq> _validator;


        #region Domain Entities
        /// <summary>
        /// Set by MainHandleAsync and read later by CreateSuccedResponse. While it is null, the
        /// response falls back to Guid.Empty and KeyDoc 0.
        /// </summary>
        private ComandaCompra? registre = null;
        #endregion

        public AltaComandaCompraReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ComandesCompraTranslation> trad,
            ILogger<AltaComandaCompraReqHandler> logger,
            IValidator<AltaComandaCompraReq> validator) : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
            _validator = validator ?? throw new ArgumentNullException("Validator not injected!");

            // Handle passes this delegate to ExecuteHandlerAsync, so it must be assigned here
            // before any request is handled.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = "AltaComandaCompraReqHandler";
        }

        public async Task<Result<AltaComandaCompraRes>> Handle(AltaComandaCompraReq req, CancellationToken cancellationToken)
        {
            // ReadCommitted is the isolation level handed to the base runner, together with the
            // delegate set in the constructor.
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate!, cancellationToken);
        }

        public async Task<Result<AltaComandaCompraRes>> MainHandleAsync(AltaComandaCompraReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // An invalid request ends here with FailedResponseAsync(-1), before anything is added
            // or saved, so no entity is created.
            var validationResult = await _validator.ValidateAsync(req);
            if (!validationResult.IsValid)
            {
                return await FailedResponseAsync(-1);
            }

            registre = CreateComandaCompra(req);
            await ctx.AddAsync(registre, CancellationToken.None);

            // The save result is stored in DbIResult, which is the value CreateFailedResponse
            // reports as ResultCode when the outcome is a failure.
            DbIResult = await ctx.SaveChangesAsync(cancellationToken);
            return await CommitOrRollbackAsync(tx);
        }

        /// <summary>
        /// Creacio entitat per la seva creacio a BD
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns>Retorna l'entitat preparada per crear</returns>
        private ComandaCompra CreateComandaCompra(AltaComandaCompraReq cmd) =>
            new(
                id: Guid.NewGuid(),
                codiEmpresa: cmd.CodiEmpresa,
                codiCanal: cmd.CodiCanal,
                codiSerie: cmd.CodiSerie,
                codiExercici: cmd.CodiExercici,
                data: cmd.Data,
                codiMagatzem: cmd.CodiMagatzem,
                codiProveidor: cmd.CodiProveidor,
                referencia: cmd.Referencia,
                codiMoneda: cmd.CodiMoneda,
                canviDivisa: cmd.CanviDivisa,
                dataEntrega: cmd.DataEntrega,
                descompteEspecial: cmd.DescompteEspecial,
                descompteProntoPago: cmd.DescompteProntoPago,
                retencioIrpf: cmd.RetencioIrpf,
                codiFormaPago: cmd.CodiFormaPago,
                codiCreditor: cmd.CodiCreditor,
                bultos: cmd.Bultos,
                codiPorts: cmd.CodiPorts,
                importPorts: cmd.ImportPorts,
                codiModalitatIva: cmd.CodiModalitatIva,
                notes: cmd.Notes
                );


        /// <summary>
        /// CreateComandaCompra does not pass KeyDoc, so it is read back from the entity here after
        /// the save. ResultCode 1 marks success.
        /// </summary>
        public override AltaComandaCompraRes CreateSuccedResponse(string message) =>
                 new AltaComandaCompraRes()
                 {
                     ResultCode = 1,
                     ResultMessage = message,
                     Id = registre != null ? registre.Id : Guid.Empty,
                     PkeysDto = new()
                     {
                         KeyDoc = registre != null ? registre.KeyDoc : 0
                     }
                 };


        public override AltaComandaCompraRes CreateFailedResponse(string message) =>
                 new AltaComandaCompraRes()
                 {
                     ResultCode = DbIResult,
                     ResultMessage = message,

                 };

        /// <summary>
        /// Maps the numeric database result through DbResultsMap to a message key, then looks that
        /// key up in the purchase order translations.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

        public override void LogError(Exception ex, string message) => _logger.LogError(ex, message);
    }
}
