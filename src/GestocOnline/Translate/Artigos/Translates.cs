/*
 * Converts article data between the Dal and Logic models that share a name, with one extension
 * method per direction, for four record kinds. Each single-item method builds a new object through
 * an initializer that copies every listed property, renaming some on the way, and each list method
 * loops over its input calling the single-item ToLogicObject, keeping order and count. The using
 * directive makes unqualified model names resolve to the Logic namespace, which is why every Dal
 * type is written out in full.
 */
using System.Collections.Generic;
using Logic.GestocOnline.Model.Artigos;

namespace Logic.GestocOnline.Translate.Artigos
{
    public static class Translates
    {
        #region ArtigosExistenciasDetalha_Model

        /// <summary>
        /// Maps the Dal prefixed names: teReferencia to Referencia, teDesignacao to Designacao,
        /// moPreco_Custo_Medio to PrecoCustoMedio, nuStock_Real to Stock and inNumero to IdArtigo,
        /// while Total and NumeroRegistos keep their names. A null artigoBd throws
        /// NullReferenceException when the initializer reads its first property.
        /// </summary>
        public static Logic.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model ToLogicObject(this Dal.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model artigoBd)
        {
            Logic.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model artigoExistenciasDetalha = new ArtigosExistenciasDetalhe_Model()
            {
                Referencia = artigoBd.teReferencia,
                Total = artigoBd.Total,
                Designacao = artigoBd.teDesignacao,
                NumeroRegistos = artigoBd.NumeroRegistos,
                PrecoCustoMedio = artigoBd.moPreco_Custo_Medio,
                Stock = artigoBd.nuStock_Real,
                IdArtigo = artigoBd.inNumero
            };

            return artigoExistenciasDetalha;

        }

        /// <summary>
        /// Reverses exactly the seven pairs of ToLogicObject, so a Logic object sent to Dal and
        /// back carries the same values for these properties.
        /// </summary>
        public static Dal.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model ToDalObject(this Logic.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model artigoModel)
        {
            Dal.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model artigoExistenciasDetalha = new Dal.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model()
            {
                teReferencia = artigoModel.Referencia,
                Total = artigoModel.Total,
                teDesignacao = artigoModel.Designacao,
                NumeroRegistos = artigoModel.NumeroRegistos,
                moPreco_Custo_Medio = artigoModel.PrecoCustoMedio,
                nuStock_Real = artigoModel.Stock,
                inNumero = artigoModel.IdArtigo
            };

            return artigoExistenciasDetalha;

        }

        /// <summary>
        /// Inside the loop item has the Dal element type, so item.ToLogicObject() binds to the
        /// single-item overload rather than back to this list method. A null list throws at the
        /// foreach, an empty list yields an empty list, and a null element throws inside the
        /// single-item call.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model> listaArtigoBd)
        {
            List<Logic.GestocOnline.Model.Artigos.ArtigosExistenciasDetalhe_Model> listaExistenciasDetalha = new List<ArtigosExistenciasDetalhe_Model>();

            foreach (var item in listaArtigoBd)
            {
                listaExistenciasDetalha.Add(item.ToLogicObject());
            }

            return listaExistenciasDetalha;
        }


        #endregion

        #region ArtigosExistencias_Model

        /// <summary>
        /// Copies four properties whose names match on both sides: Total, Quantidade,
        /// PrecoCustoMedio and PrecoCusto.
        /// </summary>
        public static Logic.GestocOnline.Model.Artigos.ArtigosExistencias_Model ToLogicObject(this Dal.GestocOnline.Model.Artigos.ArtigosExistencias_Model artigoBd)
        {
            Logic.GestocOnline.Model.Artigos.ArtigosExistencias_Model artigoExistencias = new ArtigosExistencias_Model()
            {
                Total = artigoBd.Total,
                Quantidade = artigoBd.Quantidade,
                PrecoCustoMedio = artigoBd.PrecoCustoMedio,
                PrecoCusto = artigoBd.PrecoCusto
            };

            return artigoExistencias;

        }

        /// <summary>
        /// Mirror of the method above, copying the same four properties into a new Dal object.
        /// </summary>
        public static Dal.GestocOnline.Model.Artigos.ArtigosExistencias_Model ToDalObject(this Logic.GestocOnline.Model.Artigos.ArtigosExistencias_Model artigoModel)
        {
            Dal.GestocOnline.Model.Artigos.ArtigosExistencias_Model artigoExistencias = new Dal.GestocOnline.Model.Artigos.ArtigosExistencias_Model()
            {
                Total = artigoModel.Total,
                Quantidade = artigoModel.Quantidade,
                PrecoCustoMedio = artigoModel.PrecoCustoMedio,
                PrecoCusto = artigoModel.PrecoCusto
            };

            return artigoExistencias;

        }

        /// <summary>
        /// Same loop as the detail list: one converted item per input item in input order, so three
        /// Dal rows give a three-item Logic list.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Artigos.ArtigosExistencias_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Artigos.ArtigosExistencias_Model> listaArtigoBd)
        {
            List<Logic.GestocOnline.Model.Artigos.ArtigosExistencias_Model> listaExistencias = new List<ArtigosExistencias_Model>();

            foreach (var item in listaArtigoBd)
            {
                listaExistencias.Add(item.ToLogicObject());
            }

            return listaExistencias;
        }


        #endregion

        #region ArtigosAcumulados_Model

