/*
 * Renders the generic Ads components of the article line form, with their type arguments inferred
 * from the values passed in, so TData, TValue and TChecked come from the data list and the bound
 * value at each call site. Each Create method takes a sequence number and a value per parameter.
 * Six of the twelve forward to an earlier method with the same signature; the other six call
 * Component, which opens the component, sets each named parameter with its own sequence number and
 * closes it.
 */
#pragma warning disable ASP0006 // the sequence numbers come from the call site, as in the Razor compiler's own helpers
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.BlazorComponents;

namespace __Blazor.MyApp.ComandesCompra.StdFormPlugin.Components.ComandaCompraArticleForm;

/// <summary>
/// The generic component calls of ComandaCompraArticleForm's render tree, one per call site as the
/// Razor compiler writes them: each opens the component with its type arguments and sets the
/// parameters in the order the call passes them.
/// </summary>
internal static class TypeInference
{
    /// <summary>
    /// Each tuple pairs a parameter name with its value and the sequence number given by the
    /// caller. The names are matched against the component's parameters when it receives them, so a
    /// misspelled name does not set the intended property.
    /// </summary>
    private static void Component<TComponent>(RenderTreeBuilder builder, int seq, params (int Seq, string Name, object? Value)[] parameters)
        where TComponent : IComponent
    {
        // The component's sequence number comes first and the parameters follow, all between
        // OpenComponent and CloseComponent, which is the frame order the render tree expects.
        builder.OpenComponent<TComponent>(seq);
        foreach (var (paramSeq, name, value) in parameters)
        {
            // Parameters are added in the array's order. The diff against the previous render
            // matches frames by sequence number, so each call site has to pass the same numbers on
            // every render.
            builder.AddComponentParameter(paramSeq, name, value);
        }
        // Closing here keeps each call self-contained: nothing else is added to this component
        // after its parameters.
        builder.CloseComponent();
    }

