#!/usr/bin/env bash
# CI: a PostgreSQL server of its own for the UMDB tests (parts 015, 022).
# Installs Debian's postgresql when missing, creates a cluster under $UMDB_PG_DIR, starts it on 127.0.0.1,
# and (re)creates the UMDB databases from the shipped DDL (015_bralemexUserMgmt/Sql/umdb_postgresql.sql): the UMDB and a
# second one that the 022 tests replace wholesale (import, go-live, user synchronisation target), and a third that the
# 001 job tests replace (the ribbon's recover).
# Settings (the tests read the same variables with the same defaults; nothing is exported):
#   UMDB_PG_HOST=127.0.0.1  UMDB_PG_PORT=55432  UMDB_PG_USER=umdb  UMDB_PG_PASSWORD=umdb  UMDB_PG_DATABASE=umdb
#   UMDB_PG_DATABASE2=umdb2  UMDB_PG_DATABASE3=umdb3
#   UMDB_PG_DIR=/tmp/umdb-pg (cluster data, socket and log)
set -e
cd "$(dirname "$0")/.."
host=${UMDB_PG_HOST:-127.0.0.1}
port=${UMDB_PG_PORT:-55432}
user=${UMDB_PG_USER:-umdb}
password=${UMDB_PG_PASSWORD:-umdb}
database=${UMDB_PG_DATABASE:-umdb}
database2=${UMDB_PG_DATABASE2:-umdb2}
database3=${UMDB_PG_DATABASE3:-umdb3}
dir=${UMDB_PG_DIR:-/tmp/umdb-pg}
ddl=015_bralemexUserMgmt/Sql/umdb_postgresql.sql

bindir=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | sort -V | tail -n 1)
if [ -z "$bindir" ] || [ ! -x "$bindir/initdb" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
  bindir=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
fi

# the server refuses to run as root: run it as the postgres account then
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

if ! "$bindir/pg_isready" -q -h "$host" -p "$port"; then
  if [ ! -f "$dir/data/PG_VERSION" ]; then
    mkdir -p "$dir"
    [ "$(id -u)" = 0 ] && chown postgres: "$dir"
    as_pg "$bindir/initdb" -D "$dir/data" -U postgres -A trust --auth-host=scram-sha-256 >/dev/null
  fi
  as_pg "$bindir/pg_ctl" -D "$dir/data" -l "$dir/server.log" -w \
    -o "-c listen_addresses=$host -p $port -k $dir" start >/dev/null
fi

psql_admin() { PGOPTIONS="-c client_min_messages=warning" as_pg "$bindir/psql" -h "$dir" -p "$port" -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
if [ -z "$(psql_admin -d postgres -tAc "SELECT 1 FROM pg_roles WHERE rolname = '$user'")" ]; then
  psql_admin -d postgres -c "CREATE ROLE \"$user\" LOGIN PASSWORD '$password'"
fi
for db in "$database" "$database2" "$database3"; do
  psql_admin -d postgres -c "DROP DATABASE IF EXISTS \"$db\" WITH (FORCE)" -c "CREATE DATABASE \"$db\" OWNER \"$user\""
  PGPASSWORD=$password "$bindir/psql" -h "$host" -p "$port" -U "$user" -d "$db" -v ON_ERROR_STOP=1 -q -f "$ddl" >/dev/null
done
echo "postgres: UMDBs '$database', '$database2' and '$database3' ready on $host:$port (user $user)"
