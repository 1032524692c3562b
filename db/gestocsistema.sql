-- Database gestocsistema: the system tables (setting Global_ConnectionGestocSistema).
-- Group Z5: the company's warehouses, read by tbArmazens_Logic (src/GestocSistema) for the articles' stock per warehouse.
CREATE TABLE IF NOT EXISTS tbArmazens (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);
