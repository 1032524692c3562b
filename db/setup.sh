#!/usr/bin/env bash
# Starts MariaDB on localhost if it is not running, then creates each database from db/<name>.sql
# (anew, so every run starts from the schema alone) and the user that the settings name.
set -euo pipefail
cd "$(dirname "$0")"
if ! mariadb-admin ping --silent 2>/dev/null; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
  (mariadbd-safe --user=mysql >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mariadb-admin ping --silent 2>/dev/null && break; sleep 1; done
fi
# In reverse order of names: bd_renvemex's view FIN_DebtDetail reads bd_requisiciones' tables.
for f in $(ls -r *.sql); do
  db=${f%.sql}
  mariadb -e "DROP DATABASE IF EXISTS \`$db\`; CREATE DATABASE \`$db\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;"
  mariadb "$db" < "$f"
done
mariadb -e "CREATE USER IF NOT EXISTS 'logic'@'localhost' IDENTIFIED BY 'logic'; CREATE USER IF NOT EXISTS 'logic'@'127.0.0.1' IDENTIFIED BY 'logic';
GRANT ALL PRIVILEGES ON *.* TO 'logic'@'localhost'; GRANT ALL PRIVILEGES ON *.* TO 'logic'@'127.0.0.1'; FLUSH PRIVILEGES;"

# The SQL Server stand-in (stubs/SqlServer) for the managers of src/Managers, when nothing listens on 1433:
# built if missing or older than its sources, run from a copy in /tmp (so a later build does not rewrite the
# running files), detached, with its log in /tmp/sqlserver-standin.log.
listens() { (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; }
if ! listens; then
  exe=../stubs/SqlServer/bin/Debug/net48/SqlServer.exe
  if [ ! -f "$exe" ] || [ -n "$(find ../stubs/SqlServer -name '*.cs*' -newer "$exe")" ]; then
    MSBUILDDISABLENODEREUSE=1 dotnet build ../stubs/SqlServer/SqlServer.csproj -nologo -v q >/dev/null
  fi
  rm -rf /tmp/sqlserver-standin && cp -r "$(dirname "$exe")" /tmp/sqlserver-standin
  # Detached, with no descriptor but its log: an inherited one (such as the flock of /tmp/logic-db.lock
  # that a caller holds) would stay held as long as the stand-in runs.
  (for fd in $(ls /proc/$BASHPID/fd); do [ "$fd" -gt 2 ] && eval "exec $fd>&-"; done 2>/dev/null
   exec setsid nohup mono /tmp/sqlserver-standin/SqlServer.exe >/tmp/sqlserver-standin.log 2>&1 </dev/null) &
  for i in $(seq 1 30); do listens && break; sleep 1; done
fi
