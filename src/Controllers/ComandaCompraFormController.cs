/*
 * Drives a purchase-order edit form: it holds the order being edited, the dropdown lists, and a
 * set of boolean flags that the view reads to show popups, flyouts and buttons. InitFormAsync
 * loads every lookup list from the facade, builds the order for a new, modify or clone action, and
 * subscribes to its PropertyChanged so any edit marks the form dirty. RootModel is then rebuilt
 * from the order. Saving goes through HandleValidSubmitAsync, which inserts or updates through the
 * facade and shows a toast; only success clears the dirty flag. Close, delete and report are
 * two-step: one method raises a confirmation flag, and accept or reject methods act on it.
 */
using System.ComponentModel;
using System.Threading.Tasks;

using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components; //NavigationManager

using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.ComandesCompra.StdSharedPlugin.App.Translations;

using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.ComandesCompra.StdFormPlugin.Facades;

using MyApp.ComandesCompra.StdSharedPlugin.Data.Requests;

namespace MyApp.ComandesCompra.StdFormPlugin.Controllers;


using System.Collections.Generic;
using System.Linq; //IEnumerable.FirstOrDefault
using System.Threading.Tasks;
using System.Linq.Expressions;

using Microsoft.Extensions.Primitives;
using MyApp.Common.Data.Projections;           //DocumentImportsReq
using MyApp.BlazorServer.Abstractions.ViewControllers;

using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.MonedaCanviFeatures.Projections;

using MyApp.Common.Enums;      //PortTypeWrapper



/// <summary>
/// One instance holds the state of one open form. All flag changes made inside the class go through
/// SetUIFlags, and Dispose detaches the instance from the current EditModel.
/// </summary>
public class ComandaCompraFormController : IComandaCompraFormController, IBaseFormController<ComandaCompraModel, ComandaCompraRootModel>, IGuardarFormController, IEliminarFormController, IBaseReportController, IDisposable
{
    // Injected ************************************************************************
    private IAdsToastService _toastService { get; set; }
    /// <summary>
    /// All data access goes through the facade: lookup lists, building the order, insert, update,
    /// delete, header totals and exchange rates.
    /// </summary>
    private IComandaCompraFormFacade _facade { get; set; }
    /// <summary>
    /// Keyed by Catalan source strings; both BuscarTrad and the invalid-submit toast read through
    /// it.
    /// </summary>
    private IStringLocalizer<ComandesCompraTranslation> _trad { get; set; }
    private NavigationManager _navigationManager { get; set; }
    // ******************************************************************************************

    // Local Data Sources ********************************************
    public List<MyApp.Application.Features.MagatzemFeatures.Projections.MagatzemMinimalRes> MagatzemsDataSource { get; private set; } // Prefiltered to use (IdEmpresa)
    /// <summary>
    /// Each supplier item carries default currency, payment method, creditor, ports and VAT mode,
    /// which OnSelectedProveidorEventHandlerAsync copies into EditModel.
    /// </summary>
    public IEnumerable<MyApp.Application.Features.ProveidorFeatures.Projections.ProveidorComandaCompraMinimalRes> ProveidorsDataSource { get; private set; } // Prefiltered to use (IdEmpresa)
    public List<MyApp.Application.Features.MonedaFeatures.Projections.MonedaMinimalRes> MonedesDataSource { get; private set; } // Prefiltered to use (IdEmpresa)
    public List<MyApp.Application.Features.FormaPagoFeatures.Projections.FormaPagoMinimalRes> FormesPagoDataSource { get; private set; } // Prefiltered to use (IdEmpresa)
    public IEnumerable<MyApp.Application.Features.CreditorFeatures.Projections.CreditorMinimalRes> CreditorsDataSource { get; private set; } // Prefiltered to use (IdEmpresa)
    /// <summary>
    /// Holds enum wrappers rather than query projections, yet it is filled and refreshed through
    /// the facade like the other lists.
    /// </summary>
    public List<MyApp.Common.Enums.PortTypeWrapper> PortsEnumDataSource { get; private set; }
    public List<MyApp.Application.Features.ModalitatIvaFeatures.Projections.ModalitatIvaMinimalRes> ModIvesDataSource { get; private set; }  // Prefiltered to use (IdEmpresa)
    // *************************************************************************************

