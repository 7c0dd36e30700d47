// Responses shared by the purchase order plug-ins; this plug-in imports the namespace and takes no type from it.
namespace MyApp.ComandesCompra.StdSharedPlugin.Data.Responses { }
