/*
 * Supplies the line popup form with its models, lookups and writes. A new line model is built in
 * memory from the order's keys, while edit and clone fetch the stored line through MediatR
 * requests. Insert and update map the form model to their requests with AutoMapper, and delete
 * sends only the line's key pair. The article, serial or lot, and VAT type lists come straight
 * from three lookup services.
 */
using AutoMapper;
using MediatR;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ArticleFeatures.Services;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Services;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Services;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Facades;

/// <summary>
/// Facade behind the line popup form. Reads go to the lookup services and writes go through
/// MediatR, as in the order form's facade.
/// </summary>
public class ComandaCompraArticleFormFacade : IComandaCompraArticleFormFacade
{
    private readonly IMediator _mediator;
    private readonly IMapper _mapper;
    private readonly IObtenirArticlesSvc _obtenirArticlesSvc;
    private readonly IObtenirExistenciesSerieLotSvc _obtenirExistenciesSerieLotSvc;
    private readonly IObtenirTipusIvaSvc _obtenirTipusIvaSvc;

    public ComandaCompraArticleFormFacade(
        IMediator mediator,
        IMapper mapper,
        IObtenirArticlesSvc obtenirArticlesSvc,
        IObtenirExistenciesSerieLotSvc obtenirExistenciesSerieLotSvc,
        IObtenirTipusIvaSvc obtenirTipusIvaSvc)
    {
        _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        _obtenirArticlesSvc = obtenirArticlesSvc ?? throw new ArgumentNullException("ArticlesSvc not injected!");
        _obtenirExistenciesSerieLotSvc = obtenirExistenciesSerieLotSvc ?? throw new ArgumentNullException("ExistenciesSerieLotSvc not injected!");
        _obtenirTipusIvaSvc = obtenirTipusIvaSvc ?? throw new ArgumentNullException("TipusIvaSvc not injected!");
    }

    /// <summary>
    /// A new line belongs to the given order and starts empty.
    /// </summary>
    public Task<ComandaCompraArticleModel> InitAltaModelAsync(ComandaCompraPkeysReq rootPkeys)
    {
        // Only the order's KeyDoc is set; nothing is stored until AltaModelAsync sends the insert
        // request.
        var model = new ComandaCompraArticleModel { KeyDoc = rootPkeys.KeyDoc };
        model.SetIsNew();
        model.SetIsClean();
        return Task.FromResult(model);
    }

    public async Task<ComandaCompraArticleModel> InitModificarModelAsync(int keyDoc, int linia)
    {
        var res = await _mediator.Send(new ObtenirComandaCompraArticleModificarReq { KeyDoc = keyDoc, Linia = linia });
        // On a failed request Data may be null, and the controller then closes the popup instead
        // of showing a form.
        return res.Data!;
    }

    public async Task<ComandaCompraArticleModel> InitClonarModelAsync(int keyDoc, int linia)
    {
        var res = await _mediator.Send(new ObtenirComandaCompraArticleClonarReq { KeyDoc = keyDoc, Linia = linia });
        // The same null handling as for edit applies; the controller saves the result through the
        // insert path.
        return res.Data!;
    }

    public async Task<Result<AltaComandaCompraArticleRes>> AltaModelAsync(ComandaCompraArticleModel model)
    {
        // The ComandaCompraArticleModel-to-request map in the profile decides which fields reach
        // the request.
        return await _mediator.Send(_mapper.Map<AltaComandaCompraArticleReq>(model));
    }

    public async Task<Result<ModificarComandaCompraArticleRes>> ModificarModelAsync(ComandaCompraArticleModel model)
    {
        return await _mediator.Send(_mapper.Map<ModificarComandaCompraArticleReq>(model));
    }

    public async Task<Result<EliminarComandaCompraArticleRes>> EliminarModelAsync(ComandaCompraArticleModel model)
    {
        // Only KeyDoc and Linia are sent, so edits made to the model have no effect on the delete.
        return await _mediator.Send(new EliminarComandaCompraArticleReq { KeyDoc = model.KeyDoc, Linia = model.Linia });
    }

    public async Task<IEnumerable<ArticleComandaCompraMinimalRes>> ArticleCmbDataAsync()
    {
        return await _obtenirArticlesSvc.GetArticlesComandaCompraMinimalAsync();
    }

    public async Task<IEnumerable<SerieLotMinimalRes>> SerieLotCmbDataAsync(string codiArticle, int codiMagatzem)
    {
        // Lists only the serial numbers or lots of this article held in this warehouse.
        return await _obtenirExistenciesSerieLotSvc.GetSerieLotsMinimalAsync(codiArticle, codiMagatzem);
    }

    public async Task<List<TipusIvaMinimalRes>> TipusIvaCmbDataAsync()
    {
        return await _obtenirTipusIvaSvc.GetTipusIvaMinimalAsync();
    }
}
