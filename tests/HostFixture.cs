using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.Host;

namespace MyApp.ComandesCompra.Tests;

/// <summary>
/// The container as the host builds it (its settings and registrations, a seeded database of its
/// own), plus the navigation manager that Blazor gives the host.
/// </summary>
public sealed class HostFixture : IDisposable
{
    private readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"comandescompra-{Guid.NewGuid():N}.db");

    public IContainer Container { get; }
    public TestNavigationManager Navigation { get; } = new();

    public HostFixture() : this(null) { }

    internal HostFixture(Action<ContainerBuilder>? extra)
    {
        var configuration = new ConfigurationBuilder()
            .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ConnectionStrings:Default"] = $"Data Source={_dbPath};Pooling=False" })
            .Build();
        var services = new ServiceCollection();
        services.AddSingleton<IConfiguration>(configuration);
        services.AddHostServices(configuration, AppContext.BaseDirectory);
        var builder = new ContainerBuilder();
        builder.Populate(services);
        builder.RegisterHost();
        builder.RegisterInstance(Navigation).As<NavigationManager>();
        extra?.Invoke(builder);
        Container = builder.Build();
        SeedData.EnsureDatabaseAsync(new AutofacServiceProvider(Container), Path.Combine(AppContext.BaseDirectory, "seed.json")).GetAwaiter().GetResult();
    }

    public T Resolve<T>() where T : notnull => Container.Resolve<T>();

    public void Dispose()
    {
        Container.Dispose();
        File.Delete(_dbPath);
    }
}

public sealed class TestNavigationManager : NavigationManager
{
    public TestNavigationManager() => Initialize("http://localhost/", "http://localhost/");

    protected override void NavigateToCore(string uri, NavigationOptions options) => Uri = ToAbsoluteUri(uri).ToString();
}
