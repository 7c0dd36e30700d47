using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace MyApp.ComandesCompra.Tests;

/// <summary>
/// A bUnit context whose services come from the container as the host builds it; the controllers
/// get bUnit's navigation manager, as the host's get Blazor's.
/// </summary>
public abstract class HostTestContext : BunitContext
{
    protected HostFixture Host { get; }

    protected HostTestContext()
    {
        Host = new HostFixture(b => b.Register(_ => Services.GetRequiredService<NavigationManager>()).As<NavigationManager>());
        Services.AddFallbackServiceProvider(new AutofacServiceProvider(Host.Container));
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) Host.Dispose();
    }
}
