/*
 * Immutable creation result implementing IAltaRes: the new Guid Id, the ComandaCompraPkeysReq keys
 * in PkeysDto, and a numeric result code with message.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public record AltaComandaCompraRes : IAltaRes
{
    public Guid Id { get; init; }
    public ComandaCompraPkeysReq PkeysDto { get; init; } = null!;
    public int ResultCode { get; init; }
    public string ResultMessage { get; init; } = string.Empty;
}
