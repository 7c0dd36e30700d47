/*
 * Provides the host with one fixed navigation entry, built once in the constructor and returned
 * unchanged by every GetNavigationItemsAsync call.
 */
namespace MyApp.ComandesCompra.StdFormPlugin
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MyApp.NavigationPlugin.Abstractions;

    public sealed class HtmlFragmentNavigationPlugin : INavigationPlugin
    {
        private readonly IReadOnlyList<NavigationItem>
            _navigationItems;

        public HtmlFragmentNavigationPlugin()
        {
            _navigationItems = new NavigationItem[]
            {
                new(
                    "COMPRES",
                    0,
                    "Comandes de compra",
                    "comandacompra_form",
                    string.Empty),
            };
        }

        public Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync()
        {
            // FromResult returns an already completed task, so callers get the same list instance
            // each time.
            return
                Task.FromResult(
                    _navigationItems);
        }
    }
}
