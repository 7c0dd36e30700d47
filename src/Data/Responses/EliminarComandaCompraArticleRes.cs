/*
 * Deletion result implementing IEliminarRes, holding only a numeric result code and a message
 * defaulting to empty.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

public record EliminarComandaCompraArticleRes : IEliminarRes
{
    public int ResultCode { get; init; }

    public string ResultMessage { get; init; } = string.Empty;
}