    // Controller Statics *************************************************************************
    public event Action? OnFormStateChanged;
    /// <summary>
    /// Expression-bodied, so each read builds a new two-item list; OpcioImpresioSel starts on its
    /// first item, Pdf.
    /// </summary>
    public IList<TipusImpresioEnum> OpcionsImpresio =>
        [
        TipusImpresioEnum.Pdf,
        TipusImpresioEnum.Etiqueta
        ];
    // *************************************************************************************



    // IFormController *****************************************************
    private FormAction _formAction { get; set; }
    /// <summary>
    /// Set to true only after MostrarImportsFlyoutAsync gets a non-null header from the facade, and
    /// set back to false by TancarImportsFlyoutAsync.
    /// </summary>
    public bool IsImportsFlyoutVisible { get; set; }

    /// <summary>
    /// Replaced on every open of the imports flyout, including with null when the facade finds
    /// nothing; closing the flyout leaves it as it is.
    /// </summary>
    public DocumentImportsReq? ImportsReq { get; set; }
    /// <summary>
    /// True while InitFormAsync loads the lists and the order. It becomes false once the order is
    /// assigned, or when CloseFormAsync runs.
    /// </summary>
    public bool IsLoadingForm { get; set; }
    /// <summary>
    /// Read and written only through the interface; no method here changes it.
    /// </summary>
    public int ActiveTabIndex { get; set; }
    /// <summary>
    /// Forced to true at the start of every init and on an invalid submit; CanviarEstatGroups flips
    /// it.
    /// </summary>
    public bool ExpandGroups { get; set; }

    /// <summary>
    /// The constructor gives it an empty instance, so the KeyDoc-based getters can read it before
    /// init finishes. Init and refresh replace it with the instance from the facade.
    /// </summary>
    public ComandaCompraModel EditModel { get; set; }
    // **********************************************************
    public ComandaCompraRootModel? RootModel { get; set; }

    /// <summary>
    /// Raised by TancarFormAsync only when the form is dirty; cleared by OnRejectTancarAsync and
    /// OnTancarReportAsync.
    /// </summary>
    public bool MostrarSortirPopupVisible { get; set; }

    public EventCallback OnFormIsClosing { get; set; } //not used

    /// <summary>
    /// Becomes visible after an invalid submit and is hidden again at the start of a valid submit.
    /// </summary>
    public bool IsValidationFlyoutButtonVisible { get; set; }
    /// <summary>
    /// CanviarEstatValidationFlyout flips it; TancarValidationFlyout and a valid submit force it to
    /// false.
    /// </summary>
    public bool IsValidationFlyoutOpen { get; set; }

    // Flyouts *********************************************************************************
    public bool IsDirty { get; set; }
    /// <summary>
    /// True only when the loaded order's state is Pendent. Any property edit sets it to false until
    /// the order is reloaded.
    /// </summary>
    public bool IsEliminarModelButtonEnabled { get; set; }
    /// <summary>
    /// Confirmation popup for delete. EliminarModelAsync opens it; reject closes it, and accept
    /// closes it only when the delete succeeds.
    /// </summary>
    public bool MostrarEliminarModelPopupVisible { get; set; }
    /// <summary>
    /// First step of printing. Accepting it hands over to IsReportPopupVisible, and rejecting it
    /// just closes it.
    /// </summary>
    public bool IsMostrarReportValidationPopupVisible { get; set; }
    public bool IsReportPopupVisible { get; set; }
    /// <summary>
    /// Chosen print format; it starts as Pdf, the first entry of OpcionsImpresio.
    /// </summary>
    public TipusImpresioEnum OpcioImpresioSel { get; set; }
    // *********************************************************************************

