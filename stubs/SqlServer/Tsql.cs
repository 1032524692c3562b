// Part of the SQL Server stand-in (see Program.cs): turns the T-SQL forms that the text statements of
// src/Managers use into MariaDB's. Each rule names a statement that needs it; the text stays as the code wrote it.
using System;
using System.Text.RegularExpressions;

namespace SqlServer {
    static class Tsql {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>Rules for names and functions, applied outside string literals.</summary>
        static readonly (Regex find, MatchEvaluator replace)[] Tokens = {
            // Linked-server and other-database names, [srv].[db].[dbo].[table] and db.dbo.table -> `db`.`table`, the
            // database in lower case as MariaDB names it (CTRA_BudgetManager: [GALDERO\SQLEXPRESS].[ctRENVEMEX_..].[dbo].[cuentas],
            // BD_REQUISICIONES.dbo.Departamento, BD_RenveMex.DBO.AUT_UserSegmentos).
            (new Regex(@"(?:\[[^\]]*\]\.)?\[?(\w+)\]?\.\[?dbo\]?\.\[?(\w+)\]?", Options),
                m => $"`{m.Groups[1].Value.ToLowerInvariant()}`.`{m.Groups[2].Value}`"),
            // [name] -> `name` (CTRA_BudgetManager: "set [Name] = @Name, [Description] = @Description", ng.[Content], [Priority]).
            (new Regex(@"\[([^\]]+)\]", Options), m => $"`{m.Groups[1].Value}`"),
            // ISNULL(a, b) -> IFNULL(a, b) (CTRA_BudgetManager: "ISNULL(FechaEnd, GETDATE())";
            // ACO_DeterminacionWebManager.UpdateTotalPagarLote: "ISNULL((SELECT SUM(Importe) ...), 0)").
            (new Regex(@"\bISNULL\s*\(", Options), m => "IFNULL("),
            // GETDATE() -> NOW() (CTRA_BudgetManager: "ISNULL(FechaEnd, GETDATE())").
            (new Regex(@"\bGETDATE\s*\(\s*\)", Options), m => "NOW()"),
            // SELECT SCOPE_IDENTITY() -> the id that the batch's INSERT just made, NULL when it inserted nothing
            // (ACO_DeterminacionWebManager: "INSERT INTO Costos_DescProductor(...) SELECT ...; SELECT SCOPE_IDENTITY();",
            // CTRA_BudgetManager: "insert into CTRA_NotesContent(Content, Priority) values (...);SELECT SCOPE_IDENTITY();").
            (new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)", Options), m => "IF(ROW_COUNT() > 0, LAST_INSERT_ID(), NULL)"),
            // DELETE t WHERE -> DELETE FROM t WHERE (ACO_DeterminacionWebManager: "delete Costos_DescProductor where Id_DesctoProductor = @Id_Des").
            (new Regex(@"\bDELETE\s+(?!FROM\b)([\w`.]+)\s+WHERE\b", Options), m => $"DELETE FROM {m.Groups[1].Value} WHERE"),
            // BEGIN/COMMIT TRANSACTION -> START TRANSACTION/COMMIT (CTRA_BudgetManager: "BEGIN TRANSACTION;DELETE FROM CTRA_NotesContent ...;COMMIT TRANSACTION;").
            (new Regex(@"\bBEGIN\s+TRAN(SACTION)?\b", Options), m => "START TRANSACTION"),
            (new Regex(@"\bCOMMIT\s+TRAN(SACTION)?\b", Options), m => "COMMIT"),
        };

        /// <summary>Rules for whole statements.</summary>
        static readonly (Regex find, MatchEvaluator replace)[] Statements = {
            // UPDATE t SET ... OUTPUT INSERTED.c WHERE w -> UPDATE t SET ... WHERE w; SELECT c FROM t WHERE w
            // (ACO_DeterminacionWebManager.UpdateTotalPagarLote: "UPDATE Costo_Mensual_General SET TotalPagar = ... OUTPUT INSERTED.TotalPagar WHERE Id_Palletizado = @IdPaletizado").
            (new Regex(@"^(\s*UPDATE\s+([\w`.]+)\s+SET\s+.*?)\s+OUTPUT\s+INSERTED\.(\w+)\s+(WHERE\s+.*?)\s*;?\s*$", Options),
                m => $"{m.Groups[1].Value} {m.Groups[4].Value}; SELECT {m.Groups[3].Value} FROM {m.Groups[2].Value} {m.Groups[4].Value}"),
            // UPDATE t SET c = v FROM t a JOIN ... WHERE w -> UPDATE t a JOIN ... SET a.c = v WHERE w
            // (ACO_DeterminacionWebManager: "UPDATE FIN_XML SET IsDetermined = 1, IdUserModified = 0 FROM FIN_XML X LEFT JOIN FIN_CtrlLotesDebt CL ON ... WHERE ...").
            (new Regex(@"^\s*UPDATE\s+[\w`.]+\s+SET\s+(.*?)\s+FROM\s+([\w`.]+)\s+(\w+)\s+((?:LEFT\s+|INNER\s+)?JOIN\s+.*?)\s+(WHERE\s+.*)$", Options),
                m => $"UPDATE {m.Groups[2].Value} {m.Groups[3].Value} {m.Groups[4].Value} SET {Qualify(m.Groups[1].Value, m.Groups[3].Value)} {m.Groups[5].Value}"),
        };

        /// <summary>"c = v, d = w" -> "a.c = v, a.d = w": in T-SQL the SET columns are the updated table's.</summary>
        static string Qualify(string set, string alias) =>
            Regex.Replace(set, @"(^|,)\s*(\w+)\s*=", m => $"{m.Groups[1].Value} {alias}.{m.Groups[2].Value} =");

        static readonly Regex Literal = new Regex(@"('(?:[^']|'')*')");
        static readonly Regex Alias = new Regex(@"\b(?:FROM|JOIN)\s+[\w`.]+\s+(?:AS\s+)?(?!(?:WHERE|ON|LEFT|INNER|JOIN|GROUP|ORDER|SET)\b)(\w+)", Options);

        public static string ToMariaDb(string sql) {
            var parts = Literal.Split(sql);
            for (int i = 0; i < parts.Length; i += 2)
                foreach (var (find, replace) in Tokens) parts[i] = find.Replace(parts[i], replace);
            // T-SQL's table aliases ignore case, MariaDB's don't: a.x -> A.x where the alias is written A
            // (CTRA_BudgetManager: "from AUT_UserSegmentos S join ... where s.Id_User = ...").
            foreach (Match a in Alias.Matches(string.Concat(parts)))
                for (int i = 0; i < parts.Length; i += 2)
                    parts[i] = Regex.Replace(parts[i], $@"(?<![\w`.]){a.Groups[1].Value}\.", a.Groups[1].Value + ".", RegexOptions.IgnoreCase);
            sql = string.Concat(parts);
            foreach (var (find, replace) in Statements) sql = find.Replace(sql, replace);
            return sql;
        }
    }
}
