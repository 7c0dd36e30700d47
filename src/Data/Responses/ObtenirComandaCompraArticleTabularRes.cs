/*
 * A mutable IDtoData with public setters that describes one line by KeyDoc and Linia. It holds a
 * numeric price and line amount, each alongside a string version.
 */
using MyApp.Application.Abstractions.Dtos;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public class ObtenirComandaCompraArticleTabularRes : IDtoData
{
   public int KeyDoc { get; set; }
   public int Linia { get; set; }
   public string CodiArticle { get; set; } = string.Empty;
   public string Descripcio { get; set; } = string.Empty;
   public string CodiUnitatArticle { get; set; } = string.Empty;
   public decimal Quantitat2 { get; set; }
   public decimal Quantitat2Pendent { get; set; }
   public decimal PreuDivisa { get; set; }
   public decimal ImportLiniaDivisa { get; set; }
   /// <summary>
   /// The AmbMask strings are separate properties that are not formatted from PreuDivisa or
   /// ImportLiniaDivisa here, so each pair is filled independently.
   /// </summary>
   public string PreuDivisaAmbMask { get; set; } = string.Empty;
   public string ImportLiniaDivisaAmbMask { get; set; } = string.Empty;
}
