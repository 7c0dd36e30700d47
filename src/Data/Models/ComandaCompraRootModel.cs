using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.Common.Enums;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Models;

/// <summary>
/// What the order's dependent views (lines, goods receipt) need of the order: its keys, date,
/// warehouse, state and the number formats of its currency.
/// </summary>
public class ComandaCompraRootModel
{
    public ComandaCompraPkeysReq RootPkeysDto { get; set; } = new();
    public DateTime Data { get; set; }
    public int CodiMagatzem { get; set; }
    public string DecimalPreu { get; set; } = string.Empty;
    public string DecimalImport { get; set; } = string.Empty;
    public EstatsDocumentEnum Estat { get; set; }
}
