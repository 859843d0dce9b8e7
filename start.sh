#!/usr/bin/env bash
# Installs what is missing, builds, starts PostgreSQL and serves the site on http://127.0.0.1:$PORT/.
# Stop it with: ./start.sh stop
set -e
PORT=${PORT:-8080}          # the site's port; the database's is in src/web.config (5432)
source "$(dirname "$0")/scripts/lib.sh"
PGDATA_DIR=/var/lib/feepayments/pg
RUN=$ROOT/.run/site
if [ "$1" = stop ]; then stop_web "$RUN"; stop_pg "$PGDATA_DIR"; exit 0; fi
install_missing
build_site
start_pg "$PGDATA_DIR" 5432
load_db 5432 feepayments
stop_web "$RUN"
start_web "$ROOT/src" "$PORT" "$RUN"
echo "The site is at http://127.0.0.1:$PORT/Default.aspx"
