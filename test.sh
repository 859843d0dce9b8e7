#!/usr/bin/env bash
# Builds, starts PostgreSQL with a fresh test database (db/schema.sql, then tests/seed/*.sql),
# serves a copy of the site on 127.0.0.1 against it, runs the xunit tests and stops what it started.
set -e
source "$(dirname "$0")/scripts/lib.sh"
WEB_PORT=${TEST_PORT:-18080}
PG_PORT=$(( WEB_PORT - 2648 ))
RUN=$(mktemp -d /tmp/feepayments-test.XXXXXX)
chmod 755 "$RUN"
cleanup() { stop_web "$RUN/web"; stop_pg "$RUN/pg"; rm -rf "$RUN"; }
trap cleanup EXIT
install_missing
build_site
start_pg "$RUN/pg" "$PG_PORT"
psql -h 127.0.0.1 -p "$PG_PORT" -U postgres -qc "create database feepayments_test"
for f in "$ROOT/db/schema.sql" "$ROOT"/tests/seed/*.sql; do
    psql -h 127.0.0.1 -p "$PG_PORT" -U postgres -d feepayments_test -q -v ON_ERROR_STOP=1 -f "$f" >/dev/null
done
cp -r "$ROOT/src" "$RUN/site"
sed -i "s/Port=5432;Database=feepayments;/Port=$PG_PORT;Database=feepayments_test;/" "$RUN/site/web.config"
start_web "$RUN/site" "$WEB_PORT" "$RUN/web"
export FEE_URL="http://127.0.0.1:$WEB_PORT/" FEE_DB="Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=feepayments_test"
export FEE_SITE="$RUN/site"  # the served copy: tests read the files the site writes (App_Data/SentSms.txt)
dotnet test "$ROOT/tests/FeePayments.Tests.csproj" -nologo "$@"
