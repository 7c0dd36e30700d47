/*
 * Holds only a result code and message for IModificarRes, with the message starting as empty
 * unless an initializer replaces it.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public record ModificarComandaCompraRes : IModificarRes
{
   public ModificarComandaCompraRes() => ResultMessage = string.Empty;

   public int ResultCode { get; init; }
   public string? ResultMessage { get; init; }
}
