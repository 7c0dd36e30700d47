namespace MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

/// <summary>
/// Key of a purchase order line: the order's document key and the line number.
/// </summary>
public record ComandaCompraArticlePkeysReq
{
    public int KeyDoc { get; init; }
    public int Linia { get; init; }
}
