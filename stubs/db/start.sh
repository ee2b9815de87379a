#!/usr/bin/env bash
# Starts Debian's mariadb-server (the replacement for the ERP's database server) and creates the
# replacement database anew from schema.sql and dane.sql. Run as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
service mariadb start >/dev/null
mysql -u root <<'SQL'
DROP DATABASE IF EXISTS subiekt;
CREATE DATABASE subiekt CHARACTER SET utf8mb4 COLLATE utf8mb4_polish_ci;
CREATE USER IF NOT EXISTS 'subiekt'@'localhost' IDENTIFIED BY 'subiekt';
CREATE USER IF NOT EXISTS 'magazynier'@'localhost' IDENTIFIED BY 'magazynier';
GRANT ALL ON subiekt.* TO 'subiekt'@'localhost';
SQL
cat "$here/schema.sql" "$here/dane.sql" | mysql -u root --default-character-set=utf8mb4 subiekt
# A second operator, who may write documents but not change item cards.
mysql -u root subiekt <<'SQL'
GRANT SELECT ON subiekt.* TO 'magazynier'@'localhost';
GRANT INSERT ON dok__Dokument TO 'magazynier'@'localhost';
GRANT INSERT ON dok_Pozycja TO 'magazynier'@'localhost';
GRANT UPDATE ON dw_Dostawa TO 'magazynier'@'localhost';
SQL
echo "replacement database 'subiekt' loaded"
