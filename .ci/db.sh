#!/usr/bin/env bash
# Installs (if missing) and starts MariaDB, libgdiplus and a Chinese font (signature images), then creates and loads the database (lorberia, or $LORBERIA_DB).
set -euo pipefail
db=${LORBERIA_DB:-lorberia}
cd "$(dirname "$0")/.."
if ! command -v mariadbd >/dev/null 2>&1 || ! ldconfig -p | grep -q libgdiplus || ! fc-list 2>/dev/null | grep -qi wqy; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server libgdiplus fonts-wqy-microhei >/dev/null
fi
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS $db CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'lorberia'@'127.0.0.1' IDENTIFIED BY 'lorberia';
CREATE USER IF NOT EXISTS 'lorberia'@'localhost' IDENTIFIED BY 'lorberia';
GRANT ALL PRIVILEGES ON $db.* TO 'lorberia'@'127.0.0.1';
GRANT ALL PRIVILEGES ON $db.* TO 'lorberia'@'localhost';
FLUSH PRIVILEGES;
SQL
for f in 004_LorbeRiaBusiness/sql/*.sql; do
  mysql -uroot --default-character-set=utf8mb4 "$db" < "$f"
done
echo "database $db ready"
