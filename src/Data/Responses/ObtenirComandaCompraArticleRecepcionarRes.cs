/*
 * A mutable IDtoData with public setters that describes one line by KeyDoc and Linia. Beside the
 * item fields, it carries ordered, received and pending quantities in pairs suffixed 1 and 2.
 */
using MyApp.Application.Abstractions.Dtos;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public class ObtenirComandaCompraArticleRecepcionarRes : IDtoData
{
   public int KeyDoc { get; set; }
   public int Linia { get; set; }
   public string CodiArticle { get; set; } = string.Empty;
   public string Descripcio { get; set; } = string.Empty;
   public string CodiFamilia { get; set; } = string.Empty;
   public string CodiUnitatArticle { get; set; } = string.Empty;
   public Common.Enums.TipusSerialEnum CodiTipusSerial { get; set; }
   public string NumSerieLot { get; set; } = string.Empty;
   public decimal Quantitat1 { get; set; }
   public decimal Quantitat2 { get; set; }
   /// <summary>
   /// Each quantity is stored exactly as set, and nothing here derives the Pendent values from
   /// Quantitat and Recepcionat, so whoever fills the object keeps them consistent.
   /// </summary>
   public decimal Quantitat1Recepcionat { get; set; }
   public decimal Quantitat2Recepcionat { get; set; }
   public decimal Quantitat1Pendent { get; set; }
   public decimal Quantitat2Pendent { get; set; }
   /// <summary>
   /// A separate flag that is not computed from the pending quantities.
   /// </summary>
   public bool Recepcionat { get; set; }
}
