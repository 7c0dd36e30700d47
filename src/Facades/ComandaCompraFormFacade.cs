/*
 * Connects the purchase-order form to the application layer. It prepares models for create, edit
 * and clone screens, maps the form model with AutoMapper into create or update requests, and sends
 * those and the delete request through MediatR. It also serves combo-box lists and an exchange
 * rate from injected lookup services. Company-scoped calls read CodiEmpresa from the inherited
 * sessioDto, and the class's own fields hold only injected services.
 */
using AutoMapper;
using MyApp.Application.Features.ComandaCompraFeatures.Projections;
using MyApp.Application.Features.ComandaCompraFeatures.Services;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Services;
using MyApp.Application.Features.EnumFeatures.Services;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Services;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Services;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Services;
using MyApp.Application.Features.MonedaCanviFeatures.Projections;	
using MyApp.Application.Features.MonedaCanviFeatures.Services;	
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Services;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Services;
using MyApp.Application.Infrastructure.Auth;
using MyApp.ComandesCompra.StdFormPlugin.Builders;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Data.Projections;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using MyApp.Facade.UI;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace MyApp.ComandesCompra.StdFormPlugin.Facades;

public class ComandaCompraFormFacade :
    BaseFacade,
    IComandaCompraFormFacade
{
    /// <summary>
    /// Private auto-properties used as fields: each one is assigned once in the constructor, which
    /// throws on a null argument, so the null! defaults never outlive construction.
    /// </summary>
    private IMediator _mediator { get; set; } = null!;
    private IMapper _mapper { get; set; } = null!;
    private IObtenirComandesCompraSvc _obtenirComandesCompraSvc { get; set; } = null!;
    private IObtenirMagatzemsSvc _obtenirMagatzemsSvc { get; set; } = null!;
    private IObtenirProveidorsSvc _obtenirProveidorsSvc { get; set; } = null!;
    private IObtenirMonedesSvc _obtenirMonedesSvc { get; set; } = null!;	
    private IObtenirFormesPagamentSvc _obtenirFormaPagamentsSvc { get; set; } = null!;
    private IObtenirCreditorsSvc _obtenirCreditorsSvc { get; set; } = null!;
    private IObtenirEnumsSvc _obtenirEnumSvc { get; set; } = null!;
    private IObtenirModalitatsIvaSvc _obtenirModalitatsIvaSvc { get; set; } = null!;
    private IObtenirMonedaCanvisSvc _obtenirMonedesCanviSvc { get; set; } = null!;
    /// <summary>
    /// The base(...) call runs before this body, so provider, ctxAccessor and sessioInfoService
    /// reach BaseFacade before their null checks here; those three are only checked, not stored.
    /// </summary>
    public ComandaCompraFormFacade(
        IMediator mediator,
        IMapper mapper,
        IServiceProvider provider,
        IHttpContextAccessor ctxAccessor,
        ISessioInfoService sessioInfoService,
        IObtenirComandesCompraSvc obtenirComandesCompraSvc,
        IObtenirMagatzemsSvc obtenirMagatzemsSvc,
        IObtenirProveidorsSvc obtenirProveidorsSvc,
        IObtenirMonedesSvc obtenirMonedesSvc,
        IObtenirFormesPagamentSvc obtenirFormaPagamentsSvc,
        IObtenirCreditorsSvc obtenirCreditorsSvc,
        IObtenirEnumsSvc obtenirEnumSvc,
        IObtenirModalitatsIvaSvc obtenirModalitatsIvaSvc,
        IObtenirMonedaCanvisSvc obtenirMonedesCanviSvc) : base(provider, ctxAccessor, sessioInfoService)
    {
        _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        if (provider == null) throw new ArgumentNullException("ServiceProvider not injected!");
        if (ctxAccessor == null) throw new ArgumentNullException("HttpContextAccessor not injected!");
        if (sessioInfoService == null) throw new ArgumentNullException("SessioInfoService not injected!");

        _obtenirComandesCompraSvc = obtenirComandesCompraSvc ?? throw new ArgumentNullException("ComandesComrpaSvc not injected!");
        _obtenirMagatzemsSvc = obtenirMagatzemsSvc ?? throw new ArgumentNullException("MagatzemsSvc not injected!");
        _obtenirProveidorsSvc = obtenirProveidorsSvc ?? throw new ArgumentNullException("ProveidorsSvc not injected!");
        _obtenirMonedesSvc = obtenirMonedesSvc ?? throw new ArgumentNullException("MonedesSvc not injected!");
        _obtenirFormaPagamentsSvc = obtenirFormaPagamentsSvc ?? throw new ArgumentNullException("FormesPagoSvc not injected!");
        _obtenirCreditorsSvc = obtenirCreditorsSvc ?? throw new ArgumentNullException("CreditorsSvc not injected!");
        _obtenirEnumSvc = obtenirEnumSvc ?? throw new ArgumentNullException("EnumSvc not injected!");
        _obtenirModalitatsIvaSvc = obtenirModalitatsIvaSvc ?? throw new ArgumentNullException("ModalitatsIvaSvc not injected!");
        _obtenirMonedesCanviSvc = obtenirMonedesCanviSvc ?? throw new ArgumentNullException("CanvisMonedaSvc not injected!");
    }

    /// <summary>
    /// Scopes the existence check to the session's company, so an id belonging to another company
    /// is handled by the service under that company code, and its bool is returned unchanged.
    /// </summary>
    public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id)
    {
        int codiEmpresa = sessioDto.CodiEmpresa;
        return await _obtenirComandesCompraSvc.GetRegistreExisteixPerSessioAsync(codiEmpresa, id);
    }

    /// <summary>
    /// Fetches the magatzem with code 1 for the session company, then has the director fill the
    /// builder from company, channel, exercise, series and that magatzem. The builder must be
    /// assigned to the director before BuildDefault, and the model is read back from that same
    /// builder instance afterwards.
    /// </summary>
    public async Task<ComandaCompraModel> InitAltaModelAsync(int codiExercici, string codiSerie)
    {
        // Cerquem el magatzem
        int defCodiMagatzem = 1;
        MagatzemMinimalRes magatzem = await _obtenirMagatzemsSvc.GetMagatzemAsync(sessioDto.CodiEmpresa, defCodiMagatzem);

        var builder = new InitComandaCompraModelBuilder();
        ComandaCompraModelDirector director = new();
        director.Builder = builder;
        director.BuildDefault(sessioDto.CodiEmpresa, sessioDto.CodiCanal, codiExercici, codiSerie, magatzem);
        return builder.GetModel();
    }

    /// <summary>
    /// Loads the editable model through a MediatR request; the ! only silences the nullable
    /// warning, so a null Data reaches the caller as is.
    /// </summary>
    public async Task<ComandaCompraModel> InitModificarModelAsync(Guid id)
    {
        ObtenirComandaCompraModificarReq req = new()
        {
            Id = id,
        };
        var res = await _mediator.Send(req);
        return res.Data!;
    }

    /// <summary>
    /// Same pattern as InitModificarModelAsync, but with the clone request, so the returned model
    /// comes from the clone handler.
    /// </summary>
    public async Task<ComandaCompraModel> InitClonarModelAsync(Guid id)
    {
        ObtenirComandaCompraClonarReq req = new()
        {
            Id = id
        };
        var res = await _mediator.Send(req);
        return res.Data!;
    }

    /// <summary>
    /// Keyed by the integer KeyDoc rather than the Guid used by the edit and clone loaders; returns
    /// the handler's Data with the same null-forgiving pattern.
    /// </summary>
    public async  Task<DocumentImportsReq> GetImportsCapcaleraAsync(int keyDoc)
    {
        ObtenirComandaCompraImportsReq req = new()
        {
            KeyDoc = keyDoc
        };
        var res = await _mediator.Send(req);
        return res.Data!;
    }

    /// <summary>
    /// The whole form model is mapped into the create request, and the handler's Result is passed
    /// back unchanged so the caller sees its status and payload.
    /// </summary>
    public async Task<Result<AltaComandaCompraRes>> AltaModelAsync(ComandaCompraModel model)
    {
        var req = _mapper.Map<AltaComandaCompraReq>(model);
        return await _mediator.Send(req);
    }

    public async Task<Result<ModificarComandaCompraRes>> ModificarModelAsync(ComandaCompraModel model)
    {
        var req = _mapper.Map<ModificarComandaCompraReq>(model);
        return await _mediator.Send(req);
    }

    /// <summary>
    /// Only KeyDoc is taken from the model; every other field of the form is ignored for deletion.
    /// </summary>
    public async Task<Result<EliminarComandaCompraRes>> EliminarModelAsync(ComandaCompraModel model)
    {
        EliminarComandaCompraReq req = new()
        {
            KeyDoc = model.KeyDoc
        };
        return await _mediator.Send(req);
    }

    /// <summary>
    /// Warehouse, supplier and creditor lists are filtered by the session company code.
    /// </summary>
    public async Task<List<MagatzemMinimalRes>> MagatzemCmbDataAsync()
    {
        int codiEmpresa = sessioDto.CodiEmpresa;
        return await _obtenirMagatzemsSvc.GetMagatzemsPerEmpresaAsync(codiEmpresa);
    }

    public async Task<IEnumerable<ProveidorComandaCompraMinimalRes>> ProveidorCmbDataAsync()
    {
        int codiEmpresa = sessioDto.CodiEmpresa;
        return await _obtenirProveidorsSvc.GetProveidorsComandaCompraMinimalAsync(codiEmpresa);
    }

    /// <summary>
    /// Currencies, payment methods, port enum values and VAT modalities are fetched without any
    /// company code, so every company gets the same list.
    /// </summary>
    public async Task<List<MonedaMinimalRes>> MonedaCmbDataAsync()
    {
        return await _obtenirMonedesSvc.GetMonedesMinimalAsync();
    }

    public async Task<List<FormaPagoMinimalRes>> FormaPagoCmbDataAsync()
    {
        return await _obtenirFormaPagamentsSvc.GetFormesPagoMinimalAsync();
    }

    public async Task<IEnumerable<CreditorMinimalRes>> CreditorCmbDataAsync()
    {
        int codiEmpresa = sessioDto.CodiEmpresa;
        return await _obtenirCreditorsSvc.GetCreditorsMinimalPerEmpresaAsync(codiEmpresa);
    }

    public async Task<List<PortTypeWrapper>> PortEnumCmbDataAsync()
    {
        return await _obtenirEnumSvc.GetPortMinimalAsync();
    }

    public async Task<List<ModalitatIvaMinimalRes>> ModalitatIvaCmbDataAsync()
    {
        return await _obtenirModalitatsIvaSvc.GetModalitatsIvaMinimalAsync();
    }

    /// <summary>
    /// The exchange rate depends on both the session company and the given currency code; the
    /// service result is returned unchanged.
    /// </summary>
    public async Task<MonedaCanviMinimalRes> GetCanviDivisaSegonsEmpresaAsync(string codiMoneda)
    {
        int codiEmpresa = sessioDto.CodiEmpresa;
        return await _obtenirMonedesCanviSvc.GetMonedaCanviPerEmpresaAsync(codiEmpresa, codiMoneda);
    }

    /// <summary>
    /// Releases nothing; the injected services are not disposed here.
    /// </summary>
    public void Dispose() { }
}
