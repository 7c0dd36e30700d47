/*
 * Builds the host's Autofac container on a database file of its own, for tests that share one
 * container per test class. TestDatabase reads the host's appsettings.json and points the default
 * connection string at a new temporary file. The host's services go into a ServiceCollection,
 * which is copied into Autofac before the host's own registrations and a test NavigationManager
 * are added. Seeding needs the built container, so it runs last. Dispose releases the container
 * before the file is deleted.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.Host;

namespace MyApp.ComandesCompra.Tests;

/// <summary>
/// The container as the host builds it (its settings and registrations, a seeded database of its
/// own), with a navigation manager in place of Blazor's.
/// </summary>
public sealed class HostFixture : IDisposable
{
    private readonly TestDatabase _database = new();

    public IContainer Container { get; }

    public HostFixture()
    {
        var services = new ServiceCollection();
        // This must come before Populate, because Populate copies only the registrations that are
        // already in the collection.
        _database.AddHostServices(services);
        var builder = new ContainerBuilder();
        builder.Populate(services);
        builder.RegisterHost();
        // This comes after RegisterHost, and Autofac makes the last registration of a service its
        // default, so this navigation manager wins over any earlier one.
        builder.RegisterInstance(new TestNavigationManager()).As<NavigationManager>();
        Container = builder.Build();
        // Seeding resolves its services from the built container, so it can only run after Build.
        TestDatabase.Seed(new AutofacServiceProvider(Container));
    }

    public T Resolve<T>() where T : notnull => Container.Resolve<T>();

    public void Dispose()
    {
        // The container goes first so that its contexts close their connections before the file is
        // deleted. With Pooling=False, no pooled connection stays open on the file.
        Container.Dispose();
        _database.Dispose();
    }
}

/// <summary>The host's settings with a database file of the test's own.</summary>
public sealed class TestDatabase : IDisposable
{
    /// <summary>
    /// Each instance gets a fresh GUID, so no two fixtures or contexts share a file. The N format
    /// writes the GUID as 32 hex digits without hyphens.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"comandescompra-{Guid.NewGuid():N}.db");

    public void AddHostServices(IServiceCollection services)
    {
        var configuration = new ConfigurationBuilder()
            .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ConnectionStrings:Default"] = $"Data Source={_path};Pooling=False" })
            .Build();
        services.AddSingleton<IConfiguration>(configuration);
        services.AddHostServices(configuration, AppContext.BaseDirectory);
    }

    public static void Seed(IServiceProvider services) =>
        SeedData.EnsureDatabaseAsync(services, Path.Combine(AppContext.BaseDirectory, "seed.json")).GetAwaiter().GetResult();

    public void Dispose() => File.Delete(_path);
}

public sealed class TestNavigationManager : NavigationManager
{
    /// <summary>
    /// NavigationManager throws if Uri or BaseUri is read before Initialize, so both are set here
    /// to the localhost root.
    /// </summary>
    public TestNavigationManager() => Initialize("http://localhost/", "http://localhost/");

    protected override void NavigateToCore(string uri, NavigationOptions options) => Uri = ToAbsoluteUri(uri).ToString();
}
