using System.Collections.Generic;

namespace Logic.MonitorGuias.Translates
{
    /// <summary>
    /// Extension methods that copy Guias headers and lines between the DAL models and the logic
    /// models, field by field.
    /// </summary>
    public static class Translates
    {
        #region CONVERT CABECALHO
        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static Model.CabecalhosGuiasModel ToLogicObject(this Dal.MonitorGS.Model.CabecalhosGuiasModel artigoBd)
        {
            // One-to-one copy with no conversion or defaulting, so null strings pass through
            // unchanged.
            var model = new Model.CabecalhosGuiasModel();
            model.NomeCliente = artigoBd.NomeCliente;
            model.Data = artigoBd.Data;
            model.NumeroDocumento = artigoBd.NumeroDocumento;
            model.TipoDocumento = artigoBd.TipoDocumento;
            model.TotalPecasRecolhidas = artigoBd.TotalPecasRecolhidas;
            model.TipoServicos = artigoBd.TipoServicos;
            model.Expedicao = artigoBd.Expedicao;
            model.Estado = artigoBd.Estado;
            model.TotalPecasRecolher = artigoBd.TotalPecasRecolher;
            model.Categoria = artigoBd.Categoria;
            model.NomeOperador = artigoBd.NomeOperador;
            return model;
        }

        //---------
        //  LOGIC PARA BASE DE DADOS
        //---------
        public static Dal.MonitorGS.Model.CabecalhosGuiasModel ToDalObject(this Model.CabecalhosGuiasModel artigoModel)
        {
            // Mirrors the conversion above. A field added to either model has to be copied in both
            // directions to survive a round trip.
            var model = new Dal.MonitorGS.Model.CabecalhosGuiasModel();
            model.NomeCliente = artigoModel.NomeCliente;
            model.Data = artigoModel.Data;
            model.NumeroDocumento = artigoModel.NumeroDocumento;
            model.TipoDocumento = artigoModel.TipoDocumento;
            model.TotalPecasRecolhidas = artigoModel.TotalPecasRecolhidas;
            model.TipoServicos = artigoModel.TipoServicos;
            model.Expedicao = artigoModel.Expedicao;
            model.Estado = artigoModel.Estado;
            model.TotalPecasRecolher = artigoModel.TotalPecasRecolher;
            model.Categoria =artigoModel.Categoria;
            model.NomeOperador = artigoModel.NomeOperador;
            return model;
        }


        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static List<Model.CabecalhosGuiasModel> ToLogicObject(this List<Dal.MonitorGS.Model.CabecalhosGuiasModel> listaArtigoBd)
        {
           
            // Keeps the source order. An empty list gives an empty list, and a null list throws in
            // the foreach.
            List<Model.CabecalhosGuiasModel> listaModel = new List<Model.CabecalhosGuiasModel>();
            foreach (Dal.MonitorGS.Model.CabecalhosGuiasModel artigoBd in listaArtigoBd)
            {
                listaModel.Add(ToLogicObject(artigoBd));
            }
            return listaModel;
        }

        #endregion CONVERT CABECALHO



        #region CONVERT LINHAS
        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static Model.LinhasGuiasModel ToLogicObject(this Dal.MonitorGS.Model.LinhasGuiasModel artigoBd)
        {
            // Copies every line field of the logic model, including Matricula.
            var model = new Model.LinhasGuiasModel();
            model.NomeCliente = artigoBd.NomeCliente;
            model.Data = artigoBd.Data;
            model.NumeroLinha = artigoBd.NumeroLinha;
            model.ReferenciaFornecedor = artigoBd.ReferenciaFornecedor;
            model.Designacao = artigoBd.Designacao;
            model.Referencia = artigoBd.Referencia;
            model.TipoDocumento = artigoBd.TipoDocumento;
            model.NumeroDocumento = artigoBd.NumeroDocumento;
            model.LocalDescarga = artigoBd.LocalDescarga;
            model.Documento = artigoBd.Documento;
            model.Quantidade = artigoBd.Quantidade;
            model.Recolhida = artigoBd.Recolhida;
            model.NivelDocumento = artigoBd.NivelDocumento;
            model.Observacoes = artigoBd.Observacoes;
            model.DataRecolha = artigoBd.DataRecolha;
            model.OperadorRecolha = artigoBd.OperadorRecolha;
            model.Localizacao = artigoBd.Localizacao;
            model.Marca = artigoBd.Marca;
            model.IdFuncionario = artigoBd.IdFuncionario;
            model.CategoriaCliente = artigoBd.CategoriaCliente;
            model.TipoServico = artigoBd.TipoServico;
            model.Observacao = artigoBd.Observacao;
            model.SeparadosQuantidade=artigoBd.SeparadosQuantidade;
            model.ReferenciaSegunda=artigoBd.ReferenciaSegunda;
            model.Matricula = artigoBd.Matricula;
            return model;
        }

        //---------
        //  LOGIC PARA BASE DE DADOS
        //---------
        public static Dal.MonitorGS.Model.LinhasGuiasModel ToDalObject(this Model.LinhasGuiasModel artigoModel)
        {
            // Field-by-field copy that has to be kept in step with the line conversion above when
            // fields change.
            var model = new Dal.MonitorGS.Model.LinhasGuiasModel();
            model.NomeCliente = artigoModel.NomeCliente;
            model.Data = artigoModel.Data;
            model.NumeroLinha = artigoModel.NumeroLinha;
            model.ReferenciaFornecedor = artigoModel.ReferenciaFornecedor;
            model.Designacao = artigoModel.Designacao;
            model.Referencia = artigoModel.Referencia;
            model.TipoDocumento = artigoModel.TipoDocumento;
            model.NumeroDocumento = artigoModel.NumeroDocumento;
            model.LocalDescarga = artigoModel.LocalDescarga;
            model.Documento = artigoModel.Documento;
            model.Quantidade = artigoModel.Quantidade;
            model.Recolhida = artigoModel.Recolhida;
            model.NivelDocumento = artigoModel.NivelDocumento;
            model.Observacoes = artigoModel.Observacoes;
            model.DataRecolha = artigoModel.DataRecolha;
            model.OperadorRecolha = artigoModel.OperadorRecolha;
            model.Localizacao = artigoModel.Localizacao;
            model.Marca = artigoModel.Marca;
            model.IdFuncionario = artigoModel.IdFuncionario;
            model.CategoriaCliente = artigoModel.CategoriaCliente;
            model.TipoServico = artigoModel.TipoServico;
            model.Observacao = artigoModel.Observacao;
            model.SeparadosQuantidade = artigoModel.SeparadosQuantidade;
            model.ReferenciaSegunda = artigoModel.ReferenciaSegunda;
            model.Matricula = artigoModel.Matricula;
            return model;
        }


        //---------
        //  BASE DE DADOS PARA LOGIC
        //---------
        public static List<Model.LinhasGuiasModel> ToLogicObject(this List<Dal.MonitorGS.Model.LinhasGuiasModel> listaArtigoBd)
        {

            // Keeps the source order. An empty list gives an empty list, and a null list throws in
            // the foreach.
            List<Model.LinhasGuiasModel> listaModel = new List<Model.LinhasGuiasModel>();
            foreach (Dal.MonitorGS.Model.LinhasGuiasModel artigoBd in listaArtigoBd)
            {
                listaModel.Add(ToLogicObject(artigoBd));
            }
            return listaModel;
        }
        #endregion CONVERT LINHAS
    }
}
