// Stand-in for the host's MyApp.BlazorServer.Abstractions.ViewControllers and
// MyApp.Facade.UI.Abstractions.Infrastructure: the contracts that the plug-in's views call on
// their controllers and that its controllers call on their facades.
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;

namespace MyApp.BlazorServer.Abstractions.ViewControllers
{
    /// <summary>A form over one model, with its groups, tabs, validation flyout and close confirmation.</summary>
    public interface IBaseFormController<TModel, TRootModel>
    {
        event Action? OnFormStateChanged;
        TModel EditModel { get; set; }
        TRootModel? RootModel { get; set; }
        bool IsLoadingForm { get; set; }
        int ActiveTabIndex { get; set; }
        bool ExpandGroups { get; set; }
        bool IsValidationFlyoutButtonVisible { get; set; }
        bool IsValidationFlyoutOpen { get; set; }
        string BuscarTrad(string trad);
        bool GetCanSave();
        bool GetDependentTabsVisible();
        bool GetTancarPopupVisible();
        void CanviarEstatGroups();
        void CanviarEstatValidationFlyout();
        void TancarValidationFlyout();
        Task TancarFormAsync();
        Task OnAcceptTancarAsync();
        Task OnRejectTancarAsync();
    }

    public interface IGuardarFormController
    {
        Task HandleValidSubmitAsync();
        Task HandleInvalidSubmitAsync();
    }

    public interface IEliminarFormController
    {
        bool IsEliminarModelButtonEnabled { get; set; }
        bool MostrarEliminarModelPopupVisible { get; set; }
        Task EliminarModelAsync();
        Task OnAcceptEliminarModelAsync();
        Task OnRejectEliminarModelAsync();
    }

    /// <summary>Printing: pick the type in a popup, then the report popup.</summary>
    public interface IBaseReportController
    {
        IList<TipusImpresioEnum> OpcionsImpresio { get; }
        TipusImpresioEnum OpcioImpresioSel { get; set; }
        bool IsMostrarReportValidationPopupVisible { get; set; }
        bool IsReportPopupVisible { get; set; }
        bool GetIsImprimirModelButtonEnabled();
        Task MostrarReportValidationPopupAsync();
        Task OnAcceptMostrarReportAsync();
        Task OnRejectMostrarReportAsync();
        Task OnTancarReportAsync();
    }

    /// <summary>A form shown in a popup.</summary>
    public interface IPopupController
    {
        bool GetPopupVisible();
        Task PopupClosingAsync(PopupClosingEventArgs args);
    }

    public interface IBaseGridController
    {
        event Action? OnStateChanged;
        EntityInstantFeedbackSource DataSource { get; set; }
        IGrid GridRef { get; set; }
        IReadOnlyList<string> KeyFieldNames { get; set; }
        bool IsLoadingGrid { get; set; }
        Task InitGridAsync();
        string BuscarTrad(string trad);
    }

    public interface IAltaGridController
    {
        bool CanAltaRecord();
        Task AltaModelAsync();
    }

    public interface IModificarGridController
    {
        bool CanModificarRecord();
        Task ModificarModelAsync(object model);
    }

    public interface IEliminarGridController
    {
        bool MostrarEliminarModelPopupVisible { get; set; }
        bool CanEliminarRecord();
        Task EliminarModelAsync(object model);
        Task OnAcceptEliminarModelAsync();
        Task OnRejectEliminarModelAsync();
    }

    public interface IClonarGridController
    {
        bool CanClonarRecord();
        Task ClonarModelAsync(object model);
    }

    /// <summary>A grid that opens a popup form for a new, edited or cloned row.</summary>
    public interface IShowPopupFormController
    {
        bool ShowPopupForm { get; set; }
        FormAction PopupFormAction { get; set; }
        Task PopupFormIsClosedAsync();
    }
}

namespace MyApp.Facade.UI.Abstractions.Infrastructure
{
    public interface IAltaFormFacade<TRes, TModel>
    {
        Task<Result<TRes>> AltaModelAsync(TModel modelToAlta);
    }

    public interface IModificarFormFacade<TRes, TModel>
    {
        Task<Result<TRes>> ModificarModelAsync(TModel modelToModificar);
    }

    public interface IEliminarFormFacade<TRes, TModel>
    {
        Task<Result<TRes>> EliminarModelAsync(TModel modelToEliminar);
    }
}
