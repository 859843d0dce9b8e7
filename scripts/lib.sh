# Shared steps of start.sh and test.sh: install, build, PostgreSQL, FastCGI server and nginx.
# Sourced, not run. Every step runs on 127.0.0.1 only.

ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)

install_missing() {
    local need=""
    command -v mono >/dev/null || need="$need mono-complete"
    command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
    command -v nginx >/dev/null || need="$need nginx-light"
    command -v curl >/dev/null || need="$need curl"
    command -v npm >/dev/null || need="$need npm"
    if [ -n "$need" ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
    fi
}

build_site() {
    dotnet build "$ROOT/FeePayments.csproj" -nologo -v q -clp:ErrorsOnly
    # jQuery 1.x, and jquery-migrate, which keeps .attr('checked') reading the box's current state.
    if [ ! -f "$ROOT/src/Scripts/jquery-migrate.js" ]; then
        (cd "$ROOT" && npm install --no-audit --no-fund --silent)
        mkdir -p "$ROOT/src/Scripts"
        cp "$ROOT/node_modules/jquery/dist/jquery.js" "$ROOT/node_modules/jquery-migrate/dist/jquery-migrate.js" "$ROOT/src/Scripts/"
    fi
}

# start_pg DATADIR PORT: a cluster of its own, trusting local connections.
start_pg() {
    local dir=$1 port=$2
    if [ ! -f "$dir/PG_VERSION" ]; then
        mkdir -p "$dir" && chown postgres "$dir"
        su postgres -c "$PGBIN/initdb -D '$dir' -A trust -U postgres" >/dev/null
    fi
    su postgres -c "$PGBIN/pg_ctl -D '$dir' status" >/dev/null 2>&1 && return 0
    su postgres -c "$PGBIN/pg_ctl -D '$dir' -l '$dir/server.log' -w -o \"-p $port -k /tmp -c listen_addresses=127.0.0.1\" start" >/dev/null
}

stop_pg() {
    su postgres -c "$PGBIN/pg_ctl -D '$1' -m fast -w stop" >/dev/null 2>&1 || true
}

# load_db PORT NAME: creates the database if it is missing and loads db/schema.sql into it.
load_db() {
    local port=$1 name=$2
    if ! psql -h 127.0.0.1 -p "$port" -U postgres -tAc "select 1 from pg_database where datname='$name'" | grep -q 1; then
        psql -h 127.0.0.1 -p "$port" -U postgres -qc "create database $name" &&
        psql -h 127.0.0.1 -p "$port" -U postgres -d "$name" -q -v ON_ERROR_STOP=1 -f "$ROOT/db/schema.sql"
    fi
}

# start_web WEBROOT PORT RUNDIR: fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
start_web() {
    local web=$1 port=$2 run=$3 fcgi=$(( $2 + 1000 ))
    mkdir -p "$run"
    MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$fcgi \
        >"$run/fastcgi.log" 2>&1 &
    echo $! >"$run/fastcgi.pid"
    cat >"$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$port;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF
    nginx -c "$run/nginx.conf" -p "$run"
    for i in $(seq 1 120); do
        case $(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/Default.aspx") in
            000|502) ;;
            *) return 0 ;;
        esac
        sleep 1
    done
    echo "the site did not answer on port $port" >&2
    return 1
}

stop_web() {
    local run=$1
    [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null
    if [ -f "$run/fastcgi.pid" ]; then
        local pid=$(cat "$run/fastcgi.pid")
        kill "$pid" 2>/dev/null
        while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    fi
    rm -f "$run/nginx.pid" "$run/fastcgi.pid"
}
