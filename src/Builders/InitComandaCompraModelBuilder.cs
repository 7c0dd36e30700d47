/*
 * Accumulates assigned values on one ComandaCompraModel and hands it out through GetModel.
 * GetModel marks the model new and clean and then starts a fresh one, so each call ends one build.
 */
using MyApp.Application.Features.MagatzemFeatures.Projections;
using MyApp.ComandesCompra.StdFormPlugin.Data.Models;

namespace MyApp.ComandesCompra.StdFormPlugin.Builders
{
    public class InitComandaCompraModelBuilder : IInitComandaCompraModelBuilder
    {
        ComandaCompraModel _model = new ComandaCompraModel();

        public InitComandaCompraModelBuilder()
        {
            Reset();
        }

        public void Reset()
        {
            _model = new ComandaCompraModel();
        }

        public ComandaCompraModel GetModel()
        {
            // The builder drops its reference in Reset below, so later Assigna calls no longer
            // change the returned model. A second GetModel with no assignments in between returns
            // an empty model.
            var modelRes = _model;
            modelRes.SetIsNew();
            modelRes.SetIsClean();
            Reset();
            return modelRes;
        }

        public void AssignaDadesTreball(int codiEmpresa, int codiCanal, int codiExercici, string codiSerie)
        {
            _model.CodiEmpresa = codiEmpresa;
            _model.CodiCanal = codiCanal;
            _model.CodiExercici = codiExercici;
            _model.CodiSerie = codiSerie;
        }

        public void AssignaDates(DateTime data, DateTime dataEntrega)
        {
            _model.Data = data;
            _model.DataEntrega = dataEntrega;
        }

        public void AssignaMagatzem(MagatzemMinimalRes? magatzem)
        {
            _model.Magatzem = magatzem;
        }
    }
}
