/*
 * Converts guide headers and lines between the DAL models and the logic models through extension
 * methods, so callers write result.ToLogicObject() on a DAL object or list. Each single-object
 * method creates a new model and copies every property one by one. The list overloads call the
 * single-object version for each element and keep the order. The copies are shallow, and no
 * property is renamed or transformed in either direction.
 */
using System.Collections.Generic;

namespace Logic.MonitorGuias.Translates
{
    public static class Translates
    {
        #region CONVERT CABECALHO
        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static Model.CabecalhosGuiasModel ToLogicObject(this Dal.MonitorGS.Model.CabecalhosGuiasModel cabecalhoBd)
        {
            var model = new Model.CabecalhosGuiasModel();
            model.NomeCliente = cabecalhoBd.NomeCliente;
            model.Data = cabecalhoBd.Data;
            model.NumeroDocumento = cabecalhoBd.NumeroDocumento;
            model.TipoDocumento = cabecalhoBd.TipoDocumento;
            model.TotalPecasRecolhidas = cabecalhoBd.TotalPecasRecolhidas;
            model.TipoServicos = cabecalhoBd.TipoServicos;
            model.Expedicao = cabecalhoBd.Expedicao;
            model.Estado = cabecalhoBd.Estado;
            model.TotalPecasRecolher = cabecalhoBd.TotalPecasRecolher;
            model.Categoria = cabecalhoBd.Categoria;
            model.NomeOperador = cabecalhoBd.NomeOperador;
            return model;
        }

        //---------
        //  LOGIC PARA BASE DE DADOS
        //---------
        public static Dal.MonitorGS.Model.CabecalhosGuiasModel ToDalObject(this Model.CabecalhosGuiasModel cabecalhoModel)
        {
            var model = new Dal.MonitorGS.Model.CabecalhosGuiasModel();
            model.NomeCliente = cabecalhoModel.NomeCliente;
            model.Data = cabecalhoModel.Data;
            model.NumeroDocumento = cabecalhoModel.NumeroDocumento;
            model.TipoDocumento = cabecalhoModel.TipoDocumento;
            model.TotalPecasRecolhidas = cabecalhoModel.TotalPecasRecolhidas;
            model.TipoServicos = cabecalhoModel.TipoServicos;
            model.Expedicao = cabecalhoModel.Expedicao;
            model.Estado = cabecalhoModel.Estado;
            model.TotalPecasRecolher = cabecalhoModel.TotalPecasRecolher;
            model.Categoria =cabecalhoModel.Categoria;
            model.NomeOperador = cabecalhoModel.NomeOperador;
            return model;
        }


        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static List<Model.CabecalhosGuiasModel> ToLogicObject(this List<Dal.MonitorGS.Model.CabecalhosGuiasModel> listaCabecalhoBd)
        {
           
            List<Model.CabecalhosGuiasModel> listaModel = new List<Model.CabecalhosGuiasModel>();
            foreach (Dal.MonitorGS.Model.CabecalhosGuiasModel cabecalhoBd in listaCabecalhoBd)
            {
                // Overload resolution picks the single-header conversion here, because the
                // argument is one DAL header and not a list.
                listaModel.Add(ToLogicObject(cabecalhoBd));
            }
            return listaModel;
        }

        #endregion CONVERT CABECALHO



        #region CONVERT LINHAS
        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static Model.LinhasGuiasModel ToLogicObject(this Dal.MonitorGS.Model.LinhasGuiasModel linhaBd)
        {
            var model = new Model.LinhasGuiasModel();
            model.NomeCliente = linhaBd.NomeCliente;
            model.Data = linhaBd.Data;
            model.NumeroLinha = linhaBd.NumeroLinha;
            model.ReferenciaFornecedor = linhaBd.ReferenciaFornecedor;
            model.Designacao = linhaBd.Designacao;
            model.Referencia = linhaBd.Referencia;
            model.TipoDocumento = linhaBd.TipoDocumento;
            model.NumeroDocumento = linhaBd.NumeroDocumento;
            model.LocalDescarga = linhaBd.LocalDescarga;
            model.Documento = linhaBd.Documento;
            model.Quantidade = linhaBd.Quantidade;
            model.Recolhida = linhaBd.Recolhida;
            model.NivelDocumento = linhaBd.NivelDocumento;
            model.Observacoes = linhaBd.Observacoes;
            model.DataRecolha = linhaBd.DataRecolha;
            model.OperadorRecolha = linhaBd.OperadorRecolha;
            model.Localizacao = linhaBd.Localizacao;
            model.Marca = linhaBd.Marca;
            model.IdFuncionario = linhaBd.IdFuncionario;
            model.CategoriaCliente = linhaBd.CategoriaCliente;
            model.TipoServico = linhaBd.TipoServico;
            model.Observacao = linhaBd.Observacao;
            // SeparadosQuantidade, ReferenciaSegunda and Matricula are mapped in both directions,
            // so a round trip through ToDalObject keeps them.
            model.SeparadosQuantidade=linhaBd.SeparadosQuantidade;
            model.ReferenciaSegunda=linhaBd.ReferenciaSegunda;
            model.Matricula = linhaBd.Matricula;
            return model;
        }

        //---------
        //  LOGIC PARA BASE DE DADOS
        //---------
        public static Dal.MonitorGS.Model.LinhasGuiasModel ToDalObject(this Model.LinhasGuiasModel linhaModel)
        {
            var model = new Dal.MonitorGS.Model.LinhasGuiasModel();
            model.NomeCliente = linhaModel.NomeCliente;
            model.Data = linhaModel.Data;
            model.NumeroLinha = linhaModel.NumeroLinha;
            model.ReferenciaFornecedor = linhaModel.ReferenciaFornecedor;
            model.Designacao = linhaModel.Designacao;
            model.Referencia = linhaModel.Referencia;
            model.TipoDocumento = linhaModel.TipoDocumento;
            model.NumeroDocumento = linhaModel.NumeroDocumento;
            model.LocalDescarga = linhaModel.LocalDescarga;
            model.Documento = linhaModel.Documento;
            model.Quantidade = linhaModel.Quantidade;
            model.Recolhida = linhaModel.Recolhida;
            model.NivelDocumento = linhaModel.NivelDocumento;
            model.Observacoes = linhaModel.Observacoes;
            model.DataRecolha = linhaModel.DataRecolha;
            model.OperadorRecolha = linhaModel.OperadorRecolha;
            model.Localizacao = linhaModel.Localizacao;
            model.Marca = linhaModel.Marca;
            model.IdFuncionario = linhaModel.IdFuncionario;
            model.CategoriaCliente = linhaModel.CategoriaCliente;
            model.TipoServico = linhaModel.TipoServico;
            model.Observacao = linhaModel.Observacao;
            model.SeparadosQuantidade = linhaModel.SeparadosQuantidade;
            model.ReferenciaSegunda = linhaModel.ReferenciaSegunda;
            model.Matricula = linhaModel.Matricula;
            return model;
        }


        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static List<Model.LinhasGuiasModel> ToLogicObject(this List<Dal.MonitorGS.Model.LinhasGuiasModel> listaLinhaBd)
        {

            List<Model.LinhasGuiasModel> listaModel = new List<Model.LinhasGuiasModel>();
            foreach (Dal.MonitorGS.Model.LinhasGuiasModel linhaBd in listaLinhaBd)
            {
                listaModel.Add(ToLogicObject(linhaBd));
            }
            return listaModel;
        }
        #endregion CONVERT LINHAS
    }
}
