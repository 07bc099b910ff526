#!/bin/bash
# Sets up the report-server stand-in: installs Mono and MariaDB where they are missing, starts
# MariaDB on loopback where it isn't running and loads the schema INTEX. Safe to run twice.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld
    chown mysql:mysql /run/mysqld
    mariadbd-safe --bind-address=127.0.0.1 >/dev/null 2>&1 &
    for i in $(seq 60); do
        mariadb-admin ping >/dev/null 2>&1 && break
        sleep 1
    done
fi
mariadb < intex.sql
