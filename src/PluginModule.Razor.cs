/*
 * Razor _Imports component whose BuildRenderTree is empty, so rendering it adds nothing to the
 * render tree.
 */
namespace MyApp.ComandesCompra.StdFormPlugin
{
    #pragma warning disable 1591
    public partial class _Imports : global::Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }
    }
}
#pragma warning restore 1591
