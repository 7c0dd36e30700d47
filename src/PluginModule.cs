/*
 * Loads the plugin's components into an Autofac container. It registers FluentValidation
 * validators for the model and request types, the form, grid and Recepcionar controllers, and the
 * Recepcionar service. It also adds the facade, AutoMapper, an application module bound to
 * ExtendedAppDbContext, and MediatR handlers. The explicit type registrations all use
 * InstancePerDependency, so every resolution creates a new instance. The assembly scans all read
 * the plugin's own assembly.
 */
namespace MyApp.ComandesCompra.StdFormPlugin
{
    using Autofac;
    using AutoMapper.Contrib.Autofac.DependencyInjection;
    using FluentValidation;
    using MediatR.Extensions.Autofac.DependencyInjection.Builder;
    using MyApp.ComandesCompra.StdFormPlugin.Controllers;
    using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
    using MyApp.ComandesCompra.StdFormPlugin.Data.Requests;
    using MyApp.ComandesCompra.StdFormPlugin.Services;
    using MyApp.ComandesCompra.StdFormPlugin.Validators;
    using MyApp.CompositionRoot.DependencyInjection;
    using MyApp.Facade.UI.Infrastructure.DependencyInjection;
    using MyAppExt.Db.Contexts;

    public sealed class PluginModule
        : Module
    {
        /// <summary>Override to add registrations to the container.</summary>
        /// <remarks>
        ///     Note that the ContainerBuilder parameter is unique to this module.
        /// </remarks>
        /// <param name="builder">
        ///     The builder through which components can be
        ///     registered.
        /// </param>
        protected override
        void Load(
            ContainerBuilder
                builder)
        {
            // Each validator is exposed only as its closed IValidator<T> interface, so consumers
            // must request that interface. Because As replaces the default self-registration,
            // resolving the concrete validator type fails. The discard drops the registration
            // builder, which is only needed while chaining the calls.
            _ =
                builder.RegisterType<ComandaCompraModelValidator>()
                    .As<IValidator<ComandaCompraModel>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<AltaComandaCompraReqValidator>()
                    .As<IValidator<AltaComandaCompraReq>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<ModificarComandaCompraReqValidator>()
                    .As<IValidator<ModificarComandaCompraReq>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<EliminarComandaCompraReqValidator>()
                    .As<IValidator<EliminarComandaCompraReq>>()
                    .InstancePerDependency();


            // The article validators follow the same pattern for the article model and for its
            // create, modify, delete and Recepcionar requests.
            _ =
                builder.RegisterType<ComandaCompraArticleModelValidator>()
                    .As<IValidator<ComandaCompraArticleModel>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<AltaComandaCompraArticleReqValidator>()
                    .As<IValidator<AltaComandaCompraArticleReq>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<ModificarComandaCompraArticleReqValidator>()
                    .As<IValidator<ModificarComandaCompraArticleReq>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<EliminarComandaCompraArticleReqValidator>()
                    .As<IValidator<EliminarComandaCompraArticleReq>>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<RecepcionarComandaCompraArticleReqValidator>()
                    .As<IValidator<RecepcionarComandaCompraArticleReq>>()
                    .InstancePerDependency();

            // Controllers are resolved through their interfaces and created fresh for every
            // dependency, so no two consumers share a controller's state.
            _ =
                builder.RegisterType<ComandaCompraFormController>()
                    .As<IComandaCompraFormController>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<ComandaCompraArticleGridController>()
                    .As<IComandaCompraArticleGridController>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<ComandaCompraArticleFormController>()
                    .As<IComandaCompraArticleFormController>()
                    .InstancePerDependency();

            _ =
                builder.RegisterType<ComandaCompraArticleRecepcioController>()
                    .As<IComandaCompraArticleRecepcioController>()
                    .InstancePerDependency();

            // In an Autofac Module, ThisAssembly is the assembly holding the module's concrete
            // type. Here that is the plugin assembly, so AddFacade, AutoMapper, the application
            // module and MediatR all scan the plugin itself.
            _ =
                builder.AddFacade(
                    ThisAssembly,
                    ThisAssembly);

            // Scans the plugin assembly for AutoMapper profiles and registers the mapper for
            // injection.
            _ =
                builder.RegisterAutoMapper(
                    ThisAssembly);

            // The Recepcionar service is likewise bound to its interface and created anew on each
            // resolution.
            _ =
                builder.RegisterType<RecepcionarComandaCompraSvc>()
                    .As<IRecepcionarComandaCompraSvc>()
                    .InstancePerDependency();

            // Registre del mòdul de l'aplicació a l'àmbit Autofac
            _ =
                builder.RegisterModule(
                    new DotnetsvcsModule<ExtendedAppDbContext>(
                        ThisAssembly,
                        ThisAssembly));

            // Registre per al Mediator
            var mediatRConfiguration =
                MediatRConfigurationBuilder
                    .Create(ThisAssembly)
                    .WithAllOpenGenericHandlerTypesRegistered()
                    .Build();

            // The configuration built above scans this assembly for handlers, including open
            // generic handler types. RegisterMediatR adds those handlers and the mediator to the
            // container.
            _ =
                builder.RegisterMediatR(
                    mediatRConfiguration);
        }
    }
}
