using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MyApp.ComandesCompra.Host;

namespace MyApp.ComandesCompra.Tests;

/// <summary>
/// A bUnit context whose service provider is the host's Autofac container, built as the host
/// builds it on a seeded database of the test's own; Blazor's services come from bUnit.
/// </summary>
public abstract class HostTestContext : BunitContext
{
    private readonly TestDatabase _database = new();

    protected HostTestContext()
    {
        _database.AddHostServices(Services);
        Services.UseServiceProviderFactory(new AutofacServiceProviderFactory(), builder => builder.RegisterHost());
        TestDatabase.Seed(Services);
    }

    protected T Resolve<T>() where T : notnull => Services.GetRequiredService<T>();

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) _database.Dispose();
    }
}
