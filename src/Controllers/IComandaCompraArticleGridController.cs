/*
 * Declares the grid controller that lists a purchase order's article lines, with add, modify,
 * delete, clone and popup-form capabilities from its base interfaces. PKeys and RootModel identify
 * the order the grid belongs to, and RefreshParentForm is a callback toward the owning header
 * form.
 */
using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;

using MyApp.Application.Features.ArticleFeatures.CommandsQueries;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;


namespace MyApp.ComandesCompra.StdFormPlugin.Controllers
{
    public interface IComandaCompraArticleGridController : IBaseGridController, IAltaGridController, IModificarGridController, IEliminarGridController, IClonarGridController, IShowPopupFormController
    {
        ComandaCompraArticlePkeysReq PKeys { get; set; }

        ComandaCompraRootModel RootModel { get; set; }
        EventCallback RefreshParentForm { get; set; }
    }
}
