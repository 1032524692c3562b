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
for f in *.sql; do
  db=${f%.sql}
  mariadb -e "DROP DATABASE IF EXISTS \`$db\`; CREATE DATABASE \`$db\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;"
  mariadb "$db" < "$f"
done
mariadb -e "CREATE USER IF NOT EXISTS 'logic'@'localhost' IDENTIFIED BY 'logic'; CREATE USER IF NOT EXISTS 'logic'@'127.0.0.1' IDENTIFIED BY 'logic';
GRANT ALL PRIVILEGES ON *.* TO 'logic'@'localhost'; GRANT ALL PRIVILEGES ON *.* TO 'logic'@'127.0.0.1'; FLUSH PRIVILEGES;"
