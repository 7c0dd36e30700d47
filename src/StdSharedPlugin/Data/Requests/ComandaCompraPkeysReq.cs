namespace MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

/// <summary>
/// Key of a purchase order: its document key.
/// </summary>
public record ComandaCompraPkeysReq
{
    public int KeyDoc { get; init; }

    /// <summary>
    /// The key values that are set; empty for an order not stored yet.
    /// </summary>
    public object[] GetPksArray() => KeyDoc > 0 ? [KeyDoc] : [];
}
