/*
 * Builds the edit screen for Controller.EditModel directly as a Blazor render tree. A loading
 * panel wraps an EditForm that holds a toolbar, a validation flyout and a tabbed form layout, and
 * all of them read from and write back to the model. Confirmation popups, a totals flyout, a
 * print-type popup and a report viewer follow. Every value is read from Controller, and every user
 * action goes back to a Controller method through an EventCallback whose receiver is this
 * component, so each handler also re-renders the form. Saving goes through EditForm submission:
 * the Guardar item submits, FluentValidation checks the model, and then the valid or invalid
 * handler runs.
 */
using Blazored.FluentValidation;
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Navigation;
using MyApp.BlazorComponents.Reports;
using MyApp.Common.Enums;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

/// <summary>
/// Only rendering lives here. Controller, its translation method BuscarTrad, all state, all data
/// sources and every handler, along with GetReportAsync, are used without being declared in this
/// non-partial class, so they come from ComandaCompraFormBase.
/// </summary>
public class ComandaCompraForm : ComandaCompraFormBase
{
    /// <summary>
    /// Writes the render tree by hand. The integer passed to each Open or Add call is a sequence
    /// number that Blazor's diffing uses to match frames between renders. Each one is a fixed
    /// literal tied to its call site and is distinct across the two branches of each if/else.
    /// Computing these numbers at runtime or reusing one at another call site makes the diff pair
    /// up the wrong frames, which can recreate child components.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Every binding below dereferences Controller.EditModel. If Controller or EditModel is
        // null, the method renders nothing at all, popups included, and the form first appears on
        // a render after both are set.
        if (Controller != null && Controller.EditModel != null)
        {
            // The loading panel wraps the whole form. Because IsContentVisible is false, the form
            // is hidden while Controller.IsLoadingForm is true and shows again once it turns
            // false.
            __builder.OpenComponent<DxLoadingPanel>(0);
            __builder.AddComponentParameter(1, "Visible", Controller.IsLoadingForm);
            // User-visible text goes through Controller.BuscarTrad with a Catalan key. Changing a
            // key here changes which translation is looked up, not the item's identity.
            __builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant"));
            __builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
            __builder.AddComponentParameter(4, "IsContentVisible", false);
            // Everything that needs the EditContext has to stay inside this fragment. The popups
            // added after the panel are its siblings, so the panel never hides them.
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)(loadingBuilder =>
            {
                // EditForm creates an EditContext for Controller.EditModel and cascades it to
                // everything inside. The FluentValidationValidator, the ValidationSummary in the
                // flyout and each editor's ValueExpression all depend on that cascade.
                loadingBuilder.OpenComponent<EditForm>(6);
                loadingBuilder.AddComponentParameter(7, "name", "comandacompra_form");
                loadingBuilder.AddComponentParameter(8, "Model", Controller.EditModel);
                // On submit, EditForm validates through the cascaded EditContext and then calls
                // exactly one of these handlers: HandleValidSubmitAsync when no validation
                // messages remain, or HandleInvalidSubmitAsync otherwise. Because both are set, an
                // OnSubmit parameter cannot be added next to them; EditForm rejects that
                // combination at runtime.
                loadingBuilder.AddComponentParameter(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleValidSubmitAsync));
                loadingBuilder.AddComponentParameter(10, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleInvalidSubmitAsync));
                // The EditContext argument of this fragment is not used by name. The children pick
                // the context up through the cascade instead.
                loadingBuilder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(editFormContext => formBuilder =>
                {
                    formBuilder.OpenComponent<AdsPageToolbar>(12);
                    // The title is recomputed by SetejaToolbarTitle on every render, so it
                    // reflects whatever that method reads at the time of the render.
                    formBuilder.AddComponentParameter(13, "Title", Controller.SetejaToolbarTitle());
                    formBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(toolbarBuilder =>
                    {
                        // The toolbar's contents depend on the active tab. Index 0 is the first
                        // tab page built below and gets the full set of actions; any other index
                        // gets only totals and close. ActiveTabIndexChanged writes the new index
                        // back through an EventCallback on this component, so switching tabs
                        // re-renders the form and swaps the toolbar.
                        if (Controller.ActiveTabIndex == 0)
                        {
                            toolbarBuilder.OpenComponent<DxToolbarItem>(15);
                            toolbarBuilder.AddComponentParameter(16, "BeginGroup", true);
                            // Name is the toolbar item's identifier and is passed as a literal.
                            // Tooltip and AdaptiveText are the translated texts, so a translation
                            // change never alters the Name.
                            toolbarBuilder.AddComponentParameter(17, "Name", "Activar/Desactivar Groups");
                            toolbarBuilder.AddComponentParameter(18, "IconCssClass", "tb-icon fa-solid fa-eye");
                            toolbarBuilder.AddComponentParameter(19, "Tooltip", Controller.BuscarTrad("Activar/Desactivar grups"));
                            toolbarBuilder.AddComponentParameter(20, "AdaptiveText", Controller.BuscarTrad("A/D grups"));
                            toolbarBuilder.AddComponentParameter(21, "Alignment", ToolbarItemAlignment.Default);
                            // The Condicions and Notes groups hide their own expand buttons and
                            // take Expanded only from Controller.ExpandGroups. Users therefore
                            // cannot toggle the groups themselves; this item, wired to
                            // CanviarEstatGroups, is the control the form offers for that.
                            toolbarBuilder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatGroups));
                            toolbarBuilder.CloseComponent();

                            // Totals are offered only when KeyDoc is greater than zero. With a
                            // KeyDoc of 0 or below, the item is left out entirely rather than
                            // shown disabled. The same check and item are repeated in the else
                            // branch, so totals stay reachable from every tab.
                            if (Controller.EditModel.KeyDoc > 0)
                            {
                                toolbarBuilder.OpenComponent<DxToolbarItem>(23);
                                toolbarBuilder.AddComponentParameter(24, "BeginGroup", true);
                                toolbarBuilder.AddComponentParameter(25, "Name", "Mostrar totals");
                                toolbarBuilder.AddComponentParameter(26, "IconCssClass", "tb-icon fa-solid fa-euro-sign");
                                toolbarBuilder.AddComponentParameter(27, "Tooltip", Controller.BuscarTrad("Mostrar totals"));
                                toolbarBuilder.AddComponentParameter(28, "AdaptiveText", Controller.BuscarTrad("Totals"));
                                toolbarBuilder.AddComponentParameter(29, "Alignment", ToolbarItemAlignment.Default);
                                // The DocumentExtraInfoFlyout near the end opens from
                                // Controller.IsImportsFlyoutVisible and receives
                                // Controller.ImportsReq; closing it calls
                                // TancarImportsFlyoutAsync.
                                toolbarBuilder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.MostrarImportsFlyoutAsync));
                                toolbarBuilder.AddComponentParameter(31, "id", "extra-info");
                                toolbarBuilder.CloseComponent();
                            }

                            // The errors item is rendered on every first-tab render but is shown
                            // only while IsValidationFlyoutButtonVisible is true. Clicking it
                            // calls CanviarEstatValidationFlyout. The flyout itself opens from
                            // IsValidationFlyoutOpen, a separate flag, so the button and the
                            // flyout can change state independently.
                            toolbarBuilder.OpenComponent<DxToolbarItem>(32);
                            toolbarBuilder.AddComponentParameter(33, "Id", "ValidationFlyoutTarget");
                            toolbarBuilder.AddComponentParameter(34, "BeginGroup", true);
                            toolbarBuilder.AddComponentParameter(35, "Name", "Errors");
                            toolbarBuilder.AddComponentParameter(36, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
                            toolbarBuilder.AddComponentParameter(37, "Tooltip", Controller.BuscarTrad("Errors"));
                            toolbarBuilder.AddComponentParameter(38, "AdaptiveText", Controller.BuscarTrad("Errors"));
                            toolbarBuilder.AddComponentParameter(39, "Alignment", ToolbarItemAlignment.Left);
                            toolbarBuilder.AddComponentParameter(40, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatValidationFlyout));
                            toolbarBuilder.AddComponentParameter(41, "RenderStyle", ButtonRenderStyle.Danger);
                            toolbarBuilder.AddComponentParameter(42, "RenderStyleMode", ToolbarItemRenderStyleMode.Plain);
                            toolbarBuilder.AddComponentParameter(43, "Visible", Controller.IsValidationFlyoutButtonVisible);
                            toolbarBuilder.CloseComponent();

                            // Guardar has no Click handler. SubmitFormOnClick makes it submit the
                            // enclosing EditForm, which validates and then calls the valid or
                            // invalid submit handler. This works only while the toolbar is
                            // rendered inside the EditForm's ChildContent. If the toolbar is moved
                            // outside the form, the button stops submitting.
                            toolbarBuilder.OpenComponent<DxToolbarItem>(44);
                            toolbarBuilder.AddComponentParameter(45, "BeginGroup", true);
                            toolbarBuilder.AddComponentParameter(46, "Name", "Guardar");
                            toolbarBuilder.AddComponentParameter(47, "Text", Controller.BuscarTrad("Guardar"));
                            toolbarBuilder.AddComponentParameter(48, "RenderStyle", ButtonRenderStyle.Success);
                            toolbarBuilder.AddComponentParameter(49, "AdaptiveText", Controller.BuscarTrad("Guardar"));
                            toolbarBuilder.AddComponentParameter(50, "Alignment", ToolbarItemAlignment.Left);
                            // GetCanSave is called on every render. When it returns false, the
                            // button is disabled and cannot start a submit.
                            toolbarBuilder.AddComponentParameter(51, "Enabled", Controller.GetCanSave());
                            toolbarBuilder.AddComponentParameter(52, "SubmitFormOnClick", true);
                            toolbarBuilder.CloseComponent();

                            // Eliminar calls EliminarModelAsync and is enabled from the
                            // IsEliminarModelButtonEnabled property. The AdsDeleteMessagePopup
                            // further down, driven by MostrarEliminarModelPopupVisible, offers the
                            // Si and No answers.
                            toolbarBuilder.OpenComponent<DxToolbarItem>(53);
                            toolbarBuilder.AddComponentParameter(54, "BeginGroup", true);
                            toolbarBuilder.AddComponentParameter(55, "Name", "Eliminar");
                            toolbarBuilder.AddComponentParameter(56, "Text", Controller.BuscarTrad("Eliminar"));
                            toolbarBuilder.AddComponentParameter(57, "RenderStyle", ButtonRenderStyle.Danger);
                            toolbarBuilder.AddComponentParameter(58, "AdaptiveText", Controller.BuscarTrad("Eliminar"));
                            toolbarBuilder.AddComponentParameter(59, "Alignment", ToolbarItemAlignment.Left);
                            toolbarBuilder.AddComponentParameter(60, "Enabled", Controller.IsEliminarModelButtonEnabled);
                            toolbarBuilder.AddComponentParameter(61, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.EliminarModelAsync));
                            toolbarBuilder.CloseComponent();

