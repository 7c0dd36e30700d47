/*
 * Immutable creation result carrying the new Guid Id, the ComandaCompraArticlePkeysReq keys and a
 * numeric result code with message, implementing IAltaRes.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public record AltaComandaCompraArticleRes : IAltaRes
{
    public Guid Id { get; init; }
    public ComandaCompraArticlePkeysReq PkeysReq { get; init; } = null!;
    public int ResultCode { get; init; }
    public string ResultMessage { get; init; } = string.Empty;
}
