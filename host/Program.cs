/*
 * Builds and runs the Blazor Server host with Autofac as its container: RegisterHost fills the
 * Autofac builder, AddHostServices fills the service collection, and Build joins both into one
 * provider.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using MyApp.BlazorComponents;
using MyApp.ComandesCompra.Host;
using MyApp.ComandesCompra.Host.Components;
using MyApp.ComandesCompra.StdFormPlugin;

var builder = WebApplication.CreateBuilder(args);
// The framework's scripts are served from the build's static web assets whatever the environment.
builder.WebHost.UseStaticWebAssets();
builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>(container => container.RegisterHost());
builder.Services.AddHostServices(builder.Configuration, builder.Environment.ContentRootPath);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

var app = builder.Build();
// Needs app.Services, so it comes after Build, and it finishes before Run, so requests meet a
// seeded database.
await SeedData.EnsureDatabaseAsync(app.Services, Path.Combine(app.Environment.ContentRootPath, "seed.json"));

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(PluginModule).Assembly, typeof(AdsGrid).Assembly);

app.Run();
