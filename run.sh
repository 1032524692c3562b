#!/usr/bin/env bash
# Starts the example: builds, creates the databases (db/setup.sh) with two zones and one global
# setting, and serves web/ on http://127.0.0.1:8080/Default.aspx
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Logic.sln -v q -nologo
bash db/setup.sh
mariadb gestoc -e "INSERT INTO tbZonas VALUES (1,'Norte'),(2,'Sul'); INSERT INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta','/srv/dossiers');"
export MONO_IOMAP=all
exec mono web/bin/Servidor.exe web 8080
