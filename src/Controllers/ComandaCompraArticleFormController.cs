/*
 * Runs the popup form that adds, edits, clones or deletes one line of a purchase order.
 * InitFormAsync loads the article and VAT lists, gets the line model from the facade according to
 * the form action, and then watches the model's PropertyChanged so that any later edit sets
 * IsDirty. The combo handlers copy the picked article's or VAT type's values into the model.
 * Saving, deleting and closing all end in CloseFormAsync, which hides the popup and invokes the
 * callback passed to InitFormAsync. Closing with unsaved changes and deleting both wait for a
 * confirmation popup, which is shown through public flags.
 */
using System.ComponentModel;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Facades;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;
using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;

namespace MyApp.ComandesCompra.StdFormPlugin.Controllers;

/// <summary>
/// Form controller for one order line in its popup, modelled on ComandaCompraFormController. It
/// owns the edit model, the lookup lists and the popup flags, tracks unsaved changes through the
/// model's PropertyChanged, and tells the lines grid through OnFormIsClosing when the popup closes.
/// </summary>
public class ComandaCompraArticleFormController : IComandaCompraArticleFormController, IDisposable
{
    // Injected ************************************************************************
    private IAdsToastService _toastService { get; set; }
    private IComandaCompraArticleFormFacade _facade { get; set; }
    private IStringLocalizer<ComandesCompraTranslation> _trad { get; set; }
    // ******************************************************************************************

    // Local Data Sources ********************************************
    public IEnumerable<ArticleComandaCompraMinimalRes> ArticlesDataSource { get; private set; } = [];
    public IEnumerable<SerieLotMinimalRes> SerieLotsDataSource { get; private set; } = [];
    public List<TipusIvaMinimalRes> TipusIvasDataSource { get; private set; } = [];
    // *************************************************************************************

    public event Action? OnFormStateChanged;

    /// <summary>
    /// Decides what a save does: MODIFICAR updates the line in place, and any other action, ALTA or
    /// CLONAR, inserts it.
    /// </summary>
    private FormAction _formAction { get; set; }
    /// <summary>
    /// Set true by InitFormAsync and false only by CloseFormAsync; read through GetPopupVisible.
    /// </summary>
    private bool _isPopupVisible { get; set; }
    public bool IsLoadingForm { get; set; }
    public int ActiveTabIndex { get; set; }
    public bool ExpandGroups { get; set; } = true;
    public ComandaCompraArticleModel EditModel { get; set; }
    public ComandaCompraRootModel? RootModel { get; set; }
    public EventCallback OnFormIsClosing { get; set; }
    /// <summary>
    /// Set by any property change of the current EditModel once InitFormAsync has subscribed;
    /// cleared only by a successful save.
    /// </summary>
    public bool IsDirty { get; set; }
    public bool MostrarSortirPopupVisible { get; set; }
    public bool IsValidationFlyoutButtonVisible { get; set; }
    public bool IsValidationFlyoutOpen { get; set; }
    /// <summary>
    /// True only when an existing line is being edited, since a new or cloned line has nothing
    /// stored to delete.
    /// </summary>
    public bool IsEliminarModelButtonEnabled { get; set; }
    public bool MostrarEliminarModelPopupVisible { get; set; }

    private bool _disposed = false;

    public ComandaCompraArticleFormController(IAdsToastService toastService, IComandaCompraArticleFormFacade facade, IStringLocalizer<ComandesCompraTranslation> trad)
    {
        _toastService = toastService ?? throw new ArgumentNullException("ToastService not injected");
        _facade = facade ?? throw new ArgumentNullException("Facade not injected");
        _trad = trad ?? throw new ArgumentNullException("Trad not ijected");

        // An empty model lets bindings and GetSerieLotEnabled read EditModel before InitFormAsync
        // has loaded the real one.
        EditModel = new ComandaCompraArticleModel();
    }

    // Init Controller *********************************************
    public async Task InitFormAsync(ComandaCompraRootModel rootModel, FormAction formAction, ComandaCompraArticlePkeysReq pkeys, EventCallback onFormIsClosing)
    {
        RootModel = rootModel;
        // The callback is stored before any await, so the early close below can still notify the
        // grid when no model is loaded.
        OnFormIsClosing = onFormIsClosing;
        _formAction = formAction;
        _isPopupVisible = true;
        IsLoadingForm = true;

        ArticlesDataSource = await _facade.ArticleCmbDataAsync();
        TipusIvasDataSource = await _facade.TipusIvaCmbDataAsync();

        // A new line needs only the order's keys; edit and clone load the line the grid picked.
        ComandaCompraArticleModel? model = null;
        // Any other FormAction leaves model null and takes the close path below.
        if (formAction == FormAction.ALTA) model = await _facade.InitAltaModelAsync(rootModel.RootPkeysDto);
        if (formAction == FormAction.MODIFICAR) model = await _facade.InitModificarModelAsync(pkeys.KeyDoc, pkeys.Linia);
        if (formAction == FormAction.CLONAR) model = await _facade.InitClonarModelAsync(pkeys.KeyDoc, pkeys.Linia);

        // The facade passes on a null Data from a failed fetch; the popup then closes without
        // raising OnFormStateChanged.
        if (model is null)
        {
            await CloseFormAsync();
            return;
        }

        EditModel = model;
        // Subscribing only after the facade has filled the model keeps the loaded values from
        // counting as unsaved changes.
        EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
        // Lists the serial numbers or lots of the line's own article in the order's warehouse, so
        // an edited line shows its choices.
        SerieLotsDataSource = await _facade.SerieLotCmbDataAsync(EditModel.CodiArticle, rootModel.CodiMagatzem);
        IsEliminarModelButtonEnabled = formAction == FormAction.MODIFICAR;
        IsLoadingForm = false;
        OnFormStateChanged?.Invoke();
    }

