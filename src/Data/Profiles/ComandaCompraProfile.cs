/*
 * Sets up the AutoMapper maps the form plug-in uses: entities to combo lookup items, entities to
 * the order and line form models, form models to insert and update requests, and line requests
 * back to the line entity. Most maps rely on matching property names.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Profiles;

/// <summary>
/// Maps entities to the form models (with their lookups), and the form models to the requests.
/// </summary>
public class ComandaCompraProfile : Profile
{
    public ComandaCompraProfile()
    {
        CreateMap<Magatzem, MagatzemMinimalRes>();
        CreateMap<Moneda, MonedaMinimalRes>();
        CreateMap<FormaPago, FormaPagoMinimalRes>();
        CreateMap<Creditor, CreditorMinimalRes>();
        CreateMap<ModalitatIva, ModalitatIvaMinimalRes>();
        // Ports is built from the supplier's CodiPorts value, with the Name of its
        // DisplayAttribute as the text the combo shows.
        CreateMap<Proveidor, ProveidorComandaCompraMinimalRes>()
            .ForMember(d => d.Ports, o => o.MapFrom(s => new PortTypeWrapper { Type = s.CodiPorts, DisplayText = s.CodiPorts.GetAttribute<DisplayAttribute>()!.Name! }));
        CreateMap<Article, ArticleComandaCompraMinimalRes>();
        CreateMap<TipusIva, TipusIvaMinimalRes>();

        // The handlers set Ports and Linies themselves.
        CreateMap<ComandaCompra, ComandaCompraModel>()
            .ForMember(d => d.Ports, o => o.Ignore())
            .ForMember(d => d.Linies, o => o.Ignore());
        CreateMap<ComandaCompraModel, AltaComandaCompraReq>();
        CreateMap<ComandaCompraModel, ModificarComandaCompraReq>();

        // An empty NumSerieLot becomes a null SerieLot, so the form shows no selection; otherwise
        // a lookup item is built from the line's article and its code.
        CreateMap<ComandaCompraArticle, ComandaCompraArticleModel>()
            .ForMember(d => d.SerieLot, o => o.MapFrom(s => s.NumSerieLot == string.Empty ? null : new SerieLotMinimalRes { CodiArticle = s.CodiArticle, CodiSerieLot = s.NumSerieLot }));
        // Reverse direction: the form model becomes the insert or update request, and each request
        // becomes the line entity.
        CreateMap<ComandaCompraArticleModel, AltaComandaCompraArticleReq>();
        CreateMap<ComandaCompraArticleModel, ModificarComandaCompraArticleReq>();
        CreateMap<AltaComandaCompraArticleReq, ComandaCompraArticle>();
        CreateMap<ModificarComandaCompraArticleReq, ComandaCompraArticle>();
    }
}
