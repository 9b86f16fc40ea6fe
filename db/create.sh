#!/usr/bin/env bash
# Makes sure PostgreSQL runs and the gartavo database (user and password gartavo) exists with its tables.
set -euo pipefail
cd "$(dirname "$0")"
if ! pg_lsclusters -h | grep -q online; then
    pg_ctlcluster "$(pg_lsclusters -h | awk 'NR==1{print $1}')" "$(pg_lsclusters -h | awk 'NR==1{print $2}')" start
fi
as_postgres() { if [ "$(id -u)" = 0 ]; then su postgres -c "$1"; else sudo -u postgres sh -c "$1"; fi; }
as_postgres "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='gartavo'\"" | grep -q 1 \
    || as_postgres "psql -qc \"CREATE USER gartavo PASSWORD 'gartavo'\""
as_postgres "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='gartavo'\"" | grep -q 1 \
    || as_postgres "createdb -O gartavo gartavo"
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=gartavo psql -v ON_ERROR_STOP=1 -h 127.0.0.1 -U gartavo -d gartavo -q -f Gartavo.sql
