/*
 * Loads one purchase order line by its document key and line number and turns it into a model
 * meant as the starting point for a new line. Handle passes the request to the base class's
 * ExecuteHandlerAsync with ReadCommitted isolation, and that call runs MainHandleAsync through the
 * delegate set in the constructor. MainHandleAsync maps the entity with AutoMapper and blanks its
 * identifiers. GetTranslation and LogError are the overrides the base uses for localized database
 * messages and error logging.
 */
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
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


namespace MyApp.ComandesCompra.StdFormPlugin.Queries
{

    /// <summary>
    /// The handler query servei per obtenir linia comanda de compra existent per poder clonar
    /// </summary>
    public class ObtenirComandaCompraArticleClonarReqHandler : SingleReqHandlerBase<ObtenirComandaCompraArticleClonarReq, ComandaCompraArticleModel>, IRequestHandler<ObtenirComandaCompraArticleClonarReq, Result<ComandaCompraArticleModel>>
    {

        #region Private Fields
        private ILogger<ObtenirComandaCompraArticleClonarReqHandler> _logger;
        private IStringLocalizer<ComandesCompraTranslation> _myTrad;
        private IMapper _mapper;
        #endregion
        #region Constructors
        public ObtenirComandaCompraArticleClonarReqHandler(
            IDbCtxWrapperFactory dbCtxWrapperFactory,
            IStringLocalizer<ComandesCompraTranslation> trad,
            ILogger<ObtenirComandaCompraArticleClonarReqHandler> logger,
            IMapper mapper
        ) : base(dbCtxWrapperFactory)
        {
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
            _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

            // Handle passes this delegate to ExecuteHandlerAsync, so it has to be assigned before
            // any request is handled; MethodInvoker gives the base the handler's name.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirComandaCompraArticleClonarReqHandler);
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
            ObtenirComandaCompraArticleClonarReq req,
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
            ObtenirComandaCompraArticleClonarReq req,
            IDbCtxWrapper ctx,
            ITxWrapper tx,
            CancellationToken cancellationToken
        )
        {
            //Creem objecte resposta
            ComandaCompraArticleModel? model = null;

            // FindAsync looks up by primary key values, so the array order, KeyDoc then Linia, has
            // to match the key order of ComandaCompraArticle.
            var entitat = await ctx.FindAsync<ComandaCompraArticle>(new object[] { req.KeyDoc, req.Linia });
            
            // A missing line is not treated as an error here: model stays null and still goes to
            // SuccedResponseAsync.
            if (entitat is not null)
            {
                //CLONAR
                model = _mapper.Map<ComandaCompraArticleModel>(entitat);
                // Clearing Id and Linia keeps every other mapped value but drops the source line's
                // identity, so the copy no longer refers to the existing line.
                model.Id = Guid.Empty;
                model.Linia = 0;
            }

            return await SuccedResponseAsync(model);
        }


        /// <summary>
        /// Turns a numeric database result into a message key through DbResultsMap, then looks that
        /// key up in the purchase order translations.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];
        public override void LogError(Exception ex, string message)
        {
            _logger.LogError(ex, message);
        }
        #endregion

    }
}
