/*
 * Defines a MediatR request whose handler answers with a Result wrapping
 * AltaComandaCompraArticleRes. As a record with init-only properties, it is filled once through an
 * object initializer and then compared by value.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Requests;

public record AltaComandaCompraArticleReq : IRequest<Result<AltaComandaCompraArticleRes>>, IFeatureReq
{
   public int KeyDoc { get; init; }
   /// <summary>
   /// String properties start as empty strings, so a handler reads "" rather than null for any
   /// field the sender leaves out.
   /// </summary>
   public string CodiArticle { get; init; } = string.Empty;
   public string Descripcio { get; init; } = string.Empty;
   public string CodiFamilia { get; init; } = string.Empty;
   public string CodiUnitatArticle { get; init; } = string.Empty;
   public string NumSerieLot { get; init; } = string.Empty;
   /// <summary>
   /// If left unset, this holds the enum's zero value, and the decimal and int properties hold 0.
   /// </summary>
   public Common.Enums.TipusSerialEnum CodiTipusSerial { get; init; }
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
