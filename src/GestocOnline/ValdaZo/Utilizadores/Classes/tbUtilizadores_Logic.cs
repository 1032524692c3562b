using Dal.GestocOnline.Model.Utilizadores;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Translate.Utilizadores;
using Logic.GestocSistema;
using Logic.ZensazoOnline.DateTme.Utilizadores.Classes;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Classes
{
    //Atenção que vai usar o Logic, visto que funciona diretamente com o dal.
    //Para funcionar com outras Logics, ter o cuidado de com usings e de criar outras camadas de tradução
    public class tbUtilizadores_Logic : ItbUtilizadores_Logic
    {
        /// <summary>
        /// Set by whichever constructor ran; with the IConnection constructor _connectionString
        /// stays empty.
        /// </summary>
        private readonly Dal.GestocOnline.Data.Utilizadores.Interfaces.ItbUtilizadores_Dal _tbUtilizadoresDal;
        private string _connectionString = "";

        public tbUtilizadores_Logic()
        {
            _tbUtilizadoresDal = new Dal.GestocOnline.Data.Utilizadores.Classes.tbUtilizadores_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
            // Same setting read a second time and kept for the access history logger in
            // ValidaLogin.
            _connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;
        }
        public tbUtilizadores_Logic(string connectionStrings)//Prepara a mudança de connectionString(Para Integração com o Gestoc)
        {
            _connectionString = connectionStrings;
            _tbUtilizadoresDal = new Dal.GestocOnline.Data.Utilizadores.Classes.tbUtilizadores_Dal(_connectionString); //Prepara a Mudança de connectionString(Para Integração com o Gestoc)
        }
        public tbUtilizadores_Logic(Dal.IConnection connection)//Utilizado para quando vier da Logic do Gestoc Faz a conecção a API por isso ele cria uma nova connection que faz a a administração da base de Dados.
        {
            // With this constructor the access history logger in ValidaLogin is built with an
            // empty connection string.
            _connectionString = "";
            _tbUtilizadoresDal = new Dal.GestocOnline.Data.Utilizadores.Classes.tbUtilizadores_Dal(connection);
        }



        /// <summary>
        /// Devolve Registos
        /// </summary>
        public List<Utilizadores_Model> DevolveRegistos(int idGrupoUtilizador, string utilizador)
        {
            return _tbUtilizadoresDal.DevolveRegistos(idGrupoUtilizador, utilizador).ToLogicObject();
        }


        /// <summary>
        /// Devolve Registo por Id
        /// </summary>
        public Utilizadores_Model DevolveRegistoPorId(string utilizador)
        {

            var utilizadorModel = _tbUtilizadoresDal.DevolveRegistosPorId(utilizador);//Trata do Procedimento na DAL

            // Decrypted with the record's own two keys so the plain value travels on the returned
            // model.
            utilizadorModel.nmSenhaDesencriptada = utilizadorModel.SenhaAcesso.DesencriptaSenha(utilizadorModel.ChaveDesbloqueio, utilizadorModel.ChaveAplicacao);

            var utilizaroresModel = utilizadorModel.ToLogicObject();//Traduz o model da DAL para model LOGIC

            // Confirmação que o tanto o IdVendedor, IdCliente e IdOperador, sao diferentes de 0 vai buscar os nomes dos mesmo
            // e coloca nas respetivas os nomes dos mesmos de modo que aparecam na página Utilizadores/Details
            if (utilizaroresModel.IdVendedor != 0)
            {
                var vendedor = new Logic.GestocOnline.Data.Utilizadores.Classes.Vendedores_Logic();
                // Loads every seller and picks the match; the name stays null if no seller has
                // this id.
                var nome = vendedor.DevolveRegistos(string.Empty).FirstOrDefault(x => x.IdVendedor == utilizadorModel.IdVendedor)?.Nome;
                utilizaroresModel.NomeVendedor = nome;
            }
            if (utilizaroresModel.IdCliente != 0)
            {
                var cliente = new tbClientes_Logic();
                // Filtered by IdCliente and the first result taken; the name stays null when
                // nothing comes back.
                var nomeCliente = cliente.DevolveRegistos(string.Empty, utilizaroresModel.IdCliente, string.Empty, null, null, null, null, null, null, null, null).FirstOrDefault()?.teNome;
                utilizaroresModel.NomeCliente = nomeCliente;
            }
            if (utilizaroresModel.IdOperador != 0)
            {
                var operadores = new tbOperadores_Logic();
                // Filtered by IdOperador and the first result taken; the name stays null when
                // nothing comes back.
                var nome = operadores.DevolveRegistos(string.Empty, utilizaroresModel.IdOperador, 0).FirstOrDefault()?.teNome;
                utilizaroresModel.NomeGestor = nome;
            }
            return utilizaroresModel;
        }



        /// <summary>
        /// Novo Utilizador
        /// </summary>
        public bool NovoUtilizador(Utilizadores_Model utilizador, out string saiMensagem)
        {

            var erros = new Auxiliar_Logic().ValidaErros("utilizador", utilizador);
            if (erros != null && erros.Any())
            {//Enviar Mensagem
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            // Encrypted only after validation, so validation sees the plain password.
            utilizador.SenhaAcesso = utilizador.SenhaAcesso.EncriptaSenha(utilizador.ChaveDesbloqueio, utilizador.ChaveAplicacao);

            saiMensagem = "";
            return _tbUtilizadoresDal.NovoUtilizador(utilizador.ToDalObject(), ref saiMensagem);
        }



        /// <summary>
        /// Altera Utilizador
        /// </summary>
        public bool AlteraUtilizador(Utilizadores_Model utilizador, out string saiMensagem)
        {
            var erros = new Auxiliar_Logic().ValidaErros("utilizador", utilizador);
            if (erros != null && erros.Any())
            {//Enviar Mensagem
                saiMensagem = erros.DevolveStringErros();
                return false;
            }
            // A missing user gives error 4 unless the existence check already set its own message.
            if (!ExisteUtilizador(utilizador.Utilizador, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem)) saiMensagem = 4.DevolveMensagemErro();//Registo não existe
                return false;
            }

            // Encrypted again on every update, so the model must carry the plain password, not the
            // stored encrypted value.
            utilizador.SenhaAcesso = utilizador.SenhaAcesso.EncriptaSenha(utilizador.ChaveDesbloqueio, utilizador.ChaveAplicacao);


            return _tbUtilizadoresDal.AlteraUtilizador(utilizador.ToDalObject(), ref saiMensagem);

        }


        /// <summary>
        ///     Atualiza Última data de Acesso 
        /// </summary>

        public bool AlteraUltimaDataAcesso(string utilizador, DateTime ultimoAcesso, out string saiMensagem)
        {
            if (!ExisteUtilizador(utilizador, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem)) saiMensagem = 4.DevolveMensagemErro();//Registo não existe
                return false;
            }
            return _tbUtilizadoresDal.AlteraUltimaDataAcesso(utilizador, ultimoAcesso, ref saiMensagem);
        }


        /// <summary>
        ///     Atualiza o IdArmazem
        /// </summary>

        public bool AlteraArmazem(string utilizador, int idArmazem, out string saiMensagem)
        {
            if (!ExisteUtilizador(utilizador, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem)) saiMensagem = 4.DevolveMensagemErro();//Registo não existe
                return false;
            }
            return _tbUtilizadoresDal.AlteraArmazem(utilizador, idArmazem, ref saiMensagem);
        }


        /// <summary>
        ///     Atualiza o campo que indica se aceitou os termos
        /// </summary>
        public bool AlteraTermos(string utilizador, bool termos, out string saiMensagem)
        {
            if (!ExisteUtilizador(utilizador, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem)) saiMensagem = 4.DevolveMensagemErro();//Registo não existe
                return false;
            }
            return _tbUtilizadoresDal.AtualizaTermos(utilizador, termos, ref saiMensagem);
        }



        /// <summary>
        /// Apaga Utilizador
        /// </summary>
        public bool ApagaUtilizador(string utilizador, out string saiMensagem)
        {
            if (!ExisteUtilizador(utilizador, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem)) saiMensagem = 4.DevolveMensagemErro();//Registo não existe
                return false;
            }
            return _tbUtilizadoresDal.ApagaUtilizador(utilizador, ref saiMensagem);
        }


        /// <summary>
        ///     Verifica se o Utilizador existe
        /// </summary>
        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            return _tbUtilizadoresDal.ExisteUtilizador(utilizador, out saiMensagem);
        }



        /// <summary>
        ///     Valida Login 
        ///     Se Login  válido -> Return True && utilizadorModel retorna o objeto preenchido
        ///     Se Login  Inválido -> Return false
        /// </summary>
        public bool ValidaLogin(string utilizador, string password, string ipExterno, out Utilizadores_Model utilizadorModel)
        {
            //Criar Log Login
            var log = new UtilizadoresHistoricoAcesso_Model();
            // Every exit writes exactly one login history entry; GrupoUtilizador stays empty
            // unless the user is found and active.
            log.Utilizador = utilizador;
            log.IpExterno = ipExterno;
            log.DataAcesso = DateTime.Now;
            log.GrupoUtilizador = "";

            string msgErro;
            bool resultado = false;
            utilizadorModel = new Utilizadores_Model();
            utilizadorModel.Utilizador = utilizador;

            //Valida dados(nulo)
            if (string.IsNullOrEmpty(utilizador) || string.IsNullOrEmpty(password))
            {
                log.Resultado = "ERRO - CAMPOS PREENCHIDOS INCORRETAMENTE";
                new tbUtilizadoresHistoricoAcessos_Logic(_connectionString).NovoLogLogin(log, out msgErro);
                return false;
            }

            //Valida se utilizador existe
            if (!ExisteUtilizador(utilizador, out msgErro))
            {
                log.Resultado = "ERRO - UTILIZADOR INEXISTENTE";
                new tbUtilizadoresHistoricoAcessos_Logic(_connectionString).NovoLogLogin(log, out msgErro);
                return false;
            }

            //Valida se Password é a certa
            utilizadorModel = DevolveRegistos(0, utilizador).First();

            var passworddesencriptada = utilizadorModel.SenhaAcesso.DesencriptaSenha(utilizadorModel.ChaveDesbloqueio, utilizadorModel.ChaveAplicacao);
            // Ordinal, case-sensitive comparison with the decrypted stored password.
            if (password == passworddesencriptada)
            {
                log.Resultado = "OK";
                resultado = true;
            }
            else
            {
                log.Resultado = "ERRO - PASSWORD ERRADA";
            }

            //Verifica se o Utilizador está Ativo
            if (!utilizadorModel.Ativo)
            {
                log.Resultado = "ERRO - UTILIZADOR DESATIVADO";
                new tbUtilizadoresHistoricoAcessos_Logic(_connectionString).NovoLogLogin(log, out msgErro);
                return false;
            }

            log.GrupoUtilizador = utilizadorModel.GrupoUtilizadorDesignacao;
            // Reached for both right and wrong passwords; the return value reflects the password
            // check.
            new tbUtilizadoresHistoricoAcessos_Logic(_connectionString).NovoLogLogin(log, out msgErro);

            return resultado;
        }
    }
}
