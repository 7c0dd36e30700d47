using Autofac;
using Autofac.Core;
using MyApp.ComandesCompra.StdFormPlugin;

namespace MyApp.ComandesCompra.Tests;

public class ContainerTests(HostFixture host) : IClassFixture<HostFixture>
{
    /// <summary>
    /// Built as the host builds it, the container resolves everything PluginModule registers from
    /// the plug-in: controllers, facades, validators, request handlers and the receipt service.
    /// </summary>
    [Fact]
    public void ResolvesEveryPluginRegistration()
    {
        var services = host.Container.ComponentRegistry.Registrations
            .Where(r => r.Activator.LimitType.Assembly == typeof(PluginModule).Assembly)
            .SelectMany(r => r.Services.OfType<TypedService>())
            .Select(s => s.ServiceType)
            .Distinct()
            .ToList();

        Assert.Contains(services, t => t.Name == "IComandaCompraArticleFormController");
        Assert.Contains(services, t => t.Name == "IComandaCompraArticleRecepcioFacade");
        Assert.Contains(services, t => t.Name == "IRecepcionarComandaCompraSvc");
        Assert.Equal(9, services.Count(t => t.Name.StartsWith("IValidator")));
        Assert.Equal(14, services.Count(t => t.Name.StartsWith("IRequestHandler")));
        using var scope = host.Container.BeginLifetimeScope();
        Assert.All(services, t => Assert.NotNull(scope.Resolve(t)));
    }
}
