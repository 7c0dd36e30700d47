/*
 * Declares the popup form controller for one article line of a purchase order, tied to the order's
 * root model. InitFormAsync receives the root model, the form action, the line keys and a callback
 * for when the form closes. The controller then feeds the article, series/lot and VAT type combos,
 * and it reacts to selections and to drop-downs opening or closing.
 */
using DevExpress.XtraReports.UI;

using Microsoft.AspNetCore.Components;

using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

using System.Collections.Generic;


namespace MyApp.ComandesCompra.StdFormPlugin.Controllers
{
    public interface IComandaCompraArticleFormController : IPopupController, IBaseFormController<ComandaCompraArticleModel, ComandaCompraRootModel>, IGuardarFormController, IEliminarFormController
    {
        public Task InitFormAsync(ComandaCompraRootModel rootModel, FormAction formAction, ComandaCompraArticlePkeysReq pkeys, EventCallback onFormIsClosing);

        /// <summary>
        /// Reports whether the series/lot field is enabled; SerieLotsDataSource supplies the
        /// options that field offers.
        /// </summary>
        public bool GetSerieLotEnabled();

        public bool GetIsFormReadOnly();

        public IEnumerable<ArticleComandaCompraMinimalRes> ArticlesDataSource { get; }

        public IEnumerable<SerieLotMinimalRes> SerieLotsDataSource { get; }

        public List<TipusIvaMinimalRes> TipusIvasDataSource { get; }

        public Task OnSelectedArticleEventHandlerAsync(ArticleComandaCompraMinimalRes article);
        public Task OnSelectedTipusIvaEventHandlerAsync(TipusIvaMinimalRes tipusIva);

        Task OnDropDownArticleVisibleChangedAsync(bool value);
        Task OnDropDownSerieLotVisibleChangedAsync(bool value);
        Task OnDropDownTipusIvaVisibleChangedAsync(bool value);
    }
}
