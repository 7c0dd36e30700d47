/*
 * Reports the outcome of a change through IModificarRes: a result code and message, plus an Id and
 * an optional PkeysReq.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public record ModificarComandaCompraArticleRes : IModificarRes
{
   /// <summary>
   /// The constructor sets an empty message, but an object initializer runs afterwards and can
   /// still set null.
   /// </summary>
   public ModificarComandaCompraArticleRes() => ResultMessage = string.Empty;

   public Guid Id { get; init; }
   public ComandaCompraArticlePkeysReq? PkeysReq { get; init; }
   public int ResultCode { get; init; }
   public string? ResultMessage { get; init; }
}
