// Namespaces of the host's libraries that the plug-in's files import but take no type from. A
// namespace exists in a referenced library only through a type, so each holds an empty internal one.
namespace MyApp.Application.Common.Interfaces { internal static class NamespaceMarker { } }
namespace MyApp.Application.Features.ArticleFeatures.CommandsQueries { internal static class NamespaceMarker { } }
namespace MyApp.Application.Features.ComandaCompraFeatures.CommandsQueries { internal static class NamespaceMarker { } }
namespace MyApp.Application.Features.ComandaCompraFeatures.Projections { internal static class NamespaceMarker { } }
namespace MyApp.Application.Features.FormaPagoFeatures.CommandsQueries { internal static class NamespaceMarker { } }
namespace MyApp.Application.Features.MagatzemFeatures.CommandsQueries { internal static class NamespaceMarker { } }
namespace MyApp.Domain.Merges { internal static class NamespaceMarker { } }
namespace MyApp.Facade.UI.Abstractions.Model.Factures.Compres { internal static class NamespaceMarker { } }
namespace MyApp.Facade.UI.Abstractions.ViewService { internal static class NamespaceMarker { } }
namespace MyApp.CommonPlugin.Application.Features.ParametreFeatures.Projections { internal static class NamespaceMarker { } }
namespace MyApp.CommonPlugin.Facade.UI.Abstractions.Model.METAModels.METAObj { internal static class NamespaceMarker { } }