    /// <summary>Combo with a selected-item handler (article, VAT type).</summary>
    public static void CreateAdsComboBox_0<TData, TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, IEnumerable<TData> __arg1, int __seq2, EventCallback<bool> __arg2, int __seq3, EventCallback<TData> __arg3, int __seq4, string __arg4, int __seq5, bool __arg5, int __seq6, TValue __arg6, int __seq7, EventCallback<TValue> __arg7, int __seq8, Expression<Func<TValue>> __arg8, int __seq9, RenderFragment __arg9) =>
        Component<AdsComboBox<TData, TValue>>(__builder, seq, (__seq0, "name", __arg0), (__seq1, "Data", __arg1), (__seq2, "OnDropDownVisibleChanged", __arg2), (__seq3, "OnSelectedItemChangedAsync", __arg3), (__seq4, "DisplayFormat", __arg4), (__seq5, "ReadOnly", __arg5), (__seq6, "Value", __arg6), (__seq7, "ValueChanged", __arg7), (__seq8, "ValueExpression", __arg8), (__seq9, "Columns", __arg9));

    /// <summary>Combo that can be disabled on its own (serial number or lot).</summary>
    public static void CreateAdsComboBox_1<TData, TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, IEnumerable<TData> __arg1, int __seq2, EventCallback<bool> __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, bool __arg5, int __seq6, TValue __arg6, int __seq7, EventCallback<TValue> __arg7, int __seq8, Expression<Func<TValue>> __arg8, int __seq9, RenderFragment __arg9) =>
        Component<AdsComboBox<TData, TValue>>(__builder, seq, (__seq0, "name", __arg0), (__seq1, "Data", __arg1), (__seq2, "OnDropDownVisibleChanged", __arg2), (__seq3, "DisplayFormat", __arg3), (__seq4, "Enabled", __arg4), (__seq5, "ReadOnly", __arg5), (__seq6, "Value", __arg6), (__seq7, "ValueChanged", __arg7), (__seq8, "ValueExpression", __arg8), (__seq9, "Columns", __arg9));

    /// <summary>
    /// A plain spin edit with a name, ReadOnly, and the Value, ValueChanged and ValueExpression
    /// trio that binding supplies; ValueExpression lets the component find the bound field for
    /// validation.
    /// </summary>
    public static void CreateAdsSpinEdit_2<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, TValue __arg2, int __seq3, EventCallback<TValue> __arg3, int __seq4, Expression<Func<TValue>> __arg4) =>
        Component<AdsSpinEdit<TValue>>(__builder, seq, (__seq0, "name", __arg0), (__seq1, "ReadOnly", __arg1), (__seq2, "Value", __arg2), (__seq3, "ValueChanged", __arg3), (__seq4, "ValueExpression", __arg4));

    /// <summary>
    /// Has the same parameters as CreateAdsSpinEdit_2 and forwards to it; the separate method keeps
    /// one helper per call site while the rendering stays in one place.
    /// </summary>
    public static void CreateAdsSpinEdit_3<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, TValue __arg2, int __seq3, EventCallback<TValue> __arg3, int __seq4, Expression<Func<TValue>> __arg4) =>
        CreateAdsSpinEdit_2(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);

    /// <summary>Spin edit with a display format (price, discounts).</summary>
    public static void CreateAdsSpinEdit_4<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4, int __seq5, Expression<Func<TValue>> __arg5) =>
        Component<AdsSpinEdit<TValue>>(__builder, seq, (__seq0, "name", __arg0), (__seq1, "DisplayFormat", __arg1), (__seq2, "ReadOnly", __arg2), (__seq3, "Value", __arg3), (__seq4, "ValueChanged", __arg4), (__seq5, "ValueExpression", __arg5));

    /// <summary>
    /// Forwards to CreateAdsSpinEdit_4; the sequence numbers pass through unchanged, so the render
    /// tree records this call site's numbers and not those of another site.
    /// </summary>
    public static void CreateAdsSpinEdit_5<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4, int __seq5, Expression<Func<TValue>> __arg5) =>
        CreateAdsSpinEdit_4(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

    /// <summary>
    /// Also forwards to CreateAdsSpinEdit_4, with this site's own values and sequence numbers.
    /// </summary>
    public static void CreateAdsSpinEdit_6<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4, int __seq5, Expression<Func<TValue>> __arg5) =>
        CreateAdsSpinEdit_4(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

    /// <summary>
    /// Forwards to CreateAdsSpinEdit_4 as well, so changing that method changes all four formatted
    /// spin edits at once.
    /// </summary>
    public static void CreateAdsSpinEdit_7<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, string __arg1, int __seq2, bool __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4, int __seq5, Expression<Func<TValue>> __arg5) =>
        CreateAdsSpinEdit_4(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

    /// <summary>
    /// Has the same ten parameters as CreateAdsComboBox_0, selected-item handler included, and
    /// forwards to it; CreateAdsComboBox_1 differs by having an Enabled flag in place of that
    /// handler.
    /// </summary>
    public static void CreateAdsComboBox_8<TData, TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, IEnumerable<TData> __arg1, int __seq2, EventCallback<bool> __arg2, int __seq3, EventCallback<TData> __arg3, int __seq4, string __arg4, int __seq5, bool __arg5, int __seq6, TValue __arg6, int __seq7, EventCallback<TValue> __arg7, int __seq8, Expression<Func<TValue>> __arg8, int __seq9, RenderFragment __arg9) =>
        CreateAdsComboBox_0(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7, __seq8, __arg8, __seq9, __arg9);

    /// <summary>Spin edit fixed as display-only, with a display format (VAT and surcharge percentages).</summary>
    public static void CreateAdsSpinEdit_9<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, TValue __arg5, int __seq6, EventCallback<TValue> __arg6, int __seq7, Expression<Func<TValue>> __arg7) =>
        Component<AdsSpinEdit<TValue>>(__builder, seq, (__seq0, "name", __arg0), (__seq1, "Enabled", __arg1), (__seq2, "ShowSpinButtons", __arg2), (__seq3, "DisplayFormat", __arg3), (__seq4, "ReadOnly", __arg4), (__seq5, "Value", __arg5), (__seq6, "ValueChanged", __arg6), (__seq7, "ValueExpression", __arg7));

    /// <summary>
    /// Forwards to CreateAdsSpinEdit_9, so both display-only spin edits get the same Enabled,
    /// ShowSpinButtons, DisplayFormat and ReadOnly parameters, each with values from its own call
    /// site.
    /// </summary>
    public static void CreateAdsSpinEdit_10<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, bool __arg4, int __seq5, TValue __arg5, int __seq6, EventCallback<TValue> __arg6, int __seq7, Expression<Func<TValue>> __arg7) =>
        CreateAdsSpinEdit_9(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

    /// <summary>Check box fixed as display-only (received).</summary>
    public static void CreateAdsCheckBox_11<TChecked>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, bool __arg2, int __seq3, TChecked __arg3, int __seq4, EventCallback<TChecked> __arg4, int __seq5, Expression<Func<TChecked>> __arg5) =>
        Component<AdsCheckBox<TChecked>>(__builder, seq, (__seq0, "name", __arg0), (__seq1, "Enabled", __arg1), (__seq2, "ReadOnly", __arg2), (__seq3, "Checked", __arg3), (__seq4, "CheckedChanged", __arg4), (__seq5, "CheckedExpression", __arg5));
}
