// The form plug-in's own translations; the components import the namespace and take no type from it.
namespace MyApp.ComandesCompra.StdFormPlugin.App.Translations { }
