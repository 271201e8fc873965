#!/usr/bin/env bash
# Installs PostgreSQL 15 with PostGIS 3 where missing, starts the local server (as the postgres
# user) unless one is running, and creates a database from db/schema.sql.
# Usage: db/setup.sh [database] [--fresh]   (default database: alvonor; --fresh drops it first)
set -euo pipefail
db=${1:-alvonor}
here=$(cd "$(dirname "$0")" && pwd)
as_postgres() { runuser -u postgres -- "$@"; }

if [ ! -f /usr/share/postgresql/15/extension/postgis.control ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql-15 postgresql-15-postgis-3 >/dev/null
fi
if ! pg_isready -q -h 127.0.0.1 -p 5432; then
    pg_lsclusters -h | grep -q '^15 main' || pg_createcluster 15 main >/dev/null
    pg_ctlcluster 15 main start
    for _ in $(seq 30); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
fi

as_postgres psql -q -v ON_ERROR_STOP=1 -c "alter user postgres password 'postgres'"
if [ "${2:-}" = "--fresh" ]; then
    as_postgres dropdb --if-exists "$db"
fi
if ! as_postgres psql -lqt | cut -d'|' -f1 | grep -qw "$db"; then
    as_postgres createdb "$db"
    as_postgres psql -q -v ON_ERROR_STOP=1 -d "$db" < "$here/schema.sql"
fi
