#!/usr/bin/env bash
# WebView: build, start/stop the database and the site, test.
#   ./run.sh build          build the site (src/WebView/bin) and the tests
#   ./run.sh start [fresh]  start PostgreSQL (kept cluster, or a new one with "fresh") and the site on 127.0.0.1:8080
#   ./run.sh stop           stop the site and the database
#   ./run.sh test           build, start a fresh database and the site, run the tests, stop
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE="$ROOT/src/WebView"
RUN=/tmp/webview-run
PGDATA="$RUN/pg"
PGPORT=54329
FCGI_PORT=9071
HTTP_PORT=8080
SMTP_PORT=2525
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
XUNIT_VERSION=2.9.3

build() {
  dotnet build "$ROOT/src/WebView.csproj" -nologo -v q
  dotnet build "$ROOT/tests/WebView.Tests.csproj" -nologo -v q
}

start_db() {
  mkdir -p "$RUN" && chmod 777 "$RUN"
  if [ "${1:-}" = fresh ] || [ ! -f "$PGDATA/PG_VERSION" ]; then
    stop_db
    rm -rf "$PGDATA" && mkdir -p "$PGDATA" && chown postgres "$PGDATA"
    su postgres -c "$PGBIN/initdb -D $PGDATA -U postgres -A trust -E UTF8 --locale=C.UTF-8" >/dev/null
    NEW=1
  fi
  su postgres -c "$PGBIN/pg_ctl -D $PGDATA -l $RUN/pg.log -w -o '-p $PGPORT -k $RUN -c listen_addresses=127.0.0.1' start" >/dev/null
  if [ -n "${NEW:-}" ]; then
    psql -h 127.0.0.1 -p $PGPORT -U postgres -q -c "create database webview"
    psql -h 127.0.0.1 -p $PGPORT -U postgres -q -d webview -v ON_ERROR_STOP=1 -f "$SITE/App_Data/schema.sql" -f "$SITE/App_Data/seed.sql"
  fi
}

stop_db() {
  [ -f "$PGDATA/postmaster.pid" ] && su postgres -c "$PGBIN/pg_ctl -D $PGDATA -m fast -w stop" >/dev/null || true
}

start_site() {
  cat > "$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_max_body_size 20m;
  include /etc/nginx/mime.types;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    location / {
      root $SITE;
      index Default.aspx;
      fastcgi_index Default.aspx;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
  (cd "$SITE" && setsid nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT \
     >"$RUN/fastcgi.log" 2>&1 </dev/null & echo $! > "$RUN/fastcgi.pid")
  nginx -c "$RUN/nginx.conf"
  # the mail stand-in: Python's own SMTP debugging server, printing each message to $RUN/mail.log
  setsid nohup python3 -u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:$SMTP_PORT >"$RUN/mail.log" 2>&1 </dev/null &
  echo $! > "$RUN/mail.pid"
  for i in $(seq 1 60); do
    curl -sf -o /dev/null "http://127.0.0.1:$HTTP_PORT/Default.aspx?type=1" && return 0
    sleep 1
  done
  echo "the site did not answer; see $RUN/fastcgi.log" >&2; return 1
}

stop_site() {
  [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
  [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
  pkill -f "fastcgi-mono-server4.exe .*tcp:127.0.0.1:$FCGI_PORT" 2>/dev/null || true
  [ -f "$RUN/mail.pid" ] && kill "$(cat "$RUN/mail.pid")" 2>/dev/null || true
  rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid" "$RUN/mail.pid"
}

case "${1:-}" in
  build) build ;;
  start)
    dotnet build "$ROOT/src/WebView.csproj" -nologo -v q
    start_db "${2:-}"; start_site
    echo "WebView: http://127.0.0.1:$HTTP_PORT/Default.aspx?id=NTI4MjAwMDAwMQ==  (unit 5282000001, user admin, password 123)"
    echo "Mail stand-in: SMTP on 127.0.0.1:$SMTP_PORT (choose localhost, port $SMTP_PORT); messages in $RUN/mail.log" ;;
  stop) stop_site; stop_db ;;
  test)
    build
    stop_site; start_db fresh; start_site
    set +e
    # the runner runs the tests in its own process, with the tests' config (the facades' connection string)
    mkdir -p "$RUN/xunit"
    cp "$HOME/.nuget/packages/xunit.runner.console/$XUNIT_VERSION/tools/net48/"* "$RUN/xunit/"
    cp "$ROOT/tests/bin/WebView.Tests.dll.config" "$RUN/xunit/xunit.console.exe.config"
    mono "$RUN/xunit/xunit.console.exe" "$ROOT/tests/bin/WebView.Tests.dll" -parallel none -noappdomain | tee "$RUN/xunit.log"
    rc=${PIPESTATUS[0]}
    sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/echo "tests: $((\1-\2-\3-\4)) passed, $((\2+\3)) failed, \4 skipped"/p' "$RUN/xunit.log" | bash
    set -e
    stop_site; stop_db
    exit $rc ;;
  *) echo "usage: $0 build|start [fresh]|stop|test" >&2; exit 2 ;;
esac