                            // Imprimir does not build a report itself; it calls
                            // MostrarReportValidationPopupAsync. The print-type popup and the
                            // report popup at the end are linked through
                            // Controller.OpcioImpresioSel.
                            toolbarBuilder.OpenComponent<DxToolbarItem>(62);
                            toolbarBuilder.AddComponentParameter(63, "BeginGroup", true);
                            toolbarBuilder.AddComponentParameter(64, "Name", "Imprimir");
                            toolbarBuilder.AddComponentParameter(65, "Text", Controller.BuscarTrad("Imprimir"));
                            toolbarBuilder.AddComponentParameter(66, "RenderStyle", ButtonRenderStyle.Primary);
                            toolbarBuilder.AddComponentParameter(67, "AdaptiveText", Controller.BuscarTrad("Imprimir"));
                            toolbarBuilder.AddComponentParameter(68, "Alignment", ToolbarItemAlignment.Left);
                            // Like GetCanSave, GetIsImprimirModelButtonEnabled is a method call
                            // and is re-evaluated on each render.
                            toolbarBuilder.AddComponentParameter(69, "Enabled", Controller.GetIsImprimirModelButtonEnabled());
                            toolbarBuilder.AddComponentParameter(70, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.MostrarReportValidationPopupAsync));
                            toolbarBuilder.CloseComponent();

                            // Tancar calls TancarFormAsync. The AdsMessagePopup driven by
                            // GetTancarPopupVisible asks about unsaved changes and answers through
                            // OnAcceptTancarAsync or OnRejectTancarAsync.
                            toolbarBuilder.OpenComponent<DxToolbarItem>(71);
                            toolbarBuilder.AddComponentParameter(72, "BeginGroup", true);
                            toolbarBuilder.AddComponentParameter(73, "Name", "Tancar");
                            toolbarBuilder.AddComponentParameter(74, "Text", Controller.BuscarTrad("Tancar"));
                            toolbarBuilder.AddComponentParameter(75, "RenderStyle", ButtonRenderStyle.Secondary);
                            toolbarBuilder.AddComponentParameter(76, "AdaptiveText", Controller.BuscarTrad("Tancar"));
                            toolbarBuilder.AddComponentParameter(77, "Alignment", ToolbarItemAlignment.Left);
                            toolbarBuilder.AddComponentParameter(78, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
                            toolbarBuilder.CloseComponent();
                        }
                        else
                        {
                            // Away from the first tab, the group, errors, save, delete and print
                            // items are not rendered, so those actions are reachable only after
                            // returning to index 0. Sequence numbers 79 to 95 differ from those of
                            // the first branch, so the diff treats these as separate items.
                            if (Controller.EditModel.KeyDoc > 0)
                            {
                                toolbarBuilder.OpenComponent<DxToolbarItem>(79);
                                toolbarBuilder.AddComponentParameter(80, "BeginGroup", true);
                                toolbarBuilder.AddComponentParameter(81, "Name", "Mostrar totals");
                                toolbarBuilder.AddComponentParameter(82, "IconCssClass", "tb-icon fa-solid fa-euro-sign");
                                toolbarBuilder.AddComponentParameter(83, "Tooltip", Controller.BuscarTrad("Mostrar totals"));
                                toolbarBuilder.AddComponentParameter(84, "AdaptiveText", Controller.BuscarTrad("Totals"));
                                toolbarBuilder.AddComponentParameter(85, "Alignment", ToolbarItemAlignment.Default);
                                toolbarBuilder.AddComponentParameter(86, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.MostrarImportsFlyoutAsync));
                                toolbarBuilder.AddComponentParameter(87, "id", "extra-info");
                                toolbarBuilder.CloseComponent();
                            }

                            // Closing uses the same TancarFormAsync handler as on the first tab,
                            // so the unsaved-changes popup applies from any tab.
                            toolbarBuilder.OpenComponent<DxToolbarItem>(88);
                            toolbarBuilder.AddComponentParameter(89, "BeginGroup", true);
                            toolbarBuilder.AddComponentParameter(90, "Name", "Tancar");
                            toolbarBuilder.AddComponentParameter(91, "Text", Controller.BuscarTrad("Tancar"));
                            toolbarBuilder.AddComponentParameter(92, "RenderStyle", ButtonRenderStyle.Secondary);
                            toolbarBuilder.AddComponentParameter(93, "AdaptiveText", Controller.BuscarTrad("Tancar"));
                            toolbarBuilder.AddComponentParameter(94, "Alignment", ToolbarItemAlignment.Left);
                            toolbarBuilder.AddComponentParameter(95, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
                            toolbarBuilder.CloseComponent();
                        }
                    }));
                    formBuilder.CloseComponent();

                    // ValidationSummary lists the messages held by the cascaded EditContext, which
                    // the FluentValidationValidator populates. The flyout only decides whether
                    // they are visible. Closing it calls TancarValidationFlyout through a
                    // non-generic EventCallback, so the form re-renders with the new
                    // IsValidationFlyoutOpen value.
                    formBuilder.OpenComponent<ValidationFlyout>(97);
                    formBuilder.AddComponentParameter(98, "IsOpen", Controller.IsValidationFlyoutOpen);
                    formBuilder.AddComponentParameter(99, "FlyoutIsClosed", EventCallback.Factory.Create(this, Controller.TancarValidationFlyout));
                    formBuilder.AddAttribute(100, "ChildContent", (RenderFragment)(flyoutBuilder =>
                    {
                        flyoutBuilder.OpenComponent<ValidationSummary>(101);
                        flyoutBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();

                    // DxFormLayout lays out items on a 12-column grid. ColSpanMd is the number of
                    // columns an item takes at medium widths and wider. Items below that set only
                    // ColSpanMd are empty spacers that pad a row.
                    formBuilder.OpenComponent<DxFormLayout>(103);
                    formBuilder.AddComponentParameter(104, "CaptionPosition", CaptionPosition.Vertical);
                    formBuilder.AddComponentParameter(105, "CssClass", "w-100");
                    formBuilder.AddAttribute(106, "ChildContent", (RenderFragment)(layoutBuilder =>
                    {
                        // Controla la validacio del formulari
                        layoutBuilder.OpenComponent<FluentValidationValidator>(107);
                        // With assembly scanning disabled, Blazored.FluentValidation does not
                        // search the loaded assemblies for a validator of the model type and
                        // resolves one from dependency injection instead. A validator for
                        // EditModel's type has to be registered there for any rules to be found.
                        layoutBuilder.AddComponentParameter(108, "DisableAssemblyScanning", true);
                        layoutBuilder.CloseComponent();

                        layoutBuilder.OpenComponent<DxFormLayoutTabPages>(110);
                        // OnDemand creates a tab's contents only when that tab is first activated.
                        // The article grid and the reception component are therefore not
                        // instantiated until the user opens their tab.
                        layoutBuilder.AddComponentParameter(111, "RenderMode", TabsRenderMode.OnDemand);
                        layoutBuilder.AddComponentParameter(112, "ActiveTabIndex", Controller.ActiveTabIndex);
                        // Writing the index back keeps Controller.ActiveTabIndex in step with the
                        // tab the user picked. The toolbar branch above reads that same property,
                        // and the next render passes it back to the tabs as ActiveTabIndex.
                        layoutBuilder.AddComponentParameter(113, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => Controller.ActiveTabIndex = value));
                        layoutBuilder.AddAttribute(114, "ChildContent", (RenderFragment)(tabsBuilder =>
                        {
                            tabsBuilder.OpenComponent<DxFormLayoutTabPage>(115);
                            // The first tab page is index 0, the index the toolbar treats as the
                            // main editing tab. Reordering the tab pages changes which one gets
                            // the full toolbar.
                            tabsBuilder.AddComponentParameter(116, "Caption", Controller.BuscarTrad("Comanda compra"));
                            tabsBuilder.AddAttribute(117, "ChildContent", (RenderFragment)(tabBuilder =>
                            {
                                // The General group spans the full 12 columns and uses a custom
                                // header template instead of a Caption, showing the translated
                                // word in an em element with a bottom border.
                                tabBuilder.OpenComponent<DxFormLayoutGroup>(118);
                                tabBuilder.AddComponentParameter(119, "ColSpanMd", 12);
                                tabBuilder.AddAttribute(120, "HeaderTemplate", (RenderFragment<IFormLayoutGroupInfo>)(context => headerBuilder =>
                                {
                                    headerBuilder.OpenElement(121, "div");
                                    headerBuilder.AddAttribute(122, "class", "p-2 border-bottom");
                                    headerBuilder.OpenElement(123, "em");
                                    headerBuilder.AddContent(124, Controller.BuscarTrad("General"));
                                    headerBuilder.CloseElement();
                                    headerBuilder.CloseElement();
                                }));
                                tabBuilder.AddAttribute(125, "Items", (RenderFragment)(itemsBuilder =>
                                {
                                    // The first row adds up to 12 columns: Codi 1, Exercici 1,
                                    // Sèrie 1, Estat 2, Referència 2, spacer 1, Data 2, Data
                                    // entrega 2. Changing any ColSpanMd in this run pushes later
                                    // items onto other rows.
                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(126);
                                    itemsBuilder.AddComponentParameter(127, "Caption", Controller.BuscarTrad("Codi"));
                                    itemsBuilder.AddComponentParameter(128, "ColSpanMd", 1);
                                    itemsBuilder.AddAttribute(129, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // The code is bound but the editor is disabled, so it is
                                        // shown and cannot be edited. DisplayFormat d7 pads
                                        // integers to at least seven digits: 42 shows as 0000042,
                                        // and 12345678 shows all eight digits with no padding.
                                        editorBuilder.OpenComponent<AdsSpinEdit<int>>(130);
                                        editorBuilder.AddComponentParameter(131, "name", "codi_spinedit");
                                        editorBuilder.AddComponentParameter(132, "DisplayFormat", "d7");
                                        editorBuilder.AddComponentParameter(133, "ReadOnly", false);
                                        editorBuilder.AddComponentParameter(134, "Enabled", false);
                                        editorBuilder.AddComponentParameter(135, "ShowSpinButtons", true);
                                        // Value, ValueChanged and ValueExpression form Blazor's
                                        // two-way binding. The editor shows the model value and
                                        // writes edits back through the callback. The expression
                                        // gives EditContext a FieldIdentifier for the model
                                        // property, so validation messages and invalid styling
                                        // attach to this editor. Every editor below uses the same
                                        // three parameters.
                                        editorBuilder.AddComponentParameter(136, "Value", Controller.EditModel.CodiComanda);
                                        editorBuilder.AddComponentParameter(137, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Controller.EditModel.CodiComanda = value));
                                        editorBuilder.AddComponentParameter(138, "ValueExpression", (Expression<Func<int>>)(() => Controller.EditModel.CodiComanda));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(140);
                                    itemsBuilder.AddComponentParameter(141, "Caption", Controller.BuscarTrad("Exercici"));
                                    itemsBuilder.AddComponentParameter(142, "ColSpanMd", 1);
                                    itemsBuilder.AddAttribute(143, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // Exercici follows the same disabled pattern as Codi but
                                        // has no DisplayFormat, so it shows a plain integer
                                        // without padding.
                                        editorBuilder.OpenComponent<AdsSpinEdit<int>>(144);
                                        editorBuilder.AddComponentParameter(145, "name", "exercici_spinedit");
                                        editorBuilder.AddComponentParameter(146, "ReadOnly", false);
                                        editorBuilder.AddComponentParameter(147, "Enabled", false);
                                        editorBuilder.AddComponentParameter(148, "ShowSpinButtons", true);
                                        editorBuilder.AddComponentParameter(149, "Value", Controller.EditModel.CodiExercici);
                                        editorBuilder.AddComponentParameter(150, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Controller.EditModel.CodiExercici = value));
                                        editorBuilder.AddComponentParameter(151, "ValueExpression", (Expression<Func<int>>)(() => Controller.EditModel.CodiExercici));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(153);
                                    itemsBuilder.AddComponentParameter(154, "Caption", Controller.BuscarTrad("Sèrie"));
                                    itemsBuilder.AddComponentParameter(155, "ColSpanMd", 1);
                                    itemsBuilder.AddAttribute(156, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // Sèrie is both disabled and read-only, so it shows
                                        // CodiSerie without offering input, even though its text
                                        // binding is wired like an editable field.
                                        editorBuilder.OpenComponent<AdsTextBox>(157);
                                        editorBuilder.AddComponentParameter(158, "name", "serie_textbox");
                                        editorBuilder.AddComponentParameter(159, "Enabled", false);
                                        editorBuilder.AddComponentParameter(160, "ReadOnly", true);
                                        editorBuilder.AddComponentParameter(161, "Text", Controller.EditModel.CodiSerie);
                                        editorBuilder.AddComponentParameter(162, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.CodiSerie = value));
                                        editorBuilder.AddComponentParameter(163, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.CodiSerie));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(165);
                                    itemsBuilder.AddComponentParameter(166, "Caption", Controller.BuscarTrad("Estat"));
                                    itemsBuilder.AddComponentParameter(167, "ColSpanMd", 2);
                                    itemsBuilder.AddAttribute(168, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // estatDesc joins the numeric value of the Estat enum with
                                        // its name. For a defined member whose value is 2, the
                                        // text is 2, then space-dash-space, then the member name.
                                        // For a value with no named member, both halves print the
                                        // number, giving 5 - 5 for 5. The string is a local
                                        // rebuilt each time this fragment runs.
                                        string estatDesc = (int)Controller.EditModel.Estat + " - " + Controller.EditModel.Estat;
                                        editorBuilder.OpenComponent<AdsTextBox>(169);
                                        editorBuilder.AddComponentParameter(170, "name", "estat_textbox");
                                        editorBuilder.AddComponentParameter(171, "Enabled", false);
                                        editorBuilder.AddComponentParameter(172, "ReadOnly", true);
                                        editorBuilder.AddComponentParameter(173, "Text", estatDesc);
                                        // The TextChanged and TextExpression delegates capture
                                        // only the local estatDesc, never EditModel.Estat. With
                                        // the box disabled and read-only, this editor is
                                        // display-only.
                                        editorBuilder.AddComponentParameter(174, "TextChanged", EventCallback.Factory.Create<string>(this, value => { estatDesc = value; }));
                                        editorBuilder.AddComponentParameter(175, "TextExpression", (Expression<Func<string>>)(() => estatDesc));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(177);
                                    itemsBuilder.AddComponentParameter(178, "Caption", Controller.BuscarTrad("Referència"));
                                    itemsBuilder.AddComponentParameter(179, "ColSpanMd", 2);
                                    itemsBuilder.AddAttribute(180, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsTextBox>(181);
                                        editorBuilder.AddComponentParameter(182, "name", "referencia_textbox");
                                        // Referència is the first freely editable text field. It
                                        // sets neither Enabled nor ReadOnly, so the editor's
                                        // defaults apply.
                                        editorBuilder.AddComponentParameter(183, "Text", Controller.EditModel.Referencia);
                                        editorBuilder.AddComponentParameter(184, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.Referencia = value));
                                        editorBuilder.AddComponentParameter(185, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.Referencia));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    // This caption-less spacer takes one column so that the two
                                    // date items close out the 12-column row.
                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(187);
                                    itemsBuilder.AddComponentParameter(188, "ColSpanMd", 1);
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(190);
                                    itemsBuilder.AddComponentParameter(191, "Caption", Controller.BuscarTrad("Data"));
                                    itemsBuilder.AddComponentParameter(192, "ColSpanMd", 2);
                                    itemsBuilder.AddAttribute(193, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // Both dates bind to non-nullable DateTime properties
                                        // through AdsDateEdit<DateTime>, so the editor has no
                                        // empty value to fall back to. The format shows day, then
                                        // month, then a four-digit year, separated by the current
                                        // culture's date separator.
                                        editorBuilder.OpenComponent<AdsDateEdit<DateTime>>(194);
                                        editorBuilder.AddComponentParameter(195, "name", "data_dateedit");
                                        editorBuilder.AddComponentParameter(196, "DisplayFormat", "dd/MM/yyyy");
                                        editorBuilder.AddComponentParameter(197, "Date", Controller.EditModel.Data);
                                        editorBuilder.AddComponentParameter(198, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => Controller.EditModel.Data = value));
                                        editorBuilder.AddComponentParameter(199, "DateExpression", (Expression<Func<DateTime>>)(() => Controller.EditModel.Data));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(201);
                                    itemsBuilder.AddComponentParameter(202, "Caption", Controller.BuscarTrad("Data entrega"));
                                    itemsBuilder.AddComponentParameter(203, "ColSpanMd", 2);
                                    itemsBuilder.AddAttribute(204, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsDateEdit<DateTime>>(205);
                                        editorBuilder.AddComponentParameter(206, "name", "dataentrega_dateedit");
                                        editorBuilder.AddComponentParameter(207, "DisplayFormat", "dd/MM/yyyy");
                                        // DataEntrega is edited independently of Data. Nothing in
                                        // this form checks the order of the two dates; any such
                                        // rule has to come from the validator.
                                        editorBuilder.AddComponentParameter(208, "Date", Controller.EditModel.DataEntrega);
                                        editorBuilder.AddComponentParameter(209, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => Controller.EditModel.DataEntrega = value));
                                        editorBuilder.AddComponentParameter(210, "DateExpression", (Expression<Func<DateTime>>)(() => Controller.EditModel.DataEntrega));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(212);
                                    itemsBuilder.AddComponentParameter(213, "Caption", Controller.BuscarTrad("Magatzem"));
                                    itemsBuilder.AddComponentParameter(214, "ColSpanMd", 2);
                                    // CaptionCssClass only styles the caption. Whether a value is
                                    // actually required is decided by the FluentValidation rules,
                                    // not by this class.
                                    itemsBuilder.AddComponentParameter(215, "CaptionCssClass", "required-caption");
                                    itemsBuilder.AddAttribute(216, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // The combo lists Controller.MagatzemsDataSource and
                                        // stores the selected item object itself in
                                        // EditModel.Magatzem, so the data items and Value share
                                        // the type MagatzemMinimalRes.
                                        editorBuilder.OpenComponent<AdsComboBox<MagatzemMinimalRes, MagatzemMinimalRes>>(217);
                                        editorBuilder.AddComponentParameter(218, "name", "magatzem_combobox");
                                        editorBuilder.AddComponentParameter(219, "Data", Controller.MagatzemsDataSource);
                                        // Each time the drop-down opens or closes, the new
                                        // visibility flag is passed to the controller's handler,
                                        // and because the callback's receiver is this form, the
                                        // form re-renders afterward.
                                        editorBuilder.AddComponentParameter(220, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownMagatzemVisibleChangedAsync(value)));
                                        editorBuilder.AddComponentParameter(221, "DisplayFormat", "{0} {1}");
                                        editorBuilder.AddComponentParameter(222, "Value", Controller.EditModel.Magatzem);
                                        editorBuilder.AddComponentParameter(223, "ValueChanged", EventCallback.Factory.Create<MagatzemMinimalRes>(this, value => Controller.EditModel.Magatzem = value));
                                        editorBuilder.AddComponentParameter(224, "ValueExpression", (Expression<Func<MagatzemMinimalRes>>)(() => Controller.EditModel.Magatzem));
                                        editorBuilder.AddComponentParameter(225, "Columns", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(226);
                                            // Field names use nameof, so renaming a property on
                                            // MagatzemMinimalRes either updates this column
                                            // binding or fails to compile. The code column is 15px
                                            // wide and the description column 50px.
                                            columnsBuilder.AddComponentParameter(227, "FieldName", nameof(MagatzemMinimalRes.CodiMagatzem));
                                            columnsBuilder.AddComponentParameter(228, "Caption", Controller.BuscarTrad("Codi"));
                                            columnsBuilder.AddComponentParameter(229, "Width", "15px");
                                            columnsBuilder.CloseComponent();
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(231);
                                            columnsBuilder.AddComponentParameter(232, "FieldName", nameof(MagatzemMinimalRes.NomMagatzem));
                                            columnsBuilder.AddComponentParameter(233, "Caption", Controller.BuscarTrad("Descripció"));
                                            columnsBuilder.AddComponentParameter(234, "Width", "50px");
                                            columnsBuilder.CloseComponent();
                                        }));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(236);
                                    itemsBuilder.AddComponentParameter(237, "Caption", Controller.BuscarTrad("Proveidor"));
                                    // Proveidor takes 3 columns. The second row adds up to 12:
                                    // Magatzem 2, Proveidor 3, Moneda 2 and a spacer of 5.
                                    itemsBuilder.AddComponentParameter(238, "ColSpanMd", 3);
                                    itemsBuilder.AddComponentParameter(239, "CaptionCssClass", "required-caption");
                                    itemsBuilder.AddAttribute(240, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsComboBox<ProveidorComandaCompraMinimalRes, ProveidorComandaCompraMinimalRes>>(241);
                                        editorBuilder.AddComponentParameter(242, "name", "proveidor_combobox");
                                        editorBuilder.AddComponentParameter(243, "Data", Controller.ProveidorsDataSource);
                                        editorBuilder.AddComponentParameter(244, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownProveidorVisibleChangedAsync(value)));
                                        // Besides ValueChanged storing the item in
                                        // EditModel.Proveidor, OnSelectedItemChangedAsync passes
                                        // the selected item to
                                        // OnSelectedProveidorEventHandlerAsync. Selecting an item
                                        // can therefore run controller work beyond setting the
                                        // bound value, and the form re-renders after each
                                        // callback.
                                        editorBuilder.AddComponentParameter(245, "OnSelectedItemChangedAsync", EventCallback.Factory.Create<ProveidorComandaCompraMinimalRes>(this, value => Controller.OnSelectedProveidorEventHandlerAsync(value)));
                                        editorBuilder.AddComponentParameter(246, "DisplayFormat", "{0} {1}");
                                        editorBuilder.AddComponentParameter(247, "Value", Controller.EditModel.Proveidor);
                                        editorBuilder.AddComponentParameter(248, "ValueChanged", EventCallback.Factory.Create<ProveidorComandaCompraMinimalRes>(this, value => Controller.EditModel.Proveidor = value));
                                        editorBuilder.AddComponentParameter(249, "ValueExpression", (Expression<Func<ProveidorComandaCompraMinimalRes>>)(() => Controller.EditModel.Proveidor));
                                        editorBuilder.AddComponentParameter(250, "Columns", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(251);
                                            columnsBuilder.AddComponentParameter(252, "FieldName", nameof(ProveidorComandaCompraMinimalRes.CodiProveidor));
                                            columnsBuilder.AddComponentParameter(253, "Caption", Controller.BuscarTrad("Codi"));
                                            columnsBuilder.AddComponentParameter(254, "Width", "15px");
                                            columnsBuilder.CloseComponent();
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(256);
                                            columnsBuilder.AddComponentParameter(257, "FieldName", nameof(ProveidorComandaCompraMinimalRes.NomFiscal));
                                            columnsBuilder.AddComponentParameter(258, "Caption", Controller.BuscarTrad("Descripció"));
                                            columnsBuilder.AddComponentParameter(259, "Width", "50px");
                                            columnsBuilder.CloseComponent();
                                        }));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(261);
                                    itemsBuilder.AddComponentParameter(262, "Caption", Controller.BuscarTrad("Moneda"));
                                    itemsBuilder.AddComponentParameter(263, "ColSpanMd", 2);
                                    itemsBuilder.AddComponentParameter(264, "CaptionCssClass", "required-caption");
                                    itemsBuilder.AddAttribute(265, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsComboBox<MonedaMinimalRes, MonedaMinimalRes>>(266);
                                        editorBuilder.AddComponentParameter(267, "name", "moneda_combobox");
                                        editorBuilder.AddComponentParameter(268, "Data", Controller.MonedesDataSource);
                                        editorBuilder.AddComponentParameter(269, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownMonedaVisibleChangedAsync(value)));
                                        editorBuilder.AddComponentParameter(270, "DisplayFormat", "{0} {1}");
                                        editorBuilder.AddComponentParameter(271, "Value", Controller.EditModel.Moneda);
                                        // ValueChanged here only stores the selected
                                        // MonedaMinimalRes. This form does not change CanviDivisa
                                        // when the currency changes; that value has its own editor
                                        // on the next row.
                                        editorBuilder.AddComponentParameter(272, "ValueChanged", EventCallback.Factory.Create<MonedaMinimalRes>(this, value => Controller.EditModel.Moneda = value));
                                        editorBuilder.AddComponentParameter(273, "ValueExpression", (Expression<Func<MonedaMinimalRes>>)(() => Controller.EditModel.Moneda));
                                        editorBuilder.AddComponentParameter(274, "Columns", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(275);
                                            columnsBuilder.AddComponentParameter(276, "FieldName", nameof(MonedaMinimalRes.CodiMoneda));
                                            columnsBuilder.AddComponentParameter(277, "Caption", Controller.BuscarTrad("Codi"));
                                            columnsBuilder.AddComponentParameter(278, "Width", "15px");
                                            columnsBuilder.CloseComponent();
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(280);
                                            columnsBuilder.AddComponentParameter(281, "FieldName", nameof(MonedaMinimalRes.NomMoneda));
                                            columnsBuilder.AddComponentParameter(282, "Caption", Controller.BuscarTrad("Descripció"));
                                            columnsBuilder.AddComponentParameter(283, "Width", "50px");
                                            columnsBuilder.CloseComponent();
                                        }));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    // A 5-column spacer that fills the rest of the Magatzem,
                                    // Proveidor and Moneda row.
                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(285);
                                    itemsBuilder.AddComponentParameter(286, "ColSpanMd", 5);
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(288);
                                    itemsBuilder.AddComponentParameter(289, "Caption", Controller.BuscarTrad("Canvi"));
                                    itemsBuilder.AddComponentParameter(290, "ColSpanMd", 2);
                                    itemsBuilder.AddAttribute(291, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsSpinEdit<decimal>>(292);
                                        editorBuilder.AddComponentParameter(293, "name", "canvidivisa_spinedit");
                                        // As a .NET format string, n8 shows eight decimals with
                                        // group separators. In an English culture, 1234.5 displays
                                        // as 1,234.50000000.
                                        editorBuilder.AddComponentParameter(294, "DisplayFormat", "n8");
                                        editorBuilder.AddComponentParameter(295, "Value", Controller.EditModel.CanviDivisa);
                                        editorBuilder.AddComponentParameter(296, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.CanviDivisa = value));
                                        editorBuilder.AddComponentParameter(297, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.CanviDivisa));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(299);
                                    itemsBuilder.AddComponentParameter(300, "Caption", Controller.BuscarTrad("% dte. esp."));
                                    itemsBuilder.AddComponentParameter(301, "ColSpanMd", 1);
                                    itemsBuilder.AddAttribute(302, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsSpinEdit<decimal>>(303);
                                        editorBuilder.AddComponentParameter(304, "name", "descompteespecial_spinedit");
                                        // As a .NET format string, P2 multiplies the value by 100
                                        // and appends a percent sign with two decimals. A stored
                                        // 0.05 displays as 5.00% and a stored 5 as 500.00%. The
                                        // three percentage fields on this row share this format
                                        // and each span 1 column.
                                        editorBuilder.AddComponentParameter(305, "DisplayFormat", "P2");
                                        editorBuilder.AddComponentParameter(306, "Value", Controller.EditModel.DescompteEspecial);
                                        editorBuilder.AddComponentParameter(307, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.DescompteEspecial = value));
                                        editorBuilder.AddComponentParameter(308, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.DescompteEspecial));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(310);
                                    itemsBuilder.AddComponentParameter(311, "Caption", Controller.BuscarTrad("% dte. p. pag."));
                                    itemsBuilder.AddComponentParameter(312, "ColSpanMd", 1);
                                    itemsBuilder.AddAttribute(313, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsSpinEdit<decimal>>(314);
                                        editorBuilder.AddComponentParameter(315, "name", "descompteprontopago_spinedit");
                                        editorBuilder.AddComponentParameter(316, "DisplayFormat", "P2");
                                        editorBuilder.AddComponentParameter(317, "Value", Controller.EditModel.DescompteProntoPago);
                                        editorBuilder.AddComponentParameter(318, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.DescompteProntoPago = value));
                                        editorBuilder.AddComponentParameter(319, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.DescompteProntoPago));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(321);
                                    itemsBuilder.AddComponentParameter(322, "Caption", Controller.BuscarTrad("% IRPF"));
                                    itemsBuilder.AddComponentParameter(323, "ColSpanMd", 1);
                                    itemsBuilder.AddAttribute(324, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsSpinEdit<decimal>>(325);
                                        editorBuilder.AddComponentParameter(326, "name", "retirpf_spinedit");
                                        editorBuilder.AddComponentParameter(327, "DisplayFormat", "P2");
                                        // The value is stored in RetencioIrpf, while the caption
                                        // shows an IRPF percentage. It uses the same P2 scaling as
                                        // the two discount fields.
                                        editorBuilder.AddComponentParameter(328, "Value", Controller.EditModel.RetencioIrpf);
                                        editorBuilder.AddComponentParameter(329, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.RetencioIrpf = value));
                                        editorBuilder.AddComponentParameter(330, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.RetencioIrpf));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(332);
                                    itemsBuilder.AddComponentParameter(333, "Caption", Controller.BuscarTrad("Import Total (Moneda empresa)"));
                                    itemsBuilder.AddComponentParameter(334, "ColSpanMd", 2);
                                    itemsBuilder.AddAttribute(335, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // Import Total is disabled, so it only displays
                                        // EditModel.ImportTotal. This form never computes it from
                                        // the other fields, so it changes only when the model is
                                        // updated elsewhere and the form re-renders. n2 shows two
                                        // decimals with group separators.
                                        editorBuilder.OpenComponent<AdsSpinEdit<decimal>>(336);
                                        editorBuilder.AddComponentParameter(337, "name", "importtotal_spinedit");
                                        editorBuilder.AddComponentParameter(338, "DisplayFormat", "n2");
                                        editorBuilder.AddComponentParameter(339, "ReadOnly", false);
                                        editorBuilder.AddComponentParameter(340, "Enabled", false);
                                        editorBuilder.AddComponentParameter(341, "ShowSpinButtons", true);
                                        editorBuilder.AddComponentParameter(342, "Value", Controller.EditModel.ImportTotal);
                                        editorBuilder.AddComponentParameter(343, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.ImportTotal = value));
                                        editorBuilder.AddComponentParameter(344, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.ImportTotal));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    // This 4-column spacer follows the 7 columns used by Canvi,
                                    // the three percentage fields and Import Total.
                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(346);
                                    itemsBuilder.AddComponentParameter(347, "ColSpanMd", 4);
                                    itemsBuilder.CloseComponent();
                                }));
                                tabBuilder.CloseComponent();

                                // Condicions and Notes each span 6 columns, so they sit side by
                                // side on one row under the General group. Both take Expanded from
                                // Controller.ExpandGroups with their expand buttons hidden, so
                                // they open and close together, with a slide animation, whenever
                                // that value changes.
                                tabBuilder.OpenComponent<DxFormLayoutGroup>(349);
                                tabBuilder.AddComponentParameter(350, "ColSpanMd", 6);
                                tabBuilder.AddComponentParameter(351, "Caption", "Condicions");
                                tabBuilder.AddComponentParameter(352, "ExpandButtonDisplayMode", GroupExpandButtonDisplayMode.Hidden);
                                tabBuilder.AddComponentParameter(353, "AnimationType", LayoutAnimationType.Slide);
                                tabBuilder.AddComponentParameter(354, "Expanded", Controller.ExpandGroups);
                                tabBuilder.AddAttribute(355, "Items", (RenderFragment)(itemsBuilder =>
                                {
                                    // Inside the group, each item spans 4 of the group's own 12
                                    // columns, so the six items here form two rows of three.
                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(356);
                                    itemsBuilder.AddComponentParameter(357, "Caption", Controller.BuscarTrad("Forma de pagament"));
                                    itemsBuilder.AddComponentParameter(358, "ColSpanMd", 4);
                                    itemsBuilder.AddComponentParameter(359, "CaptionCssClass", "required-caption");
                                    itemsBuilder.AddAttribute(360, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsComboBox<FormaPagoMinimalRes, FormaPagoMinimalRes>>(361);
                                        editorBuilder.AddComponentParameter(362, "name", "formapago_combobox");
                                        editorBuilder.AddComponentParameter(363, "Data", Controller.FormesPagoDataSource);
                                        editorBuilder.AddComponentParameter(364, "DisplayFormat", "{0} {1}");
                                        editorBuilder.AddComponentParameter(365, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownFormaPagoVisibleChangedAsync(value)));
                                        editorBuilder.AddComponentParameter(366, "Value", Controller.EditModel.FormaPago);
                                        editorBuilder.AddComponentParameter(367, "ValueChanged", EventCallback.Factory.Create<FormaPagoMinimalRes>(this, value => Controller.EditModel.FormaPago = value));
                                        editorBuilder.AddComponentParameter(368, "ValueExpression", (Expression<Func<FormaPagoMinimalRes>>)(() => Controller.EditModel.FormaPago));
                                        editorBuilder.AddComponentParameter(369, "Columns", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(370);
                                            columnsBuilder.AddComponentParameter(371, "FieldName", nameof(FormaPagoMinimalRes.CodiFormaPago));
                                            columnsBuilder.AddComponentParameter(372, "Caption", Controller.BuscarTrad("Codi"));
                                            columnsBuilder.AddComponentParameter(373, "Width", "15px");
                                            columnsBuilder.CloseComponent();
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(375);
                                            columnsBuilder.AddComponentParameter(376, "FieldName", nameof(FormaPagoMinimalRes.NomFormaPago));
                                            columnsBuilder.AddComponentParameter(377, "Caption", Controller.BuscarTrad("Descripció"));
                                            columnsBuilder.AddComponentParameter(378, "Width", "50px");
                                            columnsBuilder.CloseComponent();
                                        }));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(380);
                                    itemsBuilder.AddComponentParameter(381, "Caption", Controller.BuscarTrad("Agència"));
                                    itemsBuilder.AddComponentParameter(382, "ColSpanMd", 4);
                                    itemsBuilder.AddComponentParameter(383, "CaptionCssClass", "required-caption");
                                    itemsBuilder.AddAttribute(384, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // The Agència caption is bound to EditModel.Creditor and
                                        // lists Controller.CreditorsDataSource. The caption and
                                        // the property names differ, so trace this field by
                                        // Creditor.
                                        editorBuilder.OpenComponent<AdsComboBox<CreditorMinimalRes, CreditorMinimalRes>>(385);
                                        editorBuilder.AddComponentParameter(386, "name", "agencia_combobox");
                                        editorBuilder.AddComponentParameter(387, "Data", Controller.CreditorsDataSource);
                                        editorBuilder.AddComponentParameter(388, "DisplayFormat", "{0} {1}");
                                        editorBuilder.AddComponentParameter(389, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownCreditorVisibleChangedAsync(value)));
                                        editorBuilder.AddComponentParameter(390, "Value", Controller.EditModel.Creditor);
                                        editorBuilder.AddComponentParameter(391, "ValueChanged", EventCallback.Factory.Create<CreditorMinimalRes>(this, value => Controller.EditModel.Creditor = value));
                                        editorBuilder.AddComponentParameter(392, "ValueExpression", (Expression<Func<CreditorMinimalRes>>)(() => Controller.EditModel.Creditor));
                                        editorBuilder.AddComponentParameter(393, "Columns", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(394);
                                            columnsBuilder.AddComponentParameter(395, "FieldName", nameof(CreditorMinimalRes.CodiCreditor));
                                            columnsBuilder.AddComponentParameter(396, "Caption", Controller.BuscarTrad("Codi"));
                                            columnsBuilder.AddComponentParameter(397, "Width", "15px");
                                            columnsBuilder.CloseComponent();
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(399);
                                            columnsBuilder.AddComponentParameter(400, "FieldName", nameof(CreditorMinimalRes.NomFiscal));
                                            columnsBuilder.AddComponentParameter(401, "Caption", Controller.BuscarTrad("Descripció"));
                                            columnsBuilder.AddComponentParameter(402, "Width", "50px");
                                            columnsBuilder.CloseComponent();
                                        }));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(404);
                                    itemsBuilder.AddComponentParameter(405, "Caption", Controller.BuscarTrad("Nº bultos"));
                                    itemsBuilder.AddComponentParameter(406, "ColSpanMd", 4);
                                    itemsBuilder.AddAttribute(407, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsSpinEdit<int>>(408);
                                        editorBuilder.AddComponentParameter(409, "name", "bultos_spinedit");
                                        // Format d shows the integer with no padding and no group
                                        // separators.
                                        editorBuilder.AddComponentParameter(410, "DisplayFormat", "d");
                                        editorBuilder.AddComponentParameter(411, "Value", Controller.EditModel.Bultos);
                                        editorBuilder.AddComponentParameter(412, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Controller.EditModel.Bultos = value));
                                        editorBuilder.AddComponentParameter(413, "ValueExpression", (Expression<Func<int>>)(() => Controller.EditModel.Bultos));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(415);
                                    itemsBuilder.AddComponentParameter(416, "Caption", Controller.BuscarTrad("Modalitat IVA"));
                                    itemsBuilder.AddComponentParameter(417, "ColSpanMd", 4);
                                    itemsBuilder.AddComponentParameter(418, "CaptionCssClass", "required-caption");
                                    itemsBuilder.AddAttribute(419, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsComboBox<ModalitatIvaMinimalRes, ModalitatIvaMinimalRes>>(420);
                                        editorBuilder.AddComponentParameter(421, "name", "modiva_combobox");
                                        editorBuilder.AddComponentParameter(422, "Data", Controller.ModIvesDataSource);
                                        editorBuilder.AddComponentParameter(423, "DisplayFormat", "{0} {1}");
                                        editorBuilder.AddComponentParameter(424, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownModalitatIvaVisibleChangedAsync(value)));
                                        editorBuilder.AddComponentParameter(425, "Value", Controller.EditModel.ModalitatIva);
                                        editorBuilder.AddComponentParameter(426, "ValueChanged", EventCallback.Factory.Create<ModalitatIvaMinimalRes>(this, value => Controller.EditModel.ModalitatIva = value));
                                        editorBuilder.AddComponentParameter(427, "ValueExpression", (Expression<Func<ModalitatIvaMinimalRes>>)(() => Controller.EditModel.ModalitatIva));
                                        editorBuilder.AddComponentParameter(428, "Columns", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(429);
                                            // Unlike the other combos, these columns use literal
                                            // field names and set no widths. Renaming
                                            // CodiModalitatIva or Descripcio on
                                            // ModalitatIvaMinimalRes is not caught at compile time
                                            // and leaves the columns pointing at names that no
                                            // longer exist.
                                            columnsBuilder.AddComponentParameter(430, "FieldName", "CodiModalitatIva");
                                            columnsBuilder.AddComponentParameter(431, "Caption", Controller.BuscarTrad("Codi"));
                                            columnsBuilder.CloseComponent();
                                            columnsBuilder.OpenComponent<DxListEditorColumn>(433);
                                            columnsBuilder.AddComponentParameter(434, "FieldName", "Descripcio");
                                            columnsBuilder.AddComponentParameter(435, "Caption", Controller.BuscarTrad("Descripció"));
                                            columnsBuilder.CloseComponent();
                                        }));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(437);
                                    itemsBuilder.AddComponentParameter(438, "Caption", Controller.BuscarTrad("Ports"));
                                    itemsBuilder.AddComponentParameter(439, "ColSpanMd", 4);
                                    itemsBuilder.AddAttribute(440, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // Ports lists PortTypeWrapper items from
                                        // PortsEnumDataSource and shows each by its DisplayText
                                        // property instead of declaring columns. The selected
                                        // wrapper object is stored in EditModel.Ports.
                                        editorBuilder.OpenComponent<AdsComboBox<PortTypeWrapper, PortTypeWrapper>>(441);
                                        editorBuilder.AddComponentParameter(442, "name", "ports_combobox");
                                        editorBuilder.AddComponentParameter(443, "Data", Controller.PortsEnumDataSource);
                                        editorBuilder.AddComponentParameter(444, "TextFieldName", "DisplayText");
                                        editorBuilder.AddComponentParameter(445, "OnDropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, value => Controller.OnDropDownPortVisibleChangedAsync(value)));
                                        editorBuilder.AddComponentParameter(446, "Value", Controller.EditModel.Ports);
                                        editorBuilder.AddComponentParameter(447, "ValueChanged", EventCallback.Factory.Create<PortTypeWrapper>(this, value => Controller.EditModel.Ports = value));
                                        editorBuilder.AddComponentParameter(448, "ValueExpression", (Expression<Func<PortTypeWrapper>>)(() => Controller.EditModel.Ports));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();

                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(450);
                                    itemsBuilder.AddComponentParameter(451, "Caption", Controller.BuscarTrad("Import de ports"));
                                    itemsBuilder.AddComponentParameter(452, "ColSpanMd", 4);
                                    itemsBuilder.AddAttribute(453, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        editorBuilder.OpenComponent<AdsSpinEdit<decimal>>(454);
                                        editorBuilder.AddComponentParameter(455, "name", "importports_spinedit");
                                        // n4 shows four decimals with group separators, so 12.5
                                        // displays as 12.5000.
                                        editorBuilder.AddComponentParameter(456, "DisplayFormat", "n4");
                                        editorBuilder.AddComponentParameter(457, "Value", Controller.EditModel.ImportPorts);
                                        editorBuilder.AddComponentParameter(458, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.ImportPorts = value));
                                        editorBuilder.AddComponentParameter(459, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.ImportPorts));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();
                                }));
                                tabBuilder.CloseComponent();

                                tabBuilder.OpenComponent<DxFormLayoutGroup>(461);
                                tabBuilder.AddComponentParameter(462, "ColSpanMd", 6);
                                tabBuilder.AddComponentParameter(463, "Caption", "Notes");
                                tabBuilder.AddComponentParameter(464, "ExpandButtonDisplayMode", GroupExpandButtonDisplayMode.Hidden);
                                tabBuilder.AddComponentParameter(465, "AnimationType", LayoutAnimationType.Slide);
                                tabBuilder.AddComponentParameter(466, "Expanded", Controller.ExpandGroups);
                                tabBuilder.AddAttribute(467, "Items", (RenderFragment)(itemsBuilder =>
                                {
                                    itemsBuilder.OpenComponent<AdsFormLayoutItem>(468);
                                    itemsBuilder.AddComponentParameter(469, "Caption", Controller.BuscarTrad("Notes"));
                                    itemsBuilder.AddComponentParameter(470, "ColSpanMd", 12);
                                    itemsBuilder.AddAttribute(471, "ChildContent", (RenderFragment<object>)(context => editorBuilder =>
                                    {
                                        // The memo starts four rows tall and can be resized only
                                        // vertically. Its text binds straight to EditModel.Notes.
                                        editorBuilder.OpenComponent<AdsMemo>(472);
                                        editorBuilder.AddComponentParameter(473, "name", "notes_memo");
                                        editorBuilder.AddComponentParameter(474, "ResizeMode", MemoResizeMode.Vertical);
                                        editorBuilder.AddComponentParameter(475, "Rows", 4);
                                        editorBuilder.AddComponentParameter(476, "Text", Controller.EditModel.Notes);
                                        editorBuilder.AddComponentParameter(477, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.Notes = value));
                                        editorBuilder.AddComponentParameter(478, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.Notes));
                                        editorBuilder.CloseComponent();
                                    }));
                                    itemsBuilder.CloseComponent();
                                }));
                                tabBuilder.CloseComponent();
                            }));
                            tabsBuilder.CloseComponent();

                            tabsBuilder.OpenComponent<DxFormLayoutTabPage>(480);
                            tabsBuilder.AddComponentParameter(481, "Id", "articles-tab");
                            // GetDependentTabsVisible is evaluated on every render, so the
                            // Articles tab appears or disappears as soon as its result changes and
                            // the form re-renders.
                            tabsBuilder.AddComponentParameter(482, "Visible", Controller.GetDependentTabsVisible());
                            tabsBuilder.AddComponentParameter(483, "Caption", Controller.BuscarTrad("Articles"));
                            tabsBuilder.AddComponentParameter(484, "ColSpanMd", 12);
                            tabsBuilder.AddAttribute(485, "ChildContent", (RenderFragment)(tabBuilder =>
                            {
                                tabBuilder.OpenComponent<ComandaCompraArticleGrid>(486);
                                // The child gets Controller.RootModel rather than EditModel.
                                // RefreshParentForm lets the grid call RefreshFormAsync, and
                                // because the callback's receiver is this form, the form
                                // re-renders afterward.
                                tabBuilder.AddComponentParameter(487, "RootModel", Controller.RootModel);
                                tabBuilder.AddComponentParameter(488, "RefreshParentForm", EventCallback.Factory.Create(this, Controller.RefreshFormAsync));
                                tabBuilder.CloseComponent();
                            }));
                            tabsBuilder.CloseComponent();

                            tabsBuilder.OpenComponent<DxFormLayoutTabPage>(490);
                            tabsBuilder.AddComponentParameter(491, "Id", "recepcio-tab");
                            // The reception tab is shown only while GetIsRecepcionarEnabled
                            // returns true. It receives the same RootModel and refresh callback as
                            // the Articles tab, so both children refresh the parent the same way.
                            tabsBuilder.AddComponentParameter(492, "Visible", Controller.GetIsRecepcionarEnabled());
                            tabsBuilder.AddComponentParameter(493, "Caption", Controller.BuscarTrad("Recepcionar"));
                            tabsBuilder.AddComponentParameter(494, "ColSpanMd", 12);
                            tabsBuilder.AddAttribute(495, "ChildContent", (RenderFragment)(tabBuilder =>
                            {
                                tabBuilder.OpenComponent<ComandaCompraRecepcio>(496);
                                tabBuilder.AddComponentParameter(497, "RootModel", Controller.RootModel);
                                tabBuilder.AddComponentParameter(498, "RefreshParentForm", EventCallback.Factory.Create(this, Controller.RefreshFormAsync));
                                tabBuilder.CloseComponent();
                            }));
                            tabsBuilder.CloseComponent();
                        }));
                        layoutBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                }));
                loadingBuilder.CloseComponent();
            }));
            __builder.CloseComponent();

            // From here on, the popups and flyouts sit outside both the loading panel and the
            // EditForm. They are not hidden during loading, and they do not receive the cascaded
            // EditContext.
            __builder.OpenComponent<AdsMessagePopup>(499);
            // GetTancarPopupVisible is a method call re-evaluated on every render. Si and No go to
            // the two handlers as EventCallback<bool> callbacks.
            __builder.AddComponentParameter(500, "Visible", Controller.GetTancarPopupVisible());
            __builder.AddComponentParameter(501, "HeaderText", Controller.BuscarTrad("Tancar"));
            __builder.AddComponentParameter(502, "BodyText", Controller.BuscarTrad("Hi han canvis sense guardar, està segur que vol sortir?"));
            __builder.AddComponentParameter(503, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(504, "SecondaryText", Controller.BuscarTrad("No"));
            __builder.AddComponentParameter(505, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptTancarAsync));
            __builder.AddComponentParameter(506, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectTancarAsync));
            __builder.CloseComponent();

            __builder.OpenComponent<AdsDeleteMessagePopup>(507);
            // The delete popup uses its own popup type and takes visibility from a property,
            // MostrarEliminarModelPopupVisible, rather than from a method call like the close
            // popup.
            __builder.AddComponentParameter(508, "Visible", Controller.MostrarEliminarModelPopupVisible);
            __builder.AddComponentParameter(509, "HeaderText", Controller.BuscarTrad("Eliminar"));
            __builder.AddComponentParameter(510, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
            __builder.AddComponentParameter(511, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(512, "SecondaryText", Controller.BuscarTrad("No"));
            __builder.AddComponentParameter(513, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
            __builder.AddComponentParameter(514, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
            __builder.CloseComponent();

            __builder.OpenComponent<DocumentExtraInfoFlyout>(515);
            __builder.AddComponentParameter(516, "IsOpen", Controller.IsImportsFlyoutVisible);
            // ImportsReq is passed to the flyout on every render. Closing the flyout hands its
            // FlyoutClosedEventArgs to TancarImportsFlyoutAsync.
            __builder.AddComponentParameter(517, "DocumentExtraInfoReq", Controller.ImportsReq);
            __builder.AddComponentParameter(518, "Closed", EventCallback.Factory.Create<FlyoutClosedEventArgs>(this, Controller.TancarImportsFlyoutAsync));
            __builder.CloseComponent();

            // This popup has no BodyText; its body is the radio group below, and its width is
            // fixed at 250px.
            __builder.OpenComponent<AdsMessagePopup>(519);
            __builder.AddComponentParameter(520, "Visible", Controller.IsMostrarReportValidationPopupVisible);
            __builder.AddComponentParameter(521, "Width", "250px");
            __builder.AddComponentParameter(522, "HeaderText", Controller.BuscarTrad("Info."));
            __builder.AddComponentParameter(523, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(524, "SecondaryText", Controller.BuscarTrad("No"));
            __builder.AddComponentParameter(525, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptMostrarReportAsync));
            __builder.AddComponentParameter(526, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectMostrarReportAsync));
            __builder.AddAttribute(527, "ChildContent", (RenderFragment)(popupBuilder =>
            {
                popupBuilder.OpenComponent<DxFormLayout>(528);
                popupBuilder.AddComponentParameter(529, "CaptionPosition", CaptionPosition.Vertical);
                popupBuilder.AddComponentParameter(530, "CssClass", "w-100");
                popupBuilder.AddAttribute(531, "ChildContent", (RenderFragment)(popupLayoutBuilder =>
                {
                    popupLayoutBuilder.OpenComponent<AdsFormLayoutItem>(532);
                    popupLayoutBuilder.AddComponentParameter(533, "Caption", Controller.BuscarTrad("Selecciona tipus d'impresió"));
                    popupLayoutBuilder.AddComponentParameter(534, "ColSpanMd", 12);
                    popupLayoutBuilder.AddAttribute(535, "ChildContent", (RenderFragment<object>)(context => radioBuilder =>
                    {
                        // The radio group offers Controller.OpcionsImpresio and writes the choice
                        // to Controller.OpcioImpresioSel. DocumentReportViewer receives that same
                        // property as OpcioImpresio, so the option chosen here is the one the
                        // viewer gets when the report popup renders it.
                        radioBuilder.OpenComponent<DxRadioGroup<TipusImpresioEnum, TipusImpresioEnum>>(536);
                        radioBuilder.AddComponentParameter(537, "Data", Controller.OpcionsImpresio);
                        radioBuilder.AddComponentParameter(538, "Value", Controller.OpcioImpresioSel);
                        radioBuilder.AddComponentParameter(539, "ValueChanged", EventCallback.Factory.Create<TipusImpresioEnum>(this, value => Controller.OpcioImpresioSel = value));
                        radioBuilder.AddComponentParameter(540, "ValueExpression", (Expression<Func<TipusImpresioEnum>>)(() => Controller.OpcioImpresioSel));
                        radioBuilder.CloseComponent();
                    }));
                    popupLayoutBuilder.CloseComponent();
                }));
                popupBuilder.CloseComponent();
            }));
            __builder.CloseComponent();

            // The report popup's only content is DocumentReportViewer, and its visibility comes
            // from Controller.IsReportPopupVisible.
            __builder.OpenComponent<AdsReportPopup>(541);
            __builder.AddComponentParameter(542, "Visible", Controller.IsReportPopupVisible);
            // OnClosed is a plain Func<Task>, not an EventCallback. Invoking it does not by itself
            // re-render this form, so any visible change after closing depends on something else
            // requesting a render.
            __builder.AddComponentParameter(543, "OnClosed", (Func<Task>)Controller.OnTancarReportAsync);
            __builder.AddAttribute(544, "ChildContent", (RenderFragment)(reportBuilder =>
            {
                reportBuilder.OpenComponent<DocumentReportViewer>(545);
                // GetReportAsync is passed as a delegate and is not called during this render, so
                // building the XtraReport is left to the viewer.
                reportBuilder.AddComponentParameter(546, "OnGetReportAsync", (Func<Task<XtraReport>>)GetReportAsync);
                reportBuilder.AddComponentParameter(547, "OpcioImpresio", Controller.OpcioImpresioSel);
                reportBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
