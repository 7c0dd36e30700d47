// Stand-in for the host's plug-in contracts (navigation, report, plug-in provider) and for the
// purchase-order report plug-in, which writes the orders' number, supplier, lines and total into
// the report's text.
using System.Text;
using DevExpress.XtraReports.UI;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;
using MyApp.Domain.Entities;
using MyApp.ReportPlugin.Abstractions;

namespace MyApp.NavigationPlugin.Abstractions
{
    /// <summary>A menu entry: group, order, text, address and icon.</summary>
    public record NavigationItem(string Grup, int Ordre, string Text, string Url, string Icona);

    public interface INavigationPlugin
    {
        Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync();
    }
}

namespace MyApp.ReportPlugin.Abstractions
{
    public interface IComandaCompraReportPlugin
    {
        Task<XtraReport> ObtenirStdReportAsync(List<int> keyDocs);
    }

    /// <summary>Stand-in for the report plug-in: the standard purchase-order report as text.</summary>
    public class ComandaCompraReportPlugin(IDbCtxWrapperFactory factory) : IComandaCompraReportPlugin
    {
        public async Task<XtraReport> ObtenirStdReportAsync(List<int> keyDocs)
        {
            using var ctx = factory.CreateCtx();
            var comandes = await ctx.Set<ComandaCompra>().Where(c => keyDocs.Contains(c.KeyDoc)).OrderBy(c => c.KeyDoc).ToListAsync();
            var text = new StringBuilder();
            foreach (var c in comandes)
            {
                text.AppendLine($"Comanda de compra {c.CodiSerie}/{c.CodiExercici}/{c.CodiComanda:d7}  {c.Data:dd/MM/yyyy}");
                text.AppendLine($"Proveïdor: {c.CodiProveidor} {c.Proveidor.NomFiscal}");
                foreach (var l in c.Articles.OrderBy(l => l.Linia))
                    text.AppendLine($"{l.Linia,3} {l.CodiArticle,-10} {l.Descripcio,-30} {l.Quantitat2,10:N2} {l.PreuAmbDivisa,12:N4} {l.ImportLiniaAmbDivisa,12:N2}");
                text.AppendLine($"Total: {c.TotalAmbDivisa:N2} {c.CodiMoneda}");
            }
            return new XtraReport { Text = text.ToString() };
        }
    }
}

namespace MyApp.CommonPlugin
{
    /// <summary>Hands out the plug-ins of a kind that the host has registered.</summary>
    public class GenericPluginProvider<T>(IEnumerable<T> plugins)
    {
        public IEnumerable<T> GetPlugins() => plugins;
    }
}
