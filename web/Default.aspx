<%@ Page Language="C#" %>
<%@ Import Namespace="Logic.Zensazo" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head><title>Zonas</title></head>
<body>
  <h1>Zonas</h1>
  <table border="1">
    <tr><th>Código</th><th>Descrição</th></tr>
    <% foreach (var zona in new tbZonas_Logic().DevolveRegistos(0, Request.QueryString["descricao"] ?? "", null, null)) { %>
    <tr><td><%= zona.byCodigo %></td><td><%: zona.teDescricao %></td></tr>
    <% } %>
  </table>
  <% var global = new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").FirstOrDefault(); %>
  <p>Viaturas;Dossiers;Pasta = <%: global == null ? "(sem valor)" : global.teValor %></p>
</body>
</html>
