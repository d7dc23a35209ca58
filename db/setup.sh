#!/usr/bin/env bash
# Makes the database the program connects to: installs PostgreSQL where it is missing, starts the
# cluster, sets the postgres password that DemoCourseworkContext names, then drops, recreates and
# loads demo_coursework from demo_coursework.sql.
set -euo pipefail
cd "$(dirname "$0")"

as_postgres() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi
}

if ! command -v pg_ctlcluster >/dev/null 2>&1; then
    apt-get update && apt-get install -y postgresql
fi
if [ -z "$(pg_lsclusters -h)" ]; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -n 1)" main
fi
read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$version" "$cluster" status >/dev/null 2>&1 || pg_ctlcluster "$version" "$cluster" start

as_postgres psql -q -v ON_ERROR_STOP=1 -c "ALTER USER postgres PASSWORD 'YOUR_PASSWORD'"
as_postgres dropdb --if-exists --force demo_coursework
as_postgres createdb demo_coursework
as_postgres psql -q -v ON_ERROR_STOP=1 -d demo_coursework < demo_coursework.sql
