/*
 * Builds, by hand with System.Linq.Expressions, the projection that turns a ComandaCompraArticle
 * entity into an ObtenirComandaCompraArticleTabularRes row. GetToDtoDataAsync returns an
 * expression tree equivalent to an object initializer. It copies line fields, takes the article
 * name through the Article navigation, and gives two amounts alongside text copies formatted with
 * decimal places from the parent document's Moneda. The class holds no state, so its constructor
 * and Dispose do nothing.
 */
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.ComandesCompra.StdFormPlugin.Data.Responses;
using MyApp.Domain.Entities;

namespace MyApp.ComandesCompra.StdFormPlugin.Data.Projections;

public class ComandaCompraArticleTabularProj
	: IComandaCompraArticleTabularProj
{
	#region Create / Dispose

	public ComandaCompraArticleTabularProj()
	{
	}

	public void Dispose()
	{
	}

	#endregion //Create / Dispose

	#region Methods

	/// <summary>
	/// Every member is found by its accessor name through reflection, such as set_KeyDoc or
	/// get_NomArticle. Renaming a property on either type therefore still compiles but fails only
	/// when this method runs: GetMethod returns null, the ! merely hides the warning, and
	/// Expression.Bind or Expression.Property then throws.
	/// </summary>
	public async Task<Expression<Func<ComandaCompraArticle, ObtenirComandaCompraArticleTabularRes>>> GetToDtoDataAsync(
		IDbCtxWrapper ctx
	)
	{
		// Awaiting an already finished task keeps the async Task signature while the tree is built
		// synchronously, so the returned task is complete at once.
		await Task.CompletedTask;

		// This one parameter object is reused in every member access below, so that all of them
		// refer to the lambda's single argument.
		var param = Expression.Parameter(typeof(ComandaCompraArticle), "entitat");

		// Equivalent to entitat => new Res { KeyDoc = entitat.KeyDoc, …, Descripcio =
		// entitat.Article.NomArticle, PreuDivisa = entitat.PreuAmbDivisa, PreuDivisaAmbMask =
		// entitat.PreuAmbDivisa.ToString(string.Format("N0{0}",
		// (object)entitat.ComandaCompra.Moneda.DecimalPreu)) }. ImportLiniaDivisa is built the
		// same way from ImportLiniaAmbDivisa, using DecimalImport. With DecimalPreu 2 the format
		// becomes "N02", so 1234.5 prints as 1,234.50 under the en-US culture. If the tree is
		// compiled and run in memory, a null Article, ComandaCompra or Moneda throws.
		return Expression.Lambda<Func<ComandaCompraArticle, ObtenirComandaCompraArticleTabularRes>>(
			Expression.MemberInit(
				Expression.New(typeof(ObtenirComandaCompraArticleTabularRes)),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_KeyDoc", [typeof(int)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_KeyDoc")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_Linia", [typeof(int)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_Linia")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_CodiArticle", [typeof(string)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_CodiArticle")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_Descripcio", [typeof(string)])!,
					Expression.Property(
						Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_Article")!),
						typeof(Article).GetMethod("get_NomArticle")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_CodiUnitatArticle", [typeof(string)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_CodiUnitatArticle")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_Quantitat2", [typeof(decimal)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_Quantitat2")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_Quantitat2Pendent", [typeof(decimal)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_Quantitat2Pendent")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_PreuDivisa", [typeof(decimal)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_PreuAmbDivisa")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_PreuDivisaAmbMask", [typeof(string)])!,
					Expression.Call(
						Expression.Property(
							param,
							typeof(ComandaCompraArticle).GetMethod("get_PreuAmbDivisa")!
						),
						typeof(decimal).GetMethod("ToString", [typeof(string)])!,
						Expression.Call(
							null,
							typeof(string).GetMethod("Format", new[] { typeof(string), typeof(object) })!,
							Expression.Constant("N0{0}"),
							Expression.Convert(
								Expression.Property(
									Expression.Property(
										Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_ComandaCompra")!),
										typeof(ComandaCompra).GetMethod("get_Moneda")!),
									typeof(Moneda).GetMethod("get_DecimalPreu")!),
								typeof(object)
							)
						)
					)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_ImportLiniaDivisa", [typeof(decimal)])!,
					Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_ImportLiniaAmbDivisa")!)
				),

				Expression.Bind(
					typeof(ObtenirComandaCompraArticleTabularRes).GetMethod("set_ImportLiniaDivisaAmbMask", [typeof(string)])!,
					Expression.Call(
						Expression.Property(
							param,
							typeof(ComandaCompraArticle).GetMethod("get_ImportLiniaAmbDivisa")!), 
						typeof(decimal).GetMethod("ToString", [typeof(string)])!,
						Expression.Call(
							null,
							typeof(string).GetMethod("Format", new[] { typeof(string), typeof(object) })!,
							Expression.Constant("N0{0}"),
							Expression.Convert(
								Expression.Property(
									Expression.Property(
										Expression.Property(param, typeof(ComandaCompraArticle).GetMethod("get_ComandaCompra")!),
										typeof(ComandaCompra).GetMethod("get_Moneda")!),
									typeof(Moneda).GetMethod("get_DecimalImport")!),
								typeof(object)
							)
						)
					)
				)
			),
			param
		);
	}

	#endregion //Methods
}
