using Autofac;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features;
using MyApp.Application.Infrastructure.Auth;
using MyApp.ComandesCompra.StdFormPlugin;
using MyApp.CommonPlugin;
using MyApp.Common.Services;
using MyApp.ReportPlugin.Abstractions;
using MyAppExt.Db.Contexts;

namespace MyApp.ComandesCompra.Host;

/// <summary>
/// The host's registrations, in one place for the host's start and the tests.
/// </summary>
public static class HostSetup
{
    /// <summary>
    /// Localization (its keys are the texts), the HttpContext accessor, logging and the SQLite
    /// context from ConnectionStrings:Default, a relative file taken from contentRoot.
    /// </summary>
    public static IServiceCollection AddHostServices(this IServiceCollection services, IConfiguration configuration, string contentRoot)
    {
        var connection = new SqliteConnectionStringBuilder(configuration.GetConnectionString("Default"));
        connection.DataSource = Path.Combine(contentRoot, connection.DataSource);
        services.AddLocalization();
        services.AddHttpContextAccessor();
        services.AddLogging();
        services.AddDbContextFactory<ExtendedAppDbContext>(o => o.UseSqlite(connection.ToString()).UseLazyLoadingProxies());
        return services;
    }

    /// <summary>
    /// The plug-in's module and the host services it needs: session, toasts, lookups and entity
    /// keys, and the report plug-in handed out through GenericPluginProvider.
    /// </summary>
    public static ContainerBuilder RegisterHost(this ContainerBuilder builder)
    {
        builder.RegisterModule<PluginModule>();
        builder.RegisterType<SessioInfoService>().As<ISessioInfoService>().InstancePerLifetimeScope();
        builder.RegisterType<AdsToastService>().As<IAdsToastService>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterAssemblyTypes(typeof(ConsultaSvc).Assembly).Where(t => t.Name.EndsWith("Svc")).AsImplementedInterfaces();
        builder.RegisterType<ComandaCompraReportPlugin>().As<IComandaCompraReportPlugin>();
        builder.RegisterGeneric(typeof(GenericPluginProvider<>)).AsSelf();
        return builder;
    }
}
