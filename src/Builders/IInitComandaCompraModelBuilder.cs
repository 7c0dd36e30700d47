/*
 * Declares the fill-in steps the director calls on a new purchase order model. None of them
 * returns the model, so retrieving it is left to the implementation.
 */
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdFormPlugin.Builders
{
    public interface IInitComandaCompraModelBuilder
    {
        void AssignaDadesTreball(int codiEmpresa, int codiCanal, int codiExercici, string codiSerie);
        void AssignaDates(DateTime data, DateTime dataEntrega);
        void AssignaMagatzem(MagatzemMinimalRes? magatzem);
    }
}