    private bool _disposed = false;
    // *************************************************************


    // Construcutors ***********************************************
    public ComandaCompraFormController(IAdsToastService toastService, IComandaCompraFormFacade facade, IStringLocalizer<ComandesCompraTranslation> trad, NavigationManager navigationManager) {
        // Each dependency is checked at construction, so a missing registration fails here instead
        // of at first use.
        _toastService = toastService ?? throw new ArgumentNullException("ToastService not injected");
        _facade = facade ?? throw new ArgumentNullException("Facade not injected");
        _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
        _navigationManager = navigationManager ?? throw new ArgumentNullException("NavigationManager not ijected");

        // A blank order until InitFormAsync replaces it; it has no PropertyChanged subscription,
        // so edits to it do not mark the form dirty.
        EditModel = new ComandaCompraModel();
        OpcioImpresioSel = TipusImpresioEnum.Pdf;
    }

    // *************************************************************


    // Init Controller *********************************************
    private void SetUIFlags(bool mostrarSortirPopupVisible, bool mostrarEliminarModelPopupVisible, bool isEliminarModelButtonEnabled, bool isDirty, bool expandGroups, bool isLoadingForm, bool isValidationFlyoutOpen, bool isValidationFlyoutButtonVisible, bool isImportsFlyoutVisible, bool isMostrarReportValidationPopupVisible, bool isReportPopupVisible) {
        // Assigns all eleven flags in one call. Callers pass the current property value for every
        // flag they leave alone, so a new flag needs a parameter here and an argument at every
        // call site. It only assigns values and does not raise OnFormStateChanged.
        MostrarSortirPopupVisible = mostrarSortirPopupVisible;
        MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
        IsEliminarModelButtonEnabled = isEliminarModelButtonEnabled;
        IsDirty = isDirty;
        ExpandGroups = expandGroups;
        IsLoadingForm = isLoadingForm;
        IsValidationFlyoutOpen = isValidationFlyoutOpen;
        IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
        IsImportsFlyoutVisible = isImportsFlyoutVisible;
        IsMostrarReportValidationPopupVisible = isMostrarReportValidationPopupVisible;
        IsReportPopupVisible = isReportPopupVisible;
    }

    // OnInitializedAsync *******************
    public bool GetIsFormReadOnly() {
        // The form is never read-only here, whatever the order's state.
        return false;
    }
    public bool GetCanSave() {
        // Save is enabled from the first tracked edit until a successful save resets IsDirty.
        return IsDirty;
    }

    public bool GetDependentTabsVisible() {
        // Dependent tabs show only for an existing order. New and cloned orders have none until
        // the insert path reinitialises them as MODIFICAR.
        return _formAction == FormAction.MODIFICAR; //preview of alta or clon of model (disabled gadgets)
    }

    public bool GetTancarPopupVisible() {
        return MostrarSortirPopupVisible;
    }
    public string SetejaToolbarTitle() {
        // The null-conditional means a null EditModel gives the translated label followed by an
        // empty code.
        return $"{BuscarTrad("Comanda de compra")}: {EditModel?.CodiComanda}";
    }
    //***************************************


