using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Projections;

/// <summary>
/// Row of the goods receipt list: the line with its ordered and pending quantities. The quantities
/// to receive (Quantitat1Recepcionat, Quantitat2Recepcionat) and the received flag start empty;
/// the user fills them in.
/// </summary>
public class ComandaCompraArticleRecepcionarProj : IComandaCompraArticleRecepcionarProj
{
	public void Dispose()
	{
	}

	public Task<Expression<Func<ComandaCompraArticle, ObtenirComandaCompraArticleRecepcionarRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx)
	{
		Expression<Func<ComandaCompraArticle, ObtenirComandaCompraArticleRecepcionarRes>> projection = entitat => new ObtenirComandaCompraArticleRecepcionarRes
		{
			KeyDoc = entitat.KeyDoc,
			Linia = entitat.Linia,
			CodiArticle = entitat.CodiArticle,
			Descripcio = entitat.Descripcio,
			CodiFamilia = entitat.CodiFamilia,
			CodiUnitatArticle = entitat.CodiUnitatArticle,
			CodiTipusSerial = entitat.CodiTipusSerial,
			NumSerieLot = entitat.NumSerieLot,
			Quantitat1 = entitat.Quantitat1,
			Quantitat2 = entitat.Quantitat2,
			Quantitat1Pendent = entitat.Quantitat1Pendent,
			Quantitat2Pendent = entitat.Quantitat2Pendent,
		};
		return Task.FromResult(projection);
	}
}
