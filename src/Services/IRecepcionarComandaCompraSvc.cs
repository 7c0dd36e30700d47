/*
 * Declares the reception step over a list of lines, given the user code, the working date and a
 * cancellation token, returning an integer result.
 */
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;

namespace MyApp.ComandesCompra.StdFormPlugin.Services
{
    public interface IRecepcionarComandaCompraSvc
    {
        public Task<int> DoAsync(IList<ObtenirComandaCompraArticleRecepcionarRes> articlesARecepcionar, int codiUsuari, DateTime dataTreball, CancellationToken cancellationToken);
    }
}
