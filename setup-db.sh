#!/usr/bin/env bash
# Installs MariaDB from Debian's packages when it is missing, starts it, and creates the
# database, user and schema that 002_NSunV2Test/App.config names. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mariadbd >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
mariadb -e "CREATE DATABASE IF NOT EXISTS nsun;
  CREATE USER IF NOT EXISTS 'nsun'@'localhost' IDENTIFIED BY 'nsun';
  GRANT ALL ON nsun.* TO 'nsun'@'localhost';"
mariadb nsun < 002_NSunV2Test/schema.sql
