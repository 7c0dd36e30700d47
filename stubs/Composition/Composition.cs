// Stand-in for the host's composition helpers: DotnetsvcsModule, AddFacade, BaseFacade, and the
// Autofac integrations of AutoMapper and MediatR (which hand on to the real AutoMapper and MediatR).
using System.Reflection;
using Autofac;
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;

namespace MyApp.CompositionRoot.DependencyInjection
{
    /// <summary>
    /// Registers the context wrapper factory over TCtx (from the IDbContextFactory the host adds),
    /// IProjectionFactory&lt;&gt;, and the projection classes (named *Proj) of the given assemblies.
    /// </summary>
    public class DotnetsvcsModule<TCtx>(params Assembly[] assemblies) : Autofac.Module where TCtx : DbContext
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DbCtxWrapperFactory<TCtx>>().As<IDbCtxWrapperFactory>().InstancePerDependency();
            builder.RegisterGeneric(typeof(ProjectionFactory<>)).As(typeof(IProjectionFactory<>)).InstancePerDependency();
            builder.RegisterAssemblyTypes(assemblies.Distinct().ToArray())
                .Where(t => t.Name.EndsWith("Proj")).AsImplementedInterfaces().InstancePerDependency();
        }
    }
}

namespace MyApp.Facade.UI.Infrastructure.DependencyInjection
{
    public static class FacadeRegistrationExtensions
    {
        /// <summary>Registers each facade class (named *Facade) of the assemblies as its interfaces.</summary>
        public static ContainerBuilder AddFacade(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            builder.RegisterAssemblyTypes(assemblies.Distinct().ToArray())
                .Where(t => t.Name.EndsWith("Facade")).AsImplementedInterfaces().InstancePerDependency();
            return builder;
        }
    }
}

namespace MyApp.Facade.UI
{
    /// <summary>Facade base: gives the current session.</summary>
    public abstract class BaseFacade(IServiceProvider provider, IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService)
    {
        protected SessioDto sessioDto { get; } = sessioInfoService.GetSessio();
    }
}

namespace AutoMapper.Contrib.Autofac.DependencyInjection
{
    public static class AutoMapperRegistrationExtensions
    {
        /// <summary>Registers IMapper configured with the Profiles of the assemblies.</summary>
        public static ContainerBuilder RegisterAutoMapper(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            builder.Register(_ => new MapperConfiguration(cfg => cfg.AddMaps(assemblies)))
                .As<IConfigurationProvider>().SingleInstance();
            builder.Register(c => c.Resolve<IConfigurationProvider>().CreateMapper()).As<IMapper>().SingleInstance();
            return builder;
        }
    }
}

namespace MediatR.Extensions.Autofac.DependencyInjection.Builder
{
    public sealed class MediatRConfiguration(Assembly[] assemblies, bool openGenericHandlers)
    {
        public Assembly[] Assemblies { get; } = assemblies;
        public bool OpenGenericHandlers { get; } = openGenericHandlers;
    }

    public sealed class MediatRConfigurationBuilder
    {
        private readonly Assembly[] _assemblies;
        private bool _openGenericHandlers;

        private MediatRConfigurationBuilder(Assembly[] assemblies) => _assemblies = assemblies;

        public static MediatRConfigurationBuilder Create(params Assembly[] assemblies) => new(assemblies);

        public MediatRConfigurationBuilder WithAllOpenGenericHandlerTypesRegistered()
        {
            _openGenericHandlers = true;
            return this;
        }

        public MediatRConfiguration Build() => new(_assemblies, _openGenericHandlers);
    }

    public static class MediatRRegistrationExtensions
    {
        /// <summary>Registers MediatR's IMediator and the request handlers of the configured assemblies.</summary>
        public static ContainerBuilder RegisterMediatR(this ContainerBuilder builder, MediatRConfiguration configuration)
        {
            builder.RegisterType<Mediator>().As<IMediator>().InstancePerLifetimeScope();
            builder.RegisterAssemblyTypes(configuration.Assemblies).AsClosedTypesOf(typeof(IRequestHandler<,>)).InstancePerDependency();
            if (configuration.OpenGenericHandlers)
                builder.RegisterAssemblyOpenGenericTypes(configuration.Assemblies).As(typeof(IRequestHandler<,>)).InstancePerDependency();
            return builder;
        }
    }
}
