/*
 * Returns a code and message through IModificarRes, with the constructor starting the message as
 * empty unless an initializer overrides it.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public record RecepcionarComandaCompraArticleRes : IModificarRes
{
   public RecepcionarComandaCompraArticleRes() => ResultMessage = string.Empty;

   public int ResultCode { get; init; }
   public string? ResultMessage { get; init; }
}
