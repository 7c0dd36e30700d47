/*
 * Carries the values of one MediatR request, identified by KeyDoc and Linia, whose handler answers
 * with a Result wrapping ModificarComandaCompraArticleRes; the type holds data only.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

/// <summary>
/// Unlike the other request types here, this is a class rather than a record, so two instances with
/// equal values do not compare equal and no with expression is available for copying.
/// </summary>
public class ModificarComandaCompraArticleReq : IRequest<Result<ModificarComandaCompraArticleRes>>, IFeatureReq
{
    public int KeyDoc { get; init; }
    public int Linia { get; init; }
    public string CodiArticle { get; init; } = string.Empty;
    public string Descripcio { get; init; } = string.Empty;
    public string CodiFamilia { get; init; } = string.Empty;
    public string CodiUnitatArticle { get; init; } = string.Empty;
    public string NumSerieLot { get; init; } = string.Empty;
    public TipusSerialEnum CodiTipusSerial { get; init; }
    public decimal Quantitat1 { get; init; }
    public decimal Quantitat2 { get; init; }
    public decimal PreuAmbDivisa { get; init; }
    public decimal DescompteUnit { get; init; }
    public decimal PercentDescompte1 { get; init; }
    public decimal PercentDescompte2 { get; init; }
    public int CodiTipusIva { get; init; }
    public decimal PercentIva { get; init; }
    public decimal PercentRecarrec { get; init; }
    public string Observacio { get; init; } = string.Empty;
}
