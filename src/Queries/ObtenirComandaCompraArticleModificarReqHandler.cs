/*
 * Loads one existing purchase order line and returns it as a model for editing. Handle runs
 * MainHandleAsync through the base's ExecuteHandlerAsync with ReadCommitted isolation, using the
 * delegate assigned in the constructor. MainHandleAsync filters the line set with a specification
 * built from the document key and line number. It then maps the first match with AutoMapper and
 * keeps every field, identifiers included. GetTranslation and LogError serve the base class for
 * database messages and logging.
 */
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ComandaCompraFeatures.Specifications;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Infrastructure;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.Domain.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace MyApp.ComandesCompra.StdFormPlugin.Queries
{
    /// <summary>
    /// The handler query servei per obtenir linea comanda de compra
    /// </summary>
    public class ObtenirComandaCompraArticleModificarReqHandler : SingleReqHandlerBase<ObtenirComandaCompraArticleModificarReq, ComandaCompraArticleModel>, IRequestHandler<ObtenirComandaCompraArticleModificarReq, Result<ComandaCompraArticleModel>>
    {

        #region Private Fields
        private ILogger<ObtenirComandaCompraArticleModificarReqHandler> _logger;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;
        private IMapper _mapper;
        #endregion
        #region Constructors
        public ObtenirComandaCompraArticleModificarReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ComandesCompraTranslation> trad,
            ILogger<ObtenirComandaCompraArticleModificarReqHandler> logger,
            IMapper mapper
        ) : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
            _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

            // The base reaches the query logic only through this delegate, which Handle passes to
            // ExecuteHandlerAsync.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirComandaCompraArticleModificarReqHandler);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Performs the core handling of the request. Only executes the internal code of the query.
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Result<ComandaCompraArticleModel>> Handle(
            ObtenirComandaCompraArticleModificarReq req,
            CancellationToken cancellationToken
        )
        {
            return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }


        /// <summary>
        /// Handler's main core
        /// </summary>
        /// <param name="req"></param>
        /// <param name="ctx"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Result<ComandaCompraArticleModel>> MainHandleAsync(
            ObtenirComandaCompraArticleModificarReq req,
            IDbCtxWrapper ctx,
            ITxWrapper tx,
            CancellationToken cancellationToken
        )
        {
            // The specification holds the match on KeyDoc and Linia, and its ToExpression result
            // becomes the Where filter of the query below.
            var SearchLineaComandaSpc = new GetComandaCompraArticleSpc(req.KeyDoc, req.Linia);

            //Creem objecte resposta
            ComandaCompraArticleModel? model = null;

            // FirstOrDefaultAsync observes the cancellation token and yields null when nothing
            // matches. Because there is no ordering, it takes whichever row comes first if the
            // filter ever matches more than one.
            var entitat = await ctx.Set<ComandaCompraArticle>().Where(SearchLineaComandaSpc.ToExpression()).FirstOrDefaultAsync(cancellationToken);
            
            // When no line matches, model stays null and is still passed to SuccedResponseAsync
            // rather than raising an error.
            if (entitat is not null)
            {
                //MODIFICAR
                model = _mapper.Map<ComandaCompraArticleModel>(entitat);
            }

            // The model keeps the stored Id and Linia as mapped, which ties an edit back to the
            // existing line, unlike the clone query that clears them.
            return await SuccedResponseAsync(model);
        }


        /// <summary>
        /// Maps a numeric database result to a message key with DbResultsMap, then localizes it
        /// through the purchase order translations.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];
        public override void LogError(Exception ex, string message)
        {
            _logger.LogError(ex, message);
        }
        #endregion

    }
}