        /// <summary>
        /// Copies eight same-named properties; no value is recomputed from the others, so TotalAno
        /// and TotalAnoAnterior arrive exactly as the source holds them.
        /// </summary>
        public static Logic.GestocOnline.Model.Artigos.ArtigosAcumulados_Model ToLogicObject(this Dal.GestocOnline.Model.Artigos.ArtigosAcumulados_Model artigoBd)
        {
            Logic.GestocOnline.Model.Artigos.ArtigosAcumulados_Model artigoAcumulado = new ArtigosAcumulados_Model()
            {
                Mes = artigoBd.Mes,
                CreditosAnoAnterior = artigoBd.CreditosAnoAnterior,
                TotalAno = artigoBd.TotalAno,
                MesNumero = artigoBd.MesNumero,
                VendasAno = artigoBd.VendasAno,
                CreditosAno = artigoBd.CreditosAno,
                TotalAnoAnterior = artigoBd.TotalAnoAnterior,
                VendasAnoAnterior = artigoBd.VendasAnoAnterior
            };

            return artigoAcumulado;

        }

        /// <summary>
        /// Sets the same eight properties in the other direction, so a property added to the model
        /// has to be added to both initializers to keep the round trip whole.
        /// </summary>
        public static Dal.GestocOnline.Model.Artigos.ArtigosAcumulados_Model ToDalObject(this Logic.GestocOnline.Model.Artigos.ArtigosAcumulados_Model artigoModel)
        {
            Dal.GestocOnline.Model.Artigos.ArtigosAcumulados_Model artigoAcumulado = new Dal.GestocOnline.Model.Artigos.ArtigosAcumulados_Model()
            {
                Mes = artigoModel.Mes,
                CreditosAnoAnterior = artigoModel.CreditosAnoAnterior,
                TotalAno = artigoModel.TotalAno,
                MesNumero = artigoModel.MesNumero,
                VendasAno = artigoModel.VendasAno,
                CreditosAno = artigoModel.CreditosAno,
                TotalAnoAnterior = artigoModel.TotalAnoAnterior,
                VendasAnoAnterior = artigoModel.VendasAnoAnterior
            };

            return artigoAcumulado;

        }

        /// <summary>
        /// Returns a new list filled with new objects, so later changes to the returned list or its
        /// items leave listaArtigoBd untouched.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Artigos.ArtigosAcumulados_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Artigos.ArtigosAcumulados_Model> listaArtigoBd)
        {
            List<Logic.GestocOnline.Model.Artigos.ArtigosAcumulados_Model> listaAcumulados = new List<ArtigosAcumulados_Model>();

            foreach (var item in listaArtigoBd)
            {
                listaAcumulados.Add(item.ToLogicObject());
            }

            return listaAcumulados;
        }


        #endregion

        #region PesquisasClientes_Model

        /// <summary>
        /// The Dal side here is tbPesquisasClientes_Model while the Logic side drops the tb prefix;
        /// all ten properties, from TotalRegistos and NumeroRegistos to Id and UtilizadorPesquisa,
        /// keep their names.
        /// </summary>
        public static Logic.GestocOnline.Model.Artigos.PesquisasClientes_Model ToLogicObject(this Dal.GestocOnline.Model.Artigos.tbPesquisasClientes_Model pesquisaBd)
        {
            Logic.GestocOnline.Model.Artigos.PesquisasClientes_Model pesquisaClienteModel = new PesquisasClientes_Model()
            {
                TotalRegistos = pesquisaBd.TotalRegistos,
                Existe = pesquisaBd.Existe,
                Data = pesquisaBd.Data,
                TermoPesquisa = pesquisaBd.TermoPesquisa,
                NomeCliente = pesquisaBd.NomeCliente,
                IdCliente = pesquisaBd.IdCliente,
                NumeroRegistos = pesquisaBd.NumeroRegistos,
                Comprado = pesquisaBd.Comprado,
                Id = pesquisaBd.Id,
                UtilizadorPesquisa = pesquisaBd.UtilizadorPesquisa
            };

            return pesquisaClienteModel;

        }

        /// <summary>
        /// Writes the same ten properties into a new tbPesquisasClientes_Model and leaves the input
        /// object unchanged.
        /// </summary>
        public static Dal.GestocOnline.Model.Artigos.tbPesquisasClientes_Model ToDalObject(this Logic.GestocOnline.Model.Artigos.PesquisasClientes_Model pesquisaModel)
        {
            Dal.GestocOnline.Model.Artigos.tbPesquisasClientes_Model pesquisaClienteModel = new Dal.GestocOnline.Model.Artigos.tbPesquisasClientes_Model()
            {
                TotalRegistos = pesquisaModel.TotalRegistos,
                Existe = pesquisaModel.Existe,
                Data = pesquisaModel.Data,
                TermoPesquisa = pesquisaModel.TermoPesquisa,
                NomeCliente = pesquisaModel.NomeCliente,
                IdCliente = pesquisaModel.IdCliente,
                NumeroRegistos = pesquisaModel.NumeroRegistos,
                Comprado = pesquisaModel.Comprado,
                Id = pesquisaModel.Id,
                UtilizadorPesquisa = pesquisaModel.UtilizadorPesquisa
            };

            return pesquisaClienteModel;

        }

        /// <summary>
        /// Same per-item loop as the other list methods, so a null element stops the conversion
        /// with NullReferenceException and no partial list is returned.
        /// </summary>
        public static List<Logic.GestocOnline.Model.Artigos.PesquisasClientes_Model> ToLogicObject(this List<Dal.GestocOnline.Model.Artigos.tbPesquisasClientes_Model> listaPesquisaBd)
        {
            List<Logic.GestocOnline.Model.Artigos.PesquisasClientes_Model> listaPesquisasClientes = new List<PesquisasClientes_Model>();

            foreach (var item in listaPesquisaBd)
            {
                listaPesquisasClientes.Add(item.ToLogicObject());
            }

            return listaPesquisasClientes;
        }


        #endregion

    }
}