    public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id) {
        //TratametVincle utilitzat per actualitzar la modificació per part d'un altre usuari del registre que s'está visualitzant.
        return await _facade.ValidaRegistreExisteixPerSessioAsync(id);
    }


    public bool GetIsRecepcionarEnabled() {
        // The order must be stored (KeyDoc above zero) and not yet received. For example, KeyDoc 0
        // gives false, and KeyDoc 12 in state Recepcionat also gives false.
        return (EditModel.KeyDoc > 0 && EditModel.Estat != EstatsDocumentEnum.Recepcionat);
    }

    public async Task InitFormAsync(FormAction formAction, Guid id, int codiExercici, string codiSerie) {
        // Stored first because GetDependentTabsVisible and HandleValidSubmitAsync branch on it for
        // the rest of the form's life.
        _formAction = formAction;
        //reinitialise UI flag
        SetUIFlags(
            mostrarSortirPopupVisible: MostrarSortirPopupVisible,
            mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
            isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
            isDirty: IsDirty,
            expandGroups: true,
            isLoadingForm: true,
            isValidationFlyoutOpen: IsValidationFlyoutOpen,
            isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
            isImportsFlyoutVisible: IsImportsFlyoutVisible,
            isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
            isReportPopupVisible: IsReportPopupVisible
        );

        // The seven lists load one after another, each awaited before the next, and all before the
        // order is built.
        MagatzemsDataSource = await _facade.MagatzemCmbDataAsync();
        ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
        MonedesDataSource = await _facade.MonedaCmbDataAsync();
        FormesPagoDataSource = await _facade.FormaPagoCmbDataAsync();
        CreditorsDataSource = await _facade.CreditorCmbDataAsync();
        PortsEnumDataSource = await _facade.PortEnumCmbDataAsync();
        ModIvesDataSource = await _facade.ModalitatIvaCmbDataAsync();

        ComandaCompraModel model = null;
        // At most one branch matches. Any other FormAction leaves model null, and the form falls
        // through to closing.
        if (formAction == FormAction.ALTA) model = await InitAltaModelAsync(codiExercici, codiSerie);
        if (formAction == FormAction.MODIFICAR) model = await InitModificarModelAsync(id);
        if (formAction == FormAction.CLONAR) model = await InitClonarModelAsync(id);

        if (model != null) { //pantalla de registre
            // Assigned before RefreshRootModel, because the root model copies its values from
            // EditModel.
            EditModel = model;
            RefreshRootModel();
            // Only loading is switched off; ExpandGroups keeps the true set at the start of init.
            SetUIFlags(
                        mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                        mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                        isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                        isDirty: IsDirty,
                        expandGroups: ExpandGroups,
                        isLoadingForm: false,
                        isValidationFlyoutOpen: IsValidationFlyoutOpen,
                        isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                        isImportsFlyoutVisible: IsImportsFlyoutVisible,
                        isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                        isReportPopupVisible: IsReportPopupVisible
                    );
        }
        else {
            // With no order (the facade returned null, or the action matched no branch), the form
            // goes back to the list without showing a record.
            await CloseFormAsync();
        }
    }

    public async Task RefreshFormAsync() { //Refresca el formulari des de el conreto id
        // Always reloads through the modify path by the current Id, whatever _formAction is.
        await RefreshModelModificatAsync(EditModel.Id);
    }


    private async Task<ComandaCompraModel?> InitAltaModelAsync(int codiExercici, string codiSerie) { //(vendria a ser el modificarModelAsync)

        // The facade builds the new order for the given fiscal year code and series.
        ComandaCompraModel? model = await _facade.InitAltaModelAsync(codiExercici, codiSerie);
        if (model is not null) {
            // Subscribing here means the first edit of any property marks the form dirty and
            // disables delete.
            model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
        }

        return model;
    }

    private async Task<ComandaCompraModel?> InitModificarModelAsync(Guid id) {

        var model = await _facade.InitModificarModelAsync(id);
        if (model is not null) {
            model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            // Computed from the stored state before any edit. For example, Pendent enables the
            // delete button and Recepcionat disables it.
            bool canEliminarModel = model.Estat == EstatsDocumentEnum.Pendent;

            SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: canEliminarModel,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
        }
        return model;
    }

    private async Task<ComandaCompraModel?> InitClonarModelAsync(Guid id) { //(vendria a ser el modificarModelAsync)

        // The facade builds a copy from the source id. HandleValidSubmitAsync treats CLONAR like
        // ALTA, so the copy is saved as a new order.
        ComandaCompraModel? model = await _facade.InitClonarModelAsync(id);
        if (model is not null) {
            model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
        }
        return model;
    }



    /// <summary>
    /// Reacts to any property change on the subscribed order. It marks the form dirty and disables
    /// delete until a reload recomputes that flag from the order's state.
    /// </summary>
    private async void OnViewModelPropertyChangedEventHandler(object sender, PropertyChangedEventArgs e) { //realment no cal el async
        SetUIFlags(
            mostrarSortirPopupVisible: MostrarSortirPopupVisible,
            mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
            isEliminarModelButtonEnabled: false,
            isDirty: true,
            expandGroups: ExpandGroups,
            isLoadingForm: IsLoadingForm,
            isValidationFlyoutOpen: IsValidationFlyoutOpen,
            isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
            isImportsFlyoutVisible: IsImportsFlyoutVisible,
            isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
            isReportPopupVisible: IsReportPopupVisible
        );
        await Task.CompletedTask;
    }

    private void RefreshRootModel() {

        // A new snapshot on each call: later edits to Data, CodiMagatzem or Estat reach it only at
        // the next init or refresh.
        RootModel = new ComandaCompraRootModel() {
            RootPkeysDto = new ComandaCompraPkeysReq {
                KeyDoc = EditModel.KeyDoc
            },
            Data = EditModel.Data,
            CodiMagatzem = EditModel.CodiMagatzem,
            //tooltips
            DecimalPreu = $"N{EditModel.Moneda?.DecimalPreu}", //format: "N0", //porta 0 decimals en comptes de "N2" (N=DECIMALES)
            DecimalImport = $"N{EditModel.Moneda?.DecimalImport}", //format: "N0", //porta 0 decimals en comptes de "N2" (N=DECIMALES)
            Estat = EditModel.Estat
        };
    }
    // ***********************************************************





    // Format Handlers ********************************************
    // Alta Handler ************************************************
    private async Task<Result<int>> AltaModelHandlerAsync() {
        var response = await _facade.AltaModelAsync(modelToAlta: EditModel);
        // On failure it passes the facade's first message on, and no navigation or reinit happens.
        if (!response.Succeeded) return await Result<int>.FailAsync(default, response.Messages.FirstOrDefault());

        // En alta, vaig a la pantalla de modificar per si vull afegir detalls ...
        _navigationManager.NavigateTo(uri: $"/comandacompra_form/{response.Data.Id}", forceLoad: false, replace: false);

        // Reinitialises as MODIFICAR with the new id, so _formAction switches and later saves
        // update instead of insert. The lists and the order are reloaded, and the dependent tabs
        // appear. The fiscal year and series are passed, but the modify branch reads only the id.
        await InitFormAsync(formAction: FormAction.MODIFICAR, id: response.Data.Id, codiExercici: EditModel.CodiExercici, codiSerie: EditModel.CodiSerie);

        // Data 1 only signals success; callers read Succeeded and the message.
        return await Result<int>.SuccessAsync(data: 1, message: response.Messages.FirstOrDefault());
    }

    // Modificar Handler *******************************************
    private async Task<Result<int>> ModificarModelHandlerAsync() {
        // Sends the whole edited order to the facade for update.
        var response = await _facade.ModificarModelAsync(modelToModificar: EditModel);
        if (!response.Succeeded) return await Result<int>.FailAsync(default, response.Messages.FirstOrDefault());

        return await Result<int>.SuccessAsync(data: 1, message: response.Messages.FirstOrDefault());
    }


    private async Task RefreshModelModificatAsync(Guid id) {

        // This replaces EditModel with a new instance and rebuilds the root model from it.
        // Handlers attached to the previous instance are not removed here. If the facade returns
        // null, EditModel becomes null and the flags and root model are left unchanged.
        EditModel = await _facade.InitModificarModelAsync(id);
        if (EditModel != null) {
            // Subscribes the newly returned instance, so edits to the reloaded order mark the form
            // dirty again.
            EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            RefreshRootModel();
            // Delete is re-enabled from the stored state after the reload, undoing the false set
            // by the edit handler.
            bool canEliminarModel = EditModel.Estat == EstatsDocumentEnum.Pendent;

            SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: canEliminarModel,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
        }
    }


    // **************************************************
    // Eliminar Handler
    // **************************************************
    private async Task<Result<int>> EliminarModelHandlerAsync() {
        // The facade receives the whole EditModel and decides from it what to delete.
        var response = await _facade.EliminarModelAsync(modelToEliminar: EditModel);
        if (!response.Succeeded) return await Result<int>.FailAsync(default, response.Messages.FirstOrDefault());

        return await Result<int>.SuccessAsync(data: 1, message: response.Messages.FirstOrDefault());
    }
    // **************************************************

    private void DisplayToast(Result<int> result) {
        // ResultToastModel turns the result into the text and severity level the toast service
        // shows.
        var resultToastModel = new ResultToastModel(result);
        _toastService.ShowToast(message: resultToastModel.ResultDescription, level: resultToastModel.AdsToastLevel);
    }

    /// <summary>
    /// Only the loading flag is reset; IsDirty and the popup flags keep their values as the view
    /// navigates away.
    /// </summary>
    private async Task CloseFormAsync() {
        //reset UI Flags
        SetUIFlags(
            mostrarSortirPopupVisible: MostrarSortirPopupVisible,
            mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
            isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
            isDirty: IsDirty,
            expandGroups: ExpandGroups,
            isLoadingForm: false,
            isValidationFlyoutOpen: IsValidationFlyoutOpen,
            isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
            isImportsFlyoutVisible: IsImportsFlyoutVisible,
            isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
            isReportPopupVisible: IsReportPopupVisible
        );

        // Client-side navigation to the list (forceLoad false) that adds a history entry (replace
        // false). The query asks the list to reload its settings.
        _navigationManager.NavigateTo("/comandescompra?reloadSettings=true", forceLoad: false, replace: false);

        await Task.CompletedTask;
    }
    public bool GetIsImprimirModelButtonEnabled() {
        // Printing needs a stored order; a new or cloned order still has KeyDoc 0.
        return EditModel.KeyDoc > 0;
    }
    public async Task OnTancarReportAsync() {
        // Hides both the report popup and the exit confirmation.
        SetUIFlags(
                mostrarSortirPopupVisible: false,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: false
            );
        await Task.CompletedTask;
    }

    public string BuscarTrad(string trad) {
        // Looks the text up by its Catalan source string. IStringLocalizer gives back the key
        // itself when no translation is found.
        return _trad[trad];
    }
    // ***************************************************

    // Flyout Imports **********************************
    public async Task MostrarImportsFlyoutAsync() {

        //Import caçalera
        ImportsReq = await _facade.GetImportsCapcaleraAsync(keyDoc: EditModel.KeyDoc);
        // When the facade returns null, ImportsReq is left null and the flyout stays closed.
        if (ImportsReq == null) return;

        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: true,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
    }

    public async Task TancarImportsFlyoutAsync() {
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: false,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
        await Task.CompletedTask;
    }
    //**************************************************

    public void CanviarEstatGroups() {
        // Flips the current value, so repeated calls alternate between expanded and collapsed.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: !ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );

    }

    public void CanviarEstatValidationFlyout() {
        // Flips whether the validation flyout is open; the button's visibility is left unchanged.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: !IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
    }

    public void TancarValidationFlyout() {
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: false,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
    }
    public async Task HandleValidSubmitAsync() {
        // An untouched form saves nothing and shows no toast.
        if (!IsDirty) return; //no facis res si no s'ha canviat res que guardar

        // The form passed validation, so the validation flyout closes and its button is hidden
        // before the save starts.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: false,
                isValidationFlyoutButtonVisible: false,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
        );

        Result<int> dbResult = new();
        // A clone has no stored row yet, so it takes the insert path together with a new order.
        if (_formAction == FormAction.ALTA || _formAction == FormAction.CLONAR) { //Alta de Model ___________________________________________________________                    
            dbResult = await AltaModelHandlerAsync();
        }
        else { //Modificar Model
            dbResult = await ModificarModelHandlerAsync();

            // Only a stored modify reloads the model from the facade, which replaces EditModel
            // and rebuilds the root model from the fresh data. After a failure the user's edits
            // stay in the form.
            if (dbResult.Succeeded) await RefreshModelModificatAsync(id: EditModel.Id);

        }
        // A toast is shown for both success and failure, with the facade's first message.
        DisplayToast(dbResult);
        if (dbResult.Succeeded) {
            // Only a successful save clears the dirty flag. Delete keeps what the reload set from
            // the order's state. After a failure the form stays dirty, so the user can retry or
            // gets the exit confirmation.
            SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: false,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
        }
    }

    // HandleInValidSubmit ***************************************
    public async Task HandleInvalidSubmitAsync() { //usually incorrect ValidationRules in Controller Settings
        // Builds a failed result only to reuse DisplayToast; the -1 is not read anywhere here.
        Result<int> result = await Result<int>.FailAsync(data: -1, message: _trad["Registre invàlid, revisa els camps!"]);
        DisplayToast(result);

        //Canviam estat de control de la validació
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: true,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: true,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
        );
    }
    //**************************************************

    // Eliminar Model **********************************
    public async Task EliminarModelAsync() {
        // Only opens the confirmation; nothing is deleted until OnAcceptEliminarModelAsync runs.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: true,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
        );
        await Task.CompletedTask;
    }

    public async Task OnAcceptEliminarModelAsync() {
        Result<int> result = await EliminarModelHandlerAsync();
        DisplayToast(result);
        // On failure the popup stays open and the toast shows the facade's message, so the user
        // can retry or reject.
        if (result.Succeeded) {
            SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: false,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );

            // After a successful delete, the form leaves for the list, since the order no longer
            // exists.
            await CloseFormAsync();
        }
    }

    public async Task OnRejectEliminarModelAsync() {
        // Closes the delete confirmation and leaves the order untouched.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: false,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
        await Task.CompletedTask;
    }
    //**************************************************

    // Tancar Formulario *********************************************
    /// <summary>
    /// Valida si el model s'ha modificat, si es així ho avisa per si vol canviar de pàgina ...
    /// </summary>        
    public async Task TancarFormAsync() {
        // With unsaved edits, the exit popup is raised instead of leaving; a clean form leaves at
        // once.
        if (IsDirty) {
            SetUIFlags(
                mostrarSortirPopupVisible: true,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
            await Task.CompletedTask;
        }
        else {
            await CloseFormAsync();
        }
    }
    public async Task OnAcceptTancarAsync() {
        // Accepting leaves without saving, so any unsaved edits are discarded.
        await CloseFormAsync();
    }
    public async Task OnRejectTancarAsync() {
        // Keeps the user on the form with the edits still in place and dirty.
        SetUIFlags(
                mostrarSortirPopupVisible: false,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: IsMostrarReportValidationPopupVisible,
                isReportPopupVisible: IsReportPopupVisible
            );
        await Task.CompletedTask;
    }
    //**************************************************

    // Mostrar PopupValidationReport ********************************
    public async Task MostrarReportValidationPopupAsync() {
        // Opens the first of the two print popups.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: true,
                isReportPopupVisible: IsReportPopupVisible
            );
        await Task.CompletedTask;
    }

    public async Task OnAcceptMostrarReportAsync() {
        // Hands over from the validation popup to the report popup in one flag update, so both are
        // never visible at once.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: false, //es tanca aquest report
                isReportPopupVisible: true //es mostra aquest report 
        );
        await Task.CompletedTask;
    }
    public async Task OnRejectMostrarReportAsync() {
        // Closes the first print popup without opening the report.
        SetUIFlags(
                mostrarSortirPopupVisible: MostrarSortirPopupVisible,
                mostrarEliminarModelPopupVisible: MostrarEliminarModelPopupVisible,
                isEliminarModelButtonEnabled: IsEliminarModelButtonEnabled,
                isDirty: IsDirty,
                expandGroups: ExpandGroups,
                isLoadingForm: IsLoadingForm,
                isValidationFlyoutOpen: IsValidationFlyoutOpen,
                isValidationFlyoutButtonVisible: IsValidationFlyoutButtonVisible,
                isImportsFlyoutVisible: IsImportsFlyoutVisible,
                isMostrarReportValidationPopupVisible: false,
                isReportPopupVisible: IsReportPopupVisible
            );
        await Task.CompletedTask;
    }
    //**************************************************

    // Handlers Combos ********************************
    public async Task OnSelectedProveidorEventHandlerAsync(ProveidorComandaCompraMinimalRes proveidor) {
        // A null selection leaves the order unchanged.
        if (proveidor is not null) {
            // Selecting a supplier overwrites currency, payment method, creditor, ports and VAT
            // mode with its defaults, replacing any values already chosen.
            EditModel.Proveidor = proveidor;
            EditModel.Moneda = proveidor.Moneda;
            EditModel.FormaPago = proveidor.FormaPago;
            EditModel.Creditor = proveidor.Creditor;
            EditModel.Ports = proveidor.Ports; //Enum Wrapper
            EditModel.ModalitatIva = proveidor.ModalitatIva;

            // Gets the company's exchange rate for the supplier's currency code; the rate in
            // EditModel follows the new currency.
            MonedaCanviMinimalRes canviDivisa = await _facade.GetCanviDivisaSegonsEmpresaAsync(proveidor.Moneda.CodiMoneda);
            EditModel.CanviDivisa = canviDivisa.Canvi;
        }
    }
    public async Task OnDropDownMagatzemVisibleChangedAsync(bool value) {
        // Each list is refetched only when its dropdown opens (value true), so it shows rows added
        // since init. Closing the dropdown does nothing.
        if (value) {
            MagatzemsDataSource = await _facade.MagatzemCmbDataAsync();
        }
    }
    public async Task OnDropDownProveidorVisibleChangedAsync(bool value) {
        if (value) {
            ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
        }
    }
    public async Task OnDropDownMonedaVisibleChangedAsync(bool value) {
        if (value) {
            MonedesDataSource = await _facade.MonedaCmbDataAsync();
        }
    }
    public async Task OnDropDownFormaPagoVisibleChangedAsync(bool value) {
        if (value) {
            FormesPagoDataSource = await _facade.FormaPagoCmbDataAsync();
        }
    }
    public async Task OnDropDownCreditorVisibleChangedAsync(bool value) {
        if (value) {
            CreditorsDataSource = await _facade.CreditorCmbDataAsync();
        }
    }
    public async Task OnDropDownPortVisibleChangedAsync(bool value) {
        if (value) {
            PortsEnumDataSource = await _facade.PortEnumCmbDataAsync();
        }
    }

    public async Task OnDropDownModalitatIvaVisibleChangedAsync(bool value) {
        if (value) {
            ModIvesDataSource = await _facade.ModalitatIvaCmbDataAsync();
        }
    }
    //**************************************************


    // IDispose Interface *****************************************
    ~ComandaCompraFormController() {
        // The finalizer passes false, so Dispose skips touching EditModel, because during
        // finalization other managed objects may already be gone.
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing) {
        // The _disposed guard means repeated calls do their work only once.
        if (!_disposed) {
            if (disposing) {
                if (EditModel is not null) {
                    // Removes the handler from the current instance, so that order no longer holds
                    // a reference to this controller.
                    EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
                }
            }
            _disposed = true;
        }
    }
    public void Dispose() {
        Dispose(true);
        // The cleanup is already done here, so the finalizer need not run.
        GC.SuppressFinalize(this);
    }
    // *********************************************************
}
