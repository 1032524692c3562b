-- Database gestoc: the Gestoc/Zensazo tables (settings Global_ConnectionGestoc and Global_ConnectionZensazo).
CREATE TABLE IF NOT EXISTS tbGlobais (
  teDesignacao VARCHAR(100) NOT NULL PRIMARY KEY,
  teValor VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS tbZonas (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);
