/*
 * Renders a modal editor for a single line of Controller.EditModel, with fields for the article,
 * quantities, price, discounts, tax, a checkbox and a memo, laid out on one tab. Each editor is
 * bound two ways, so user edits are written straight back into EditModel. Dropdowns, selections,
 * saving, deleting and closing are routed to Controller methods. The Guardar button submits the
 * EditForm, which validates through FluentValidation and then calls HandleValidSubmitAsync or
 * HandleInvalidSubmitAsync. Two confirmation popups, one for closing with unsaved changes and one
 * for deleting, show or hide according to controller state.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Facade.UI.Abstractions.Model.Factures.Compres;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;
using FluentValidation;
using FluentValidation.Resources;
using MyApp.BlazorServer.Abstractions;
using MyApp.Common;
using MyApp.Facade.UI.Abstractions.ViewService;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections;
using MyApp.Application.Features.TipusIvaFeatures.Projections;
using MediatR;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using AutoMapper;
using MyApp.CommonPlugin.Application.Features.ParametreFeatures.Projections;
using MyApp.CommonPlugin.Facade.UI.Abstractions.Model.METAModels.METAObj;

namespace MyApp.ComandesCompra.StdFormPlugin.Components;

/// <summary>
/// Holds no state of its own. Every value it shows and every event it handles goes through the
/// inherited Controller, so changing how a field behaves means changing the controller member that
/// field is wired to, not this class.
/// </summary>
public class ComandaCompraArticleForm : ComandaCompraArticleFormBase
{
    /// <summary>
    /// Rebuilds the whole UI as one render tree on every render. The first integer argument of each
    /// builder call is a sequence number that Blazor's diff uses to match frames between renders.
    /// These numbers are literal constants, unique within the method, and they increase in source
    /// order. Because of that, the guarded block appearing or disappearing does not shift the
    /// numbers of anything else. A newly inserted element needs its own unused constant, not a
    /// value computed at run time.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Emitted before the guard, so it is present even when nothing else renders. It is a plain
        // style element, so while this component is on the page its rule applies to the whole
        // document. It caps the width of every popup matched by the DevExpress modal selector, not
        // only this one. The !important flag lets it override any width the popup's own styles
        // set.
        __builder.AddMarkupContent(0, "<style>\r\n    .dxbl-modal > .dxbl-modal-root > .dxbl-popup {\r\n        max-width: 800px !important;\r\n    }\r\n</style>");
        // All three members must be non-null before anything else is drawn. The bindings
        // dereference EditModel directly, and two spin editors read RootModel.DecimalPreu, so
        // rendering without this check would throw NullReferenceException. While any of the three
        // is null, the output is only the style block above. The close and delete confirmation
        // popups live inside this same block, so they are absent too.
        if (Controller != null && Controller.EditModel != null && Controller.RootModel != null)
        {
            // Outer dialog for the line editor. Its visibility is read from
            // Controller.GetPopupVisible() on each render, so the controller opens and closes it
            // by changing its own state. Every EventCallback here is created with this as its
            // receiver. That makes the component re-render once the handler's task completes,
            // which is how controller state changes reach the screen.
            __builder.OpenComponent<MyApp.BlazorComponents.DialogsWindows.AdsFormPopup>(1);
            __builder.AddComponentParameter(2, "Visible", 
#nullable restore
#line 58 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                           Controller.GetPopupVisible()

#line default
#line hidden
#nullable disable
            );
            // Each caption, tooltip and button text is a literal passed to Controller.BuscarTrad
            // at render time, and what appears on screen is whatever that call returns. Editing
            // one of these literals therefore changes the argument BuscarTrad receives, not only
            // the words the user sees. All of these calls run again on every render.
            __builder.AddComponentParameter(3, "HeaderText", 
#nullable restore
#line 59 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Línia d'artícles")

#line default
#line hidden
#nullable disable
            );
            // A close started by the popup itself, rather than by the Tancar toolbar item, goes to
            // PopupClosingAsync with DevExpress's PopupClosingEventArgs. The two close paths
            // therefore reach different controller methods, and any unsaved-changes handling has
            // to be covered in both.
            __builder.AddComponentParameter(4, "OnClosing", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.PopupClosingEventArgs>(this, 
#nullable restore
#line 61 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.PopupClosingAsync

#line default
#line hidden
#nullable disable
            ));
            // HandleValidSubmitAsync is used here as an EventCallback<bool> and again below as the
            // EditForm's EventCallback<EditContext> for OnValidSubmit. Its signature, or its
            // overloads, must convert to both callback types. Changing it to suit one use can stop
            // the other from compiling.
            __builder.AddComponentParameter(5, "OnSaving", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
#nullable restore
#line 63 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.HandleValidSubmitAsync

#line default
#line hidden
#nullable disable
            ));
            // Popup body. Each nested lambda receives its own builder for the child fragment it
            // describes. All of them close over this component, so Controller and EditModel are
            // read afresh whenever a fragment renders, never captured once.
            __builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "m-1");
                // Wraps the entire form. Visible follows Controller.IsLoadingForm. With
                // IsContentVisible set to false, the wrapped form is hidden while the panel shows,
                // so the fields can be neither seen nor edited while IsLoadingForm is true.
                __builder2.OpenComponent<DevExpress.Blazor.DxLoadingPanel>(9);
                __builder2.AddComponentParameter(10, "Visible", 
#nullable restore
#line 66 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                 Controller.IsLoadingForm

#line default
#line hidden
#nullable disable
                );
                __builder2.AddComponentParameter(11, "Text", 
#nullable restore
#line 67 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                            Controller.BuscarTrad("Carregant")

#line default
#line hidden
#nullable disable
                );
                __builder2.AddComponentParameter(12, "CssClass", "w-100 h-75");
                __builder2.AddComponentParameter(13, "IsContentVisible", 
#nullable restore
#line 69 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                            false

#line default
#line hidden
#nullable disable
                );
                __builder2.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Owns the EditContext for Controller.EditModel. Because both OnValidSubmit
                    // and OnInvalidSubmit are supplied, a submit runs validation first and then
                    // calls exactly one of them, depending on the result; Blazor rejects adding
                    // OnSubmit alongside these. EditForm creates a new EditContext whenever the
                    // Model reference changes. Replacing EditModel with another object therefore
                    // resets validation messages and modified-field tracking.
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(15);
                    // The lowercase name matches no EditForm parameter, since parameter matching
                    // ignores case and EditForm has none by that name. It therefore falls into the
                    // form's captured additional attributes and is emitted on the rendered form
                    // element.
                    __builder3.AddComponentParameter(16, "name", "comandacompraarticle_form");
                    __builder3.AddComponentParameter(17, "Model", (object)
#nullable restore
#line 72 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                          Controller.EditModel

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(18, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, 
#nullable restore
#line 72 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                               Controller.HandleValidSubmitAsync

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(19, "OnInvalidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, 
#nullable restore
#line 72 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                                   Controller.HandleInvalidSubmitAsync

#line default
#line hidden
#nullable disable
                    ));
                    // EditForm cascades its EditContext to everything rendered in this fragment.
                    // That is why the validator, the toolbar holding the submit item, and the
                    // ValidationSummary are all placed here rather than beside the form.
                    __builder3.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((EditFormContext) => (__builder4) => {
                        // Lays out the fields with each caption above its editor. It stretches to
                        // the full width through the w-100 class.
                        __builder4.OpenComponent<DevExpress.Blazor.DxFormLayout>(21);
                        __builder4.AddComponentParameter(22, "CaptionPosition", DevExpress.Blazor.CaptionPosition.Vertical);
                        __builder4.AddComponentParameter(23, "CssClass", "w-100");
                        __builder4.AddAttribute(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Connects FluentValidation to the cascaded EditContext, so EditModel
                            // is validated by a FluentValidation validator both per field and on
                            // submit. With DisableAssemblyScanning set to true, loaded assemblies
                            // are not searched. The validator for EditModel's type must therefore
                            // be obtainable from the dependency-injection container.
                            __builder5.OpenComponent<Blazored.FluentValidation.FluentValidationValidator>(25);
                            __builder5.AddComponentParameter(26, "DisableAssemblyScanning", 
#nullable restore
#line 78 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                true

#line default
#line hidden
#nullable disable
                            );
                            // Every Open call must be matched by a Close call in nesting order. A
                            // dropped or extra close mis-nests every frame that follows, so
                            // components added here need both calls.
                            __builder5.CloseComponent();
                            // Whitespace-only markup strings like this one are inert text nodes.
                            // They take a sequence number but render nothing visible, and they can
                            // be kept or removed without affecting behaviour.
                            __builder5.AddMarkupContent(27, "\r\n\r\n                        ");
                            // ActiveTabIndex is bound both ways: its value comes from
                            // Controller.ActiveTabIndex, and the change callback writes the new
                            // index back. The controller can switch tabs by setting the property,
                            // and a tab the user picks survives re-renders. Only one tab page is
                            // declared below, so index 0 is the only one with a page.
                            __builder5.OpenComponent<DevExpress.Blazor.DxFormLayoutTabPages>(28);
                            __builder5.AddComponentParameter(29, "ActiveTabIndex", 
#nullable restore
#line 80 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                    Controller.ActiveTabIndex

#line default
#line hidden
#nullable disable
                            );
                            // The inferred callback assigns the incoming value to the property.
                            // Its last argument only supplies the current value so the callback's
                            // type can be inferred; it is not a default or a fallback.
                            __builder5.AddComponentParameter(30, "ActiveTabIndexChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.ActiveTabIndex = __value, Controller.ActiveTabIndex)));
                            __builder5.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<DevExpress.Blazor.DxFormLayoutTabPage>(32);
                                __builder6.AddComponentParameter(33, "Caption", 
#nullable restore
#line 82 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                              Controller.BuscarTrad("Article")

#line default
#line hidden
#nullable disable
                                );
                                __builder6.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    // Article item. The medium-breakpoint spans of the first four
                                    // items are 4, 2, 4 and 2, which sum to 12. The next six items
                                    // are 2 each, which also sums to 12. The Iva group is 4, 2, 2,
                                    // 2 and 2 (12), counting the empty spacer, and Observ. takes
                                    // 12 alone. In a 12-column grid, each group therefore fills
                                    // exactly one line.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(35);
                                    __builder7.AddComponentParameter(36, "Caption", 
#nullable restore
#line 84 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Article")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(37, "ColSpanMd", 
#nullable restore
#line 85 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    4

#line default
#line hidden
#nullable disable
                                    );
                                    // This is only a CSS class on the caption; it marks the field
                                    // visually but enforces nothing. Whether Article must have a
                                    // value is decided by the FluentValidation validator. The same
                                    // holds for the Unitats and Iva captions below.
                                    __builder7.AddComponentParameter(38, "CaptionCssClass", "required-caption");
                                    __builder7.AddAttribute(39, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        // Article picker fed by Controller.ArticlesDataSource. The
                                        // bool callback forwards to
                                        // OnDropDownArticleVisibleChangedAsync, and choosing an
                                        // item also passes that item to
                                        // OnSelectedArticleEventHandlerAsync. Separately, the
                                        // value is bound two ways to EditModel.Article, and the
                                        // expression () => EditModel.Article names the field so
                                        // validation messages for Article attach to this editor.
                                        // The "{0} {1}" format has two placeholders, the same
                                        // count as the list columns declared below. Read-only
                                        // state comes from GetIsFormReadOnly().
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsComboBox_0<MyApp.Application.Features.ArticleFeatures.Projections.ArticleComandaCompraMinimalRes, MyApp.Application.Features.ArticleFeatures.Projections.ArticleComandaCompraMinimalRes>(__builder8, 40, 41, "codiarticle_combobox", 42, 
#nullable restore
#line 88 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                                                                          Controller.ArticlesDataSource

#line default
#line hidden
#nullable disable
                                        , 43, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (value) => Controller.OnDropDownArticleVisibleChangedAsync(value)), 44, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.ArticleFeatures.Projections.ArticleComandaCompraMinimalRes>(this, (value) => Controller.OnSelectedArticleEventHandlerAsync(value)), 45, "{0} {1}", 46, 
#nullable restore
#line 91 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                                                                                     Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 47, Controller.EditModel.Article, 48, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.ArticleFeatures.Projections.ArticleComandaCompraMinimalRes>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.Article = __value, Controller.EditModel.Article)), 49, () => Controller.EditModel.Article, 50, ((__builder9) => {
                                            // Dropdown list columns. FieldName is a string that
                                            // must match a property of
                                            // ArticleComandaCompraMinimalRes exactly as spelled. A
                                            // misspelling compiles without error and only shows up
                                            // when the list renders.
                                            __builder9.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(51);
                                            __builder9.AddComponentParameter(52, "FieldName", "CodiArticle");
                                            __builder9.AddComponentParameter(53, "Caption", 
#nullable restore
#line 114 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                Controller.BuscarTrad("Codi")

#line default
#line hidden
#nullable disable
                                            );
                                            __builder9.AddComponentParameter(54, "Width", "15px");
                                            __builder9.CloseComponent();
                                            __builder9.AddMarkupContent(55, "\r\n                                            ");
                                            __builder9.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(56);
                                            __builder9.AddComponentParameter(57, "FieldName", "NomArticle");
                                            __builder9.AddComponentParameter(58, "Caption", 
#nullable restore
#line 116 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                 Controller.BuscarTrad("Descripció")

#line default
#line hidden
#nullable disable
                                            );
                                            __builder9.AddComponentParameter(59, "Width", "50px");
                                            __builder9.CloseComponent();
                                        }));
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(60, "\r\n                                ");
                                    // Enabled is fixed at false, so the user cannot type here. The
                                    // text shown is whatever EditModel.CodiUnitatArticle holds at
                                    // render time. The TextChanged binding writes back only if the
                                    // box itself raises a change.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(61);
                                    __builder7.AddComponentParameter(62, "Caption", 
#nullable restore
#line 122 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Tipus unitats")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(63, "ColSpanMd", 
#nullable restore
#line 123 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(64, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __builder8.OpenComponent<MyApp.BlazorComponents.AdsTextBox>(65);
                                        __builder8.AddComponentParameter(66, "name", "coditipusunitat_textbox");
                                        __builder8.AddComponentParameter(67, "Enabled", false);
                                        __builder8.AddComponentParameter(68, "ReadOnly", 
#nullable restore
#line 126 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                  Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        );
                                        __builder8.AddComponentParameter(69, "Text", 
#nullable restore
#line 127 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                Controller.EditModel.CodiUnitatArticle

#line default
#line hidden
#nullable disable
                                        );
                                        __builder8.AddComponentParameter(70, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.CodiUnitatArticle = __value, Controller.EditModel.CodiUnitatArticle)));
                                        __builder8.AddComponentParameter(71, "TextExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Controller.EditModel.CodiUnitatArticle));
                                        __builder8.CloseComponent();
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(72, "\r\n                                ");
                                    // Free-text description, editable unless GetIsFormReadOnly()
                                    // returns true. Edits go straight into EditModel.Descripcio
                                    // through TextChanged. TextExpression identifies that
                                    // property, so validation messages for Descripcio appear
                                    // against this box.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(73);
                                    __builder7.AddComponentParameter(74, "Caption", 
#nullable restore
#line 132 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Descripció")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(75, "ColSpanMd", 
#nullable restore
#line 133 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    4

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(76, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __builder8.OpenComponent<MyApp.BlazorComponents.AdsTextBox>(77);
                                        __builder8.AddComponentParameter(78, "name", "descripcio_textedit");
                                        __builder8.AddComponentParameter(79, "ReadOnly", 
#nullable restore
#line 136 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                  Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        );
                                        __builder8.AddComponentParameter(80, "Text", 
#nullable restore
#line 137 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                Controller.EditModel.Descripcio

#line default
#line hidden
#nullable disable
                                        );
                                        __builder8.AddComponentParameter(81, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.Descripcio = __value, Controller.EditModel.Descripcio)));
                                        __builder8.AddComponentParameter(82, "TextExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Controller.EditModel.Descripcio));
                                        __builder8.CloseComponent();
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(83, "\r\n                                ");
                                    // Unlike the article and Iva pickers, this one has no
                                    // selection handler: choosing an item only writes
                                    // EditModel.SerieLot through the binding. It receives both
                                    // GetSerieLotEnabled() and GetIsFormReadOnly(), so the
                                    // controller sets its enabled and read-only states separately.
                                    // Its one-placeholder "{0}" format matches its single list
                                    // column, CodiSerieLot, whose caption is the Descripció text.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(84);
                                    __builder7.AddComponentParameter(85, "Caption", 
#nullable restore
#line 142 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("N. Serie/Lot")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(86, "ColSpanMd", 
#nullable restore
#line 143 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(87, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        // The dropdown callback here is written as async value =>
                                        // await ..., while the other pickers pass the call
                                        // directly. Both forms produce a Task-returning handler
                                        // that the EventCallback awaits before re-rendering, so
                                        // they behave the same.
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsComboBox_1<MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections.SerieLotMinimalRes, MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections.SerieLotMinimalRes>(__builder8, 88, 89, "serielot_combobox", 90, 
#nullable restore
#line 146 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                                                                           Controller.SerieLotsDataSource

#line default
#line hidden
#nullable disable
                                        , 91, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this
#nullable restore
#line 150 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                           , async value => await Controller.OnDropDownSerieLotVisibleChangedAsync(value)

#line default
#line hidden
#nullable disable
                                        ), 92, "{0}", 93, 
#nullable restore
#line 151 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                             Controller.GetSerieLotEnabled()

#line default
#line hidden
#nullable disable
                                        , 94, 
#nullable restore
#line 152 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                      Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 95, Controller.EditModel.SerieLot, 96, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.ExistenciaSerieLotFeatures.Projections.SerieLotMinimalRes>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.SerieLot = __value, Controller.EditModel.SerieLot)), 97, () => Controller.EditModel.SerieLot, 98, ((__builder9) => {
                                            __builder9.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(99);
                                            __builder9.AddComponentParameter(100, "FieldName", "CodiSerieLot");
                                            __builder9.AddComponentParameter(101, "Caption", 
#nullable restore
#line 156 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                Controller.BuscarTrad("Descripció")

#line default
#line hidden
#nullable disable
                                            );
                                            __builder9.AddComponentParameter(102, "Width", "65px");
                                            __builder9.CloseComponent();
                                        }));
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(103, "\r\n                                ");
                                    // Quantitat1 and Quantitat2, shown below under Caixes and
                                    // Unitats, are separate bound decimals, and only the second
                                    // carries the required caption. Nothing in this markup links
                                    // the two values. Any relation between them has to come from
                                    // the controller or the validator.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(104);
                                    __builder7.AddComponentParameter(105, "Caption", 
#nullable restore
#line 162 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Caixes")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(106, "ColSpanMd", 
#nullable restore
#line 163 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(107, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_2<decimal>(__builder8, 108, 109, "quantitat1_spinedit", 110, 
#nullable restore
#line 166 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                          Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 111, 
#nullable restore
#line 167 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                             Controller.EditModel.Quantitat1

#line default
#line hidden
#nullable disable
                                        , 112, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.Quantitat1 = __value, Controller.EditModel.Quantitat1)), 113, () => Controller.EditModel.Quantitat1);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(114, "\r\n                                ");
                                    // Unitats editor bound to EditModel.Quantitat2. As with the
                                    // other spin editors, the expression argument () => Quantitat2
                                    // lets validation messages for that property show on this
                                    // field.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(115);
                                    __builder7.AddComponentParameter(116, "Caption", 
#nullable restore
#line 172 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Unitats")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(117, "ColSpanMd", 
#nullable restore
#line 173 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(118, "CaptionCssClass", "required-caption");
                                    __builder7.AddAttribute(119, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_3<decimal>(__builder8, 120, 121, "quantitat2_spinedit", 122, 
#nullable restore
#line 176 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                          Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 123, 
#nullable restore
#line 177 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                             Controller.EditModel.Quantitat2

#line default
#line hidden
#nullable disable
                                        , 124, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.Quantitat2 = __value, Controller.EditModel.Quantitat2)), 125, () => Controller.EditModel.Quantitat2);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(126, "\r\n                                ");
                                    // Bound to EditModel.PreuAmbDivisa. Both this editor and Dte.
                                    // Unitat receive Controller.RootModel.DecimalPreu as an extra
                                    // argument, a value taken from the root model rather than from
                                    // the line. That is why the guard requires RootModel to be
                                    // non-null. A change to DecimalPreu on the root model affects
                                    // both editors on the next render.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(127);
                                    __builder7.AddComponentParameter(128, "Caption", 
#nullable restore
#line 182 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Preu")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(129, "ColSpanMd", 
#nullable restore
#line 183 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(130, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_4<decimal>(__builder8, 131, 132, "preu_spinedit", 133, 
#nullable restore
#line 186 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.RootModel.DecimalPreu

#line default
#line hidden
#nullable disable
                                        , 134, 
#nullable restore
#line 187 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 135, 
#nullable restore
#line 188 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.EditModel.PreuAmbDivisa

#line default
#line hidden
#nullable disable
                                        , 136, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.PreuAmbDivisa = __value, Controller.EditModel.PreuAmbDivisa)), 137, () => Controller.EditModel.PreuAmbDivisa);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(138, "\r\n                                ");
                                    // Bound to EditModel.DescompteUnit. It shares the same
                                    // RootModel.DecimalPreu argument as Preu, so the two
                                    // price-related editors always receive the same value for it.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(139);
                                    __builder7.AddComponentParameter(140, "Caption", 
#nullable restore
#line 192 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Dte. Unitat")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(141, "ColSpanMd", 
#nullable restore
#line 193 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(142, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_5<decimal>(__builder8, 143, 144, "descompteunitat_spinedit", 145, 
#nullable restore
#line 196 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.RootModel.DecimalPreu

#line default
#line hidden
#nullable disable
                                        , 146, 
#nullable restore
#line 197 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 147, 
#nullable restore
#line 198 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                Controller.EditModel.DescompteUnit

#line default
#line hidden
#nullable disable
                                        , 148, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.DescompteUnit = __value, Controller.EditModel.DescompteUnit)), 149, () => Controller.EditModel.DescompteUnit);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(150, "\r\n                                ");
                                    // Bound to EditModel.PercentDescompte1 with the string "P2".
                                    // Under the standard .NET P2 numeric format, a stored 0.15
                                    // displays as 15.00 % in the invariant culture, while a stored
                                    // 15 would display as 1,500.00 %. The scale that EditModel
                                    // keeps must therefore match the format used here.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(151);
                                    __builder7.AddComponentParameter(152, "Caption", 
#nullable restore
#line 202 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("% dte. 1")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(153, "ColSpanMd", 
#nullable restore
#line 203 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(154, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_6<decimal>(__builder8, 155, 156, "percentdte1_spinedit", 157, "P2", 158, 
#nullable restore
#line 206 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                     Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 159, 
#nullable restore
#line 207 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                               Controller.EditModel.PercentDescompte1

#line default
#line hidden
#nullable disable
                                        , 160, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.PercentDescompte1 = __value, Controller.EditModel.PercentDescompte1)), 161, () => Controller.EditModel.PercentDescompte1);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(162, "\r\n                                ");
                                    // Same settings as % dte. 1, but bound to PercentDescompte2.
                                    // The two percentages are stored separately, and nothing in
                                    // this markup combines them.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(163);
                                    __builder7.AddComponentParameter(164, "Caption", 
#nullable restore
#line 212 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("% dte. 2")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(165, "ColSpanMd", 
#nullable restore
#line 213 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(166, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_7<decimal>(__builder8, 167, 168, "percentdte2_spinedit", 169, "P2", 170, 
#nullable restore
#line 216 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                     Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 171, 
#nullable restore
#line 217 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                               Controller.EditModel.PercentDescompte2

#line default
#line hidden
#nullable disable
                                        , 172, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.PercentDescompte2 = __value, Controller.EditModel.PercentDescompte2)), 173, () => Controller.EditModel.PercentDescompte2);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(174, "\r\n                                ");
                                    // Iva picker, wired like the article picker. Its items come
                                    // from TipusIvasDataSource, and its bool callback goes to
                                    // OnDropDownTipusIvaVisibleChangedAsync. Choosing an item also
                                    // calls OnSelectedTipusIvaEventHandlerAsync. It is bound two
                                    // ways to EditModel.TipusIva and carries the required caption.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(175);
                                    __builder7.AddComponentParameter(176, "Caption", 
#nullable restore
#line 222 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Iva")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(177, "ColSpanMd", 
#nullable restore
#line 223 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    4

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(178, "CaptionCssClass", "required-caption");
                                    __builder7.AddAttribute(179, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsComboBox_8<MyApp.Application.Features.TipusIvaFeatures.Projections.TipusIvaMinimalRes, MyApp.Application.Features.TipusIvaFeatures.Projections.TipusIvaMinimalRes>(__builder8, 180, 181, "iva_combobox", 182, 
#nullable restore
#line 226 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                                                                        Controller.TipusIvasDataSource

#line default
#line hidden
#nullable disable
                                        , 183, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (value) => Controller.OnDropDownTipusIvaVisibleChangedAsync(value)), 184, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.TipusIvaFeatures.Projections.TipusIvaMinimalRes>(this, (value) => Controller.OnSelectedTipusIvaEventHandlerAsync(value)), 185, "{0} {1}", 186, 
#nullable restore
#line 229 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                                                                                                 Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 187, Controller.EditModel.TipusIva, 188, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.TipusIvaFeatures.Projections.TipusIvaMinimalRes>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.TipusIva = __value, Controller.EditModel.TipusIva)), 189, () => Controller.EditModel.TipusIva, 190, ((__builder9) => {
                                            // Columns CodiTipusIva and NomIva fill the two
                                            // placeholders of the "{0} {1}" format above. Their
                                            // FieldName strings must match properties of
                                            // TipusIvaMinimalRes as spelled.
                                            __builder9.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(191);
                                            __builder9.AddComponentParameter(192, "FieldName", "CodiTipusIva");
                                            __builder9.AddComponentParameter(193, "Caption", 
#nullable restore
#line 252 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                Controller.BuscarTrad("Codi")

#line default
#line hidden
#nullable disable
                                            );
                                            __builder9.AddComponentParameter(194, "Width", "15px");
                                            __builder9.CloseComponent();
                                            __builder9.AddMarkupContent(195, "\r\n                                            ");
                                            __builder9.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(196);
                                            __builder9.AddComponentParameter(197, "FieldName", "NomIva");
                                            __builder9.AddComponentParameter(198, "Caption", 
#nullable restore
#line 254 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                                 Controller.BuscarTrad("Descripció")

#line default
#line hidden
#nullable disable
                                            );
                                            __builder9.AddComponentParameter(199, "Width", "50px");
                                            __builder9.CloseComponent();
                                        }));
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(200, "\r\n                                ");
                                    // Bound to EditModel.PercentIva with the same "P2" string as
                                    // the discount fields, so the same scale rule applies. Two
                                    // fixed false arguments come before the format string. Unlike
                                    // the other spin editors, their values do not depend on
                                    // controller state.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(201);
                                    __builder7.AddComponentParameter(202, "Caption", 
#nullable restore
#line 260 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("% IVA")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(203, "ColSpanMd", 
#nullable restore
#line 261 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(204, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_9<decimal>(__builder8, 205, 206, "percentIva_spinedit", 207, false, 208, false, 209, "P2", 210, 
#nullable restore
#line 264 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                        Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 211, 
#nullable restore
#line 265 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                       Controller.EditModel.PercentIva

#line default
#line hidden
#nullable disable
                                        , 212, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.PercentIva = __value, Controller.EditModel.PercentIva)), 213, () => Controller.EditModel.PercentIva);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(214, "\r\n                                ");
                                    // Same setup as % IVA, including the two fixed false arguments
                                    // and "P2", but bound to EditModel.PercentRecarrec.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(215);
                                    __builder7.AddComponentParameter(216, "Caption", 
#nullable restore
#line 270 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("% rec.")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(217, "ColSpanMd", 
#nullable restore
#line 271 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(218, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsSpinEdit_10<decimal>(__builder8, 219, 220, "percentRec_spinedit", 221, false, 222, false, 223, "P2", 224, 
#nullable restore
#line 274 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                        Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        , 225, 
#nullable restore
#line 275 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                       Controller.EditModel.PercentRecarrec

#line default
#line hidden
#nullable disable
                                        , 226, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.PercentRecarrec = __value, Controller.EditModel.PercentRecarrec)), 227, () => Controller.EditModel.PercentRecarrec);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(228, "\r\n                                ");
                                    // Item with no caption and no content. It only occupies two
                                    // columns, so the Iva group totals 12 (4+2+2+2+2) and Rebuda
                                    // sits at the end of that line. In a 12-column flow, removing
                                    // it would move Rebuda one slot to the left.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(229);
                                    __builder7.AddComponentParameter(230, "ColSpanMd", 
#nullable restore
#line 279 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(231, "\r\n                                ");
                                    // Checkbox bound two ways to EditModel.Rebuda. Its two leading
                                    // arguments, false and true, are fixed and do not change with
                                    // controller state. Unlike the other editors, it is not given
                                    // GetIsFormReadOnly().
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(232);
                                    __builder7.AddComponentParameter(233, "Caption", 
#nullable restore
#line 280 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Rebuda")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(234, "ColSpanMd", 
#nullable restore
#line 281 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    2

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(235, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm.TypeInference.CreateAdsCheckBox_11<bool>(__builder8, 236, 237, "rebuda_checkbox", 238, false, 239, true, 240, 
#nullable restore
#line 284 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                              Controller.EditModel.Rebuda

#line default
#line hidden
#nullable disable
                                        , 241, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.Rebuda = __value, Controller.EditModel.Rebuda)), 242, () => Controller.EditModel.Rebuda);
                                    }));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(243, "\r\n                                ");
                                    // Full-width memo spanning 12 columns, showing four rows and
                                    // resizable only vertically. It is bound like the text boxes
                                    // to EditModel.Observacio and becomes read-only with the rest
                                    // of the form.
                                    __builder7.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(244);
                                    __builder7.AddComponentParameter(245, "Caption", 
#nullable restore
#line 289 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                  Controller.BuscarTrad("Observ.")

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddComponentParameter(246, "ColSpanMd", 
#nullable restore
#line 290 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    12

#line default
#line hidden
#nullable disable
                                    );
                                    __builder7.AddAttribute(247, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder8) => {
                                        __builder8.OpenComponent<MyApp.BlazorComponents.AdsMemo>(248);
                                        __builder8.AddComponentParameter(249, "name", "observacio_memo");
                                        __builder8.AddComponentParameter(250, "ResizeMode", DevExpress.Blazor.MemoResizeMode.Vertical);
                                        __builder8.AddComponentParameter(251, "Rows", 4);
                                        __builder8.AddComponentParameter(252, "ReadOnly", 
#nullable restore
#line 293 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                             Controller.GetIsFormReadOnly()

#line default
#line hidden
#nullable disable
                                        );
                                        __builder8.AddComponentParameter(253, "Text", 
#nullable restore
#line 294 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                   Controller.EditModel.Observacio

#line default
#line hidden
#nullable disable
                                        );
                                        __builder8.AddComponentParameter(254, "TextChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.EditModel.Observacio = __value, Controller.EditModel.Observacio)));
                                        __builder8.AddComponentParameter(255, "TextExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Controller.EditModel.Observacio));
                                        __builder8.CloseComponent();
                                    }));
                                    __builder7.CloseComponent();
                                }));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(256, "\r\n\r\n                    ");
                        // The toolbar is placed inside the EditForm fragment because the Guardar
                        // item submits the form. An HTML submit button only submits a form element
                        // that contains it, so moving the toolbar outside would stop Guardar from
                        // saving.
                        __builder4.OpenComponent<MyApp.BlazorComponents.Navigation.AdsPopupToolbar>(257);
                        __builder4.AddAttribute(258, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Toggle for the layout groups; its click goes to
                            // Controller.CanviarEstatGroups. Name is a fixed identifier, while the
                            // visible tooltip and adaptive text go through BuscarTrad.
                            __builder5.OpenComponent<DevExpress.Blazor.DxToolbarItem>(259);
                            __builder5.AddComponentParameter(260, "BeginGroup", true);
                            __builder5.AddComponentParameter(261, "Name", "Activar/Desactivar Groups");
                            __builder5.AddComponentParameter(262, "IconCssClass", "tb-icon fa-solid fa-eye");
                            __builder5.AddComponentParameter(263, "Tooltip", 
#nullable restore
#line 300 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                 Controller.BuscarTrad("Activar/Desactivar grups")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(264, "AdaptiveText", 
#nullable restore
#line 301 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    Controller.BuscarTrad("A/D grups")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(265, "Alignment", DevExpress.Blazor.ToolbarItemAlignment.Left);
                            __builder5.AddComponentParameter(266, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.ToolbarItemClickEventArgs>(this, 
#nullable restore
#line 303 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                            Controller.CanviarEstatGroups

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(267, "\r\n\r\n                        ");
                            // Errors button, shown only while IsValidationFlyoutButtonVisible is
                            // true. Its click goes to CanviarEstatValidationFlyout. Its Id is a
                            // fixed string, so anything that looks it up depends on that exact
                            // spelling.
                            __builder5.OpenComponent<DevExpress.Blazor.DxToolbarItem>(268);
                            __builder5.AddComponentParameter(269, "Id", "ValidationFlyoutTarget");
                            __builder5.AddComponentParameter(270, "BeginGroup", true);
                            __builder5.AddComponentParameter(271, "Name", "Errors");
                            __builder5.AddComponentParameter(272, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
                            __builder5.AddComponentParameter(273, "Tooltip", 
#nullable restore
#line 309 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                 Controller.BuscarTrad("Errors")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(274, "AdaptiveText", 
#nullable restore
#line 310 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    Controller.BuscarTrad("Errors")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(275, "Alignment", DevExpress.Blazor.ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(276, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.ToolbarItemClickEventArgs>(this, 
#nullable restore
#line 312 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                            Controller.CanviarEstatValidationFlyout

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.AddComponentParameter(277, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Light);
                            __builder5.AddComponentParameter(278, "RenderStyleMode", DevExpress.Blazor.ToolbarItemRenderStyleMode.Outline);
                            __builder5.AddComponentParameter(279, "Visible", 
#nullable restore
#line 315 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                           Controller.IsValidationFlyoutButtonVisible

#line default
#line hidden
#nullable disable
                            );
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(280, "\r\n\r\n                        ");
                            // SubmitFormOnClick makes this item a submit button for the enclosing
                            // EditForm, which is why it has no Click handler. Saving runs through
                            // EditForm validation and then HandleValidSubmitAsync or
                            // HandleInvalidSubmitAsync. Enabled is re-evaluated from GetCanSave()
                            // on every render.
                            __builder5.OpenComponent<DevExpress.Blazor.DxToolbarItem>(281);
                            __builder5.AddComponentParameter(282, "BeginGroup", true);
                            __builder5.AddComponentParameter(283, "Name", "Guardar");
                            __builder5.AddComponentParameter(284, "Text", 
#nullable restore
#line 319 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Guardar")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(285, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Dark);
                            __builder5.AddComponentParameter(286, "AdaptiveText", 
#nullable restore
#line 321 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    Controller.BuscarTrad("Guardar")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(287, "Alignment", DevExpress.Blazor.ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(288, "Enabled", 
#nullable restore
#line 323 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                     Controller.GetCanSave()

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(289, "SubmitFormOnClick", true);
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(290, "\r\n\r\n                        ");
                            // Its click calls EliminarModelAsync, and it is enabled by
                            // IsEliminarModelButtonEnabled. The confirmation popup further down is
                            // driven separately by MostrarEliminarModelPopupVisible. It is visible
                            // only while the controller has that flag set, whatever this button
                            // did.
                            __builder5.OpenComponent<DevExpress.Blazor.DxToolbarItem>(291);
                            __builder5.AddComponentParameter(292, "BeginGroup", true);
                            __builder5.AddComponentParameter(293, "Name", "Eliminar");
                            __builder5.AddComponentParameter(294, "Text", 
#nullable restore
#line 329 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Eliminar")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(295, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Light);
                            __builder5.AddComponentParameter(296, "AdaptiveText", 
#nullable restore
#line 331 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    Controller.BuscarTrad("Eliminar")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(297, "Alignment", DevExpress.Blazor.ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(298, "Enabled", 
#nullable restore
#line 333 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                     Controller.IsEliminarModelButtonEnabled

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(299, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.ToolbarItemClickEventArgs>(this, 
#nullable restore
#line 334 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                          Controller.EliminarModelAsync

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(300, "\r\n\r\n                        ");
                            // Its click goes to TancarFormAsync, a different method from the
                            // popup's own OnClosing handler. The unsaved-changes popup below
                            // appears whenever GetTancarPopupVisible() returns true.
                            __builder5.OpenComponent<DevExpress.Blazor.DxToolbarItem>(301);
                            __builder5.AddComponentParameter(302, "BeginGroup", true);
                            __builder5.AddComponentParameter(303, "Name", "Tancar");
                            __builder5.AddComponentParameter(304, "Text", 
#nullable restore
#line 338 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Tancar")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(305, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Secondary);
                            __builder5.AddComponentParameter(306, "AdaptiveText", 
#nullable restore
#line 340 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                    Controller.BuscarTrad("Tancar")

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddComponentParameter(307, "Alignment", DevExpress.Blazor.ToolbarItemAlignment.Right);
                            __builder5.AddComponentParameter(308, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.ToolbarItemClickEventArgs>(this, 
#nullable restore
#line 342 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                          Controller.TancarFormAsync

#line default
#line hidden
#nullable disable
                            ));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(309, "\r\n\r\n                    ");
                        // Open state comes from IsValidationFlyoutOpen, and the closed
                        // notification goes to TancarValidationFlyout. That callback uses the
                        // non-generic EventCallback factory, so it passes no argument. The
                        // ValidationSummary inside lists the EditContext's messages and throws if
                        // no EditContext cascades to it, so this flyout has to stay within the
                        // EditForm.
                        __builder4.OpenComponent<MyApp.BlazorComponents.DialogsWindows.ValidationFlyout>(310);
                        __builder4.AddComponentParameter(311, "IsOpen", 
#nullable restore
#line 346 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                          Controller.IsValidationFlyoutOpen

#line default
#line hidden
#nullable disable
                        );
                        __builder4.AddComponentParameter(312, "FlyoutIsClosed", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
#nullable restore
#line 347 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                                              Controller.TancarValidationFlyout

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(313, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(314);
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            // Closes the form popup. The two confirmation popups that follow are its siblings, not
            // its children, so they render regardless of whether the form popup is visible.
            // Clicking them cannot submit the form either.
            __builder.CloseComponent();
            // Unsaved-changes confirmation, visible while GetTancarPopupVisible() returns true. Si
            // goes to OnAcceptTancarAsync and No goes to OnRejectTancarAsync, both as bool
            // callbacks. The body text is a single BuscarTrad argument, so it is looked up as one
            // whole sentence.
            __builder.OpenComponent<MyApp.BlazorComponents.DialogsWindows.AdsMessagePopup>(315);
            __builder.AddComponentParameter(316, "Visible", 
#nullable restore
#line 351 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                           Controller.GetTancarPopupVisible()

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(317, "HeaderText", 
#nullable restore
#line 352 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Tancar")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(318, "BodyText", 
#nullable restore
#line 353 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Hi han canvis sense guardar, està segur que vol sortir?")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(319, "PrimaryText", 
#nullable restore
#line 354 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                               Controller.BuscarTrad("Si")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(320, "SecondaryText", 
#nullable restore
#line 355 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                               Controller.BuscarTrad("No")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(321, "OnClickPrimary", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
#nullable restore
#line 356 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                      Controller.OnAcceptTancarAsync

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(322, "OnClickSecondary", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
#nullable restore
#line 357 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                        Controller.OnRejectTancarAsync

#line default
#line hidden
#nullable disable
            ));
            __builder.CloseComponent();
            // Delete confirmation, visible while MostrarEliminarModelPopupVisible is true. Si goes
            // to OnAcceptEliminarModelAsync and No goes to OnRejectEliminarModelAsync. Like the
            // close popup, it re-renders this component after either handler finishes, so the
            // flag's new value takes effect straight away.
            __builder.OpenComponent<MyApp.BlazorComponents.DialogsWindows.AdsDeleteMessagePopup>(323);
            __builder.AddComponentParameter(324, "Visible", 
#nullable restore
#line 359 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                           Controller.MostrarEliminarModelPopupVisible

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(325, "HeaderText", 
#nullable restore
#line 360 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Eliminar")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(326, "BodyText", 
#nullable restore
#line 361 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                             Controller.BuscarTrad("Vol eliminar aquest registre?")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(327, "PrimaryText", 
#nullable restore
#line 362 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                               Controller.BuscarTrad("Si")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(328, "SecondaryText", 
#nullable restore
#line 363 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                               Controller.BuscarTrad("No")

#line default
#line hidden
#nullable disable
            );
            __builder.AddComponentParameter(329, "OnClickPrimary", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
#nullable restore
#line 364 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                      Controller.OnAcceptEliminarModelAsync

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(330, "OnClickSecondary", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, 
#nullable restore
#line 365 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
                                          Controller.OnRejectEliminarModelAsync

#line default
#line hidden
#nullable disable
            ));
            // Last frame inside the guard. Anything added after this point but inside the braces
            // also disappears whenever Controller, EditModel or RootModel is null.
            __builder.CloseComponent();
#nullable restore
#line 366 "C:\Projectes\ApplicationCS\PluginsBlazor\ComandesCompra\StdFormPlugin\Components\ComandaCompraArticleForm.razor"
        }

#line default
#line hidden
#nullable disable
    }
}