    private void OnViewModelPropertyChangedEventHandler(object? sender, PropertyChangedEventArgs e)
    {
        IsDirty = true;
    }

    public bool GetPopupVisible() => _isPopupVisible;
    /// <summary>
    /// Always false, so GetSerieLotEnabled depends only on the article's serial type.
    /// </summary>
    public bool GetIsFormReadOnly() => false;
    /// <summary>
    /// Save is offered only after some property of EditModel has changed.
    /// </summary>
    public bool GetCanSave() => IsDirty;
    public bool GetDependentTabsVisible() => false;
    public bool GetTancarPopupVisible() => MostrarSortirPopupVisible;

    /// <summary>
    /// The serial number or lot is picked only for an article tracked by serial number or by lot.
    /// </summary>
    public bool GetSerieLotEnabled() => EditModel.CodiTipusSerial != TipusSerialEnum.Cap && !GetIsFormReadOnly();

    public string BuscarTrad(string trad) => _trad[trad];

    // Handlers Combos ********************************
    /// <summary>
    /// Picking an article fills the line's description, family, unit, serial type and price, and
    /// lists that article's serial numbers or lots in the order's warehouse.
    /// </summary>
    public async Task OnSelectedArticleEventHandlerAsync(ArticleComandaCompraMinimalRes article)
    {
        // A null article, as from clearing the combo, leaves the line's fields as they were.
        if (article is not null)
        {
            EditModel.Descripcio = article.NomArticle;
            EditModel.CodiFamilia = article.CodiFamilia;
            EditModel.CodiUnitatArticle = article.CodiUnitatArticle;
            EditModel.CodiTipusSerial = article.CodiTipusSerial;
            EditModel.PreuAmbDivisa = article.PreuCompra;
            // The old serial number or lot belongs to the previous article, so it is cleared
            // before the new article's list is loaded.
            EditModel.SerieLot = null;
            // RootModel is set by InitFormAsync, so this handler needs that call to have run
            // first.
            SerieLotsDataSource = await _facade.SerieLotCmbDataAsync(article.CodiArticle, RootModel!.CodiMagatzem);
        }
    }

    /// <summary>
    /// Picking a VAT type fills its VAT and surcharge percentages.
    /// </summary>
    public async Task OnSelectedTipusIvaEventHandlerAsync(TipusIvaMinimalRes tipusIva)
    {
        if (tipusIva is not null)
        {
            EditModel.PercentIva = tipusIva.PercentIva;
            EditModel.PercentRecarrec = tipusIva.PercentRecarrec;
        }
        await Task.CompletedTask;
    }

    public async Task OnDropDownArticleVisibleChangedAsync(bool value)
    {
        // The list is refetched each time the dropdown opens (value true); closing it does
        // nothing.
        if (value) ArticlesDataSource = await _facade.ArticleCmbDataAsync();
    }

    public async Task OnDropDownSerieLotVisibleChangedAsync(bool value)
    {
        // Uses the article now on the line, so the list follows an article picked since the form
        // opened.
        if (value) SerieLotsDataSource = await _facade.SerieLotCmbDataAsync(EditModel.CodiArticle, RootModel!.CodiMagatzem);
    }

    public async Task OnDropDownTipusIvaVisibleChangedAsync(bool value)
    {
        if (value) TipusIvasDataSource = await _facade.TipusIvaCmbDataAsync();
    }
    //**************************************************

    // Guardar ******************************************
    /// <summary>
    /// Saves a new or cloned line as a new one and an edited line in place; a saved line closes the popup.
    /// </summary>
    public async Task HandleValidSubmitAsync()
    {
        // With nothing changed, a submit does nothing and the popup stays open.
        if (!IsDirty) return;

        // Hides the validation flyout and its button left over from an earlier invalid submit.
        IsValidationFlyoutOpen = false;
        IsValidationFlyoutButtonVisible = false;

        Result<int> dbResult = _formAction == FormAction.MODIFICAR ? await ModificarModelHandlerAsync() : await AltaModelHandlerAsync();
        DisplayToast(dbResult);
        // On failure the toast shows the message and the popup stays open with IsDirty still true,
        // so the user can retry.
        if (dbResult.Succeeded)
        {
            // Cleared so that a later close request does not ask to discard changes that are
            // already saved.
            IsDirty = false;
            await CloseFormAsync();
        }
    }

