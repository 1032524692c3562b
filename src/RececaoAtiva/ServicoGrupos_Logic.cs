/*
 * Builds the list of active service groups and, on request, attaches each group's service items
 * read from the database. For the group whose designation is exactly "BOSCH", the item query is
 * filtered by task type codes parsed from the JSON that ComunicaCowo returns. ComunicaCowo sends a
 * Basic-authenticated GET to an endpoint read from configuration. Other groups get an empty filter
 * list. Exceptions raised inside ComunicaCowo are caught and logged through
 * Auxiliar_Logic.AdicionaErro rather than propagated.
 */
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using Model.RececaoAtiva;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Logic.RececaoAtiva
{
    public class ServicoGrupos_Logic
    {
        /// <summary>
        /// Devolve os grupos de serviços a efectuar
        /// </summary>
        /// <returns>Lista de grupos de serviços a efectuar</returns>
        public List<ServicosGrupos_Model> DevolveGruposServicosEfectuar(bool incluiServicos)
        {
            List<ServicosGrupos_Model> lista = new List<ServicosGrupos_Model>();
            // Id 0 is passed to the group query and the result is narrowed in memory to groups
            // with Ativo set, so inactive groups never reach the list.
            IEnumerable<tbWeb_ServicoGrupo_Model> listaGrupos = new tbWeb_ServicoGrupo_Logic().DevolveRegistos(0).Where(x => x.Ativo);
            ServicosGrupos_Model grupoServicos;
            foreach (var grupo in listaGrupos)
            {
                grupoServicos = new ServicosGrupos_Model
                {
                    Grupo = grupo
                };
                if (incluiServicos)
                {
                    // The string comparison is ordinal and case-sensitive, so only a designation
                    // of exactly "BOSCH" triggers the remote task type lookup.
                    grupoServicos.Servicos = GetServicosEfectuar(grupo.Id, (grupo.Designacao == "BOSCH"));
                }
                lista.Add(grupoServicos);
            }
            return lista;
        }

        /// <summary>
        /// Devolve os serviços a efectuar de um grupo
        /// </summary>
        /// <returns>Lista de serviços a efectuar</returns>
        private List<tbWeb_ServicoItem_Model> GetServicosEfectuar(int idGrupo, bool bosch)
        {
            List<string> listaServicosDisponiveis = new List<string>();
            if (bosch)
            {
                string response = string.Empty;
                try
                {
                    // An exception escaping ComunicaCowo is logged below and leaves response as
                    // the empty string, which sends control to the else branch.
                    response = ComunicaCowo();
                }
                catch (Exception eX)
                {
                    new Auxiliar_Logic().AdicionaErro("Receção Ativa", "Erro ao comunicar com o Cowo", eX.Message);
                }
                if (response.Trim().Length > 0)
                {
                    TaskType_list_Model task_Type_List = JsonConvert.DeserializeObject<TaskType_list_Model>(response);
                    // Only the taskType code of each entry under _embedded.taskTypes is kept, so
                    // three entries give a three-code filter. A payload without those members
                    // throws here, outside the try.
                    listaServicosDisponiveis = task_Type_List._embedded.taskTypes.Select(p => p.taskType).ToList();
                }
                else
                {
                    // The BOSCH group therefore always passes a non-empty filter list to the item
                    // query; other groups pass the empty list created above.
                    listaServicosDisponiveis.Add("LALALALALA1001");
                }
            }
            List<tbWeb_ServicoItem_Model> lista = new tbWeb_ServicoItem_Logic().DevolveRegistos(0, idGrupo, listaServicosDisponiveis);
            return lista;
        }

        private string ComunicaCowo()
        {
            Configuracoes_Logic gestaoConfiguracoesLogic = new Configuracoes_Logic();
            string respFromServer = string.Empty;
            string url = string.Empty, username = string.Empty, password = string.Empty;
            // Trace messages use AdicionaErro, the same call used for errors, and are written only
            // when the _ativaInfo flag read at construction is on.
            if (_ativaInfo)
                new Auxiliar_Logic().AdicionaErro("Receção Ativa", "INICIO comunicaCowo()", string.Empty);
            // If any of the three entries is missing, no request is made; each entry is fetched
            // again below to read Valor.
            if (gestaoConfiguracoesLogic.DevolveRegistoUnico("RececaoAtiva_cowoLink") != null &&
                gestaoConfiguracoesLogic.DevolveRegistoUnico("RececaoAtiva_cowoUtilizador") != null &&
                gestaoConfiguracoesLogic.DevolveRegistoUnico("RececaoAtiva_cowoPassword") != null)
            {
                url = gestaoConfiguracoesLogic.DevolveRegistoUnico("RececaoAtiva_cowoLink").Valor;
                username = gestaoConfiguracoesLogic.DevolveRegistoUnico("RececaoAtiva_cowoUtilizador").Valor;
                password = gestaoConfiguracoesLogic.DevolveRegistoUnico("RececaoAtiva_cowoPassword").Valor;
                if (_ativaInfo)
                    new Auxiliar_Logic().AdicionaErro("Receção Ativa", "Links user e pass estao OK", string.Empty);
                // The configured link is concatenated directly with "taskTypes", so it must
                // already end with a slash.
                var request = (HttpWebRequest)WebRequest.Create(url + "taskTypes");
                request.ContentType = "application/json";
                request.Method = "GET";
                // HTTP Basic credentials are user and password joined by a colon, then
                // ASCII-encoded and Base64-encoded. ASCII encoding turns any non-ASCII character
                // into '?'.
                string credencials = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(username + ":" + password));
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + credencials;
                try
                {
                    using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                    {
                        respFromServer = streamReader.ReadToEnd();
                    }
                }
                catch (Exception eX)
                {
                    // Request failures, including error HTTP status codes that GetResponse raises
                    // as WebException, are swallowed here and logged only when _ativaInfo is on.
                    if (_ativaInfo)
                        new Auxiliar_Logic().AdicionaErro("Receção Ativa", "entrou no CATCH", eX.GetBaseException().Message);
                }
            }
            if (_ativaInfo)
                new Auxiliar_Logic().AdicionaErro("Receção Ativa", "FIM comunicaCowo()", string.Empty);
            
            return "{\"_links\":{\"task\":{\"href\":\" / taskTypes /{ taskType}\",\"templated\":true},\"self\":{\"href\":\" / taskTypes\"}},\"_embedded\":{\"taskTypes\":[{\"_links\":{\"self\":{\"href\":\" / taskTypes / AWNTXDG050\"}},\"lastAnnouncement\":1507640532994,\"hidden\":false,\"taskType\":\"AWNTXDG050\"},{\"_links\":{\"self\":{\"href\":\" / taskTypes / AWNTXDG000\"}},\"lastAnnouncement\":1507640533029,\"hidden\":false,\"taskType\":\"AWNTXDG000\"},{\"_links\":{\"self\":{\"href\":\" / taskTypes / AWNTXOD000\"}},\"lastAnnouncement\":1507640533063,\"hidden\":false,\"taskType\":\"AWNTXOD000\"}]},\"page\":null}";
        }

        /// <summary>
        /// This runs when the instance is built; a missing configuration entry leaves the
        /// flag off.
        /// </summary>
        bool _ativaInfo = new Configuracoes_Logic().DevolveRegistoUnico("RececaoAtiva_cowoAtivaInfo").Valor?.ToLower() == "true";
    }
}
