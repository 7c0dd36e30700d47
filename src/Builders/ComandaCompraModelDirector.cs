/*
 * Drives an IInitComandaCompraModelBuilder through fixed sequences of steps to pre-fill a purchase
 * order model. BuildMinimal sets the working data (company, channel, exercise, series), and
 * BuildDefault runs the same step and then adds the warehouse.
 */
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;


namespace MyApp.ComandesCompra.StdFormPlugin.Builders
{
    public class ComandaCompraModelDirector
    {
        IInitComandaCompraModelBuilder _builder;

        /// <summary>
        /// This property is write-only, and the interface has no GetModel. Whoever needs the built
        /// model must keep its own reference to the concrete builder.
        /// </summary>
        public IInitComandaCompraModelBuilder Builder { set { _builder = value; } }

        public ComandaCompraModelDirector()
        {
            _builder = new InitComandaCompraModelBuilder();
        }

        public void BuildMinimal(int codiEmpresa, int codiCanal, int codiExercici, string codiSerie)
        {
            _builder.AssignaDadesTreball(codiEmpresa, codiCanal, codiExercici, codiSerie);
        }

        public void BuildDefault(int codiEmpresa, int codiCanal, int codiExercici, string codiSerie, MagatzemMinimalRes? magatzem)
        {
            BuildMinimal(codiEmpresa, codiCanal, codiExercici, codiSerie);
            _builder.AssignaMagatzem(magatzem);
        }

    }
}