    public async Task HandleInvalidSubmitAsync()
    {
        // Data -1 marks the failure; only the translated message reaches the user through the
        // toast.
        Result<int> result = await Result<int>.FailAsync(data: -1, message: _trad["Registre invàlid, revisa els camps!"]);
        DisplayToast(result);
        // Expanding the groups shows the fields that failed, and the flyout button lets the user
        // list the errors.
        ExpandGroups = true;
        IsValidationFlyoutButtonVisible = true;
    }

    /// <summary>
    /// Turns the facade's typed result into Result&lt;int&gt;: data 1 on success, default 0 on
    /// failure, carrying the first message or null when there is none.
    /// </summary>
    private async Task<Result<int>> AltaModelHandlerAsync()
    {
        var response = await _facade.AltaModelAsync(modelToAlta: EditModel);
        if (!response.Succeeded) return await Result<int>.FailAsync(default, response.Messages.FirstOrDefault());
        return await Result<int>.SuccessAsync(data: 1, message: response.Messages.FirstOrDefault());
    }

    private async Task<Result<int>> ModificarModelHandlerAsync()
    {
        var response = await _facade.ModificarModelAsync(modelToModificar: EditModel);
        if (!response.Succeeded) return await Result<int>.FailAsync(default, response.Messages.FirstOrDefault());
        return await Result<int>.SuccessAsync(data: 1, message: response.Messages.FirstOrDefault());
    }
    //**************************************************

    // Eliminar Model **********************************
    public async Task EliminarModelAsync()
    {
        // Only opens the confirmation; OnAcceptEliminarModelAsync does the delete.
        MostrarEliminarModelPopupVisible = true;
        await Task.CompletedTask;
    }

    public async Task OnAcceptEliminarModelAsync()
    {
        // The delete is keyed by the model's KeyDoc and Linia, so it applies to the stored line
        // and not to unsaved edits.
        var response = await _facade.EliminarModelAsync(modelToEliminar: EditModel);
        Result<int> result = response.Succeeded
            ? await Result<int>.SuccessAsync(data: 1, message: response.Messages.FirstOrDefault())
            : await Result<int>.FailAsync(default, response.Messages.FirstOrDefault());
        DisplayToast(result);
        // On failure the confirmation stays shown and the popup stays open.
        if (result.Succeeded)
        {
            MostrarEliminarModelPopupVisible = false;
            await CloseFormAsync();
        }
    }

    public async Task OnRejectEliminarModelAsync()
    {
        MostrarEliminarModelPopupVisible = false;
        await Task.CompletedTask;
    }
    //**************************************************

    // Tancar Formulari *********************************
    /// <summary>
    /// Closing the popup asks first when there are unsaved changes.
    /// </summary>
    public async Task PopupClosingAsync(PopupClosingEventArgs args) => await TancarFormAsync();

    public async Task TancarFormAsync()
    {
        // With unsaved changes the popup stays open and only the confirmation is shown;
        // OnAcceptTancarAsync or OnRejectTancarAsync settles it.
        if (IsDirty)
        {
            MostrarSortirPopupVisible = true;
            return;
        }
        await CloseFormAsync();
    }

    public async Task OnAcceptTancarAsync()
    {
        MostrarSortirPopupVisible = false;
        // Closes without saving; EditModel keeps its edits, and IsDirty stays true.
        await CloseFormAsync();
    }

    public async Task OnRejectTancarAsync()
    {
        MostrarSortirPopupVisible = false;
        await Task.CompletedTask;
    }

    /// <summary>
    /// Does not check IsDirty, so every caller that must ask first goes through TancarFormAsync.
    /// </summary>
    private async Task CloseFormAsync()
    {
        _isPopupVisible = false;
        IsLoadingForm = false;
        // Lets the owner, such as the lines grid, react to the popup closing, for example by
        // reloading.
        await OnFormIsClosing.InvokeAsync();
    }
    //**************************************************

    public void CanviarEstatGroups() => ExpandGroups = !ExpandGroups;
    public void CanviarEstatValidationFlyout() => IsValidationFlyoutOpen = !IsValidationFlyoutOpen;
    public void TancarValidationFlyout() => IsValidationFlyoutOpen = false;

    private void DisplayToast(Result<int> result)
    {
        var resultToastModel = new ResultToastModel(result);
        // ResultToastModel picks the description and toast level from the result's outcome.
        _toastService.ShowToast(message: resultToastModel.ResultDescription, level: resultToastModel.AdsToastLevel);
    }

    // IDispose Interface *****************************************
    ~ComandaCompraArticleFormController()
    {
        // The finalizer only marks the object disposed; the event handler is detached only through
        // an explicit Dispose call.
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing && EditModel is not null)
            {
                // Detaches from the model held now; a model that InitFormAsync replaced earlier is
                // not touched here.
                EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
            }
            _disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Dispose has done the cleanup, so the finalizer is no longer needed.
        GC.SuppressFinalize(this);
    }
}
