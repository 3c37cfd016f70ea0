#!/usr/bin/env bash
# Builds and runs the program on this machine: ./run.sh start | ./run.sh test | ./run.sh stop
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
WEB=$ROOT/src/NewProDev
RUN=/tmp/newprodev-run
PORT=8080
DB=newprodev
export MONO_IOMAP=all

install_packages() {
  local pkgs="mono-devel mono-fastcgi-server4 nginx-light mariadb-server unicode-data" missing=""
  for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
  if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
  fi
  if [ ! -f "$WEB/js/node_modules/jquery-ui/dist/jquery-ui.min.js" ]; then
    npm install --silent --no-save --no-package-lock --prefix "$WEB/js" jquery@3 jquery-ui@1 >/dev/null
  fi
}

start_db() {
  if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start > /dev/null 2>&1 < /dev/null || true
    for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
  fi
  local fresh=$1
  if [ "$fresh" = 1 ] || ! mysql -e "use $DB" >/dev/null 2>&1; then
    mysql -e "DROP DATABASE IF EXISTS $DB; CREATE DATABASE $DB CHARACTER SET utf8mb4;
      CREATE USER IF NOT EXISTS '$DB'@'127.0.0.1' IDENTIFIED BY '$DB';
      GRANT ALL ON $DB.* TO '$DB'@'127.0.0.1';"
    mysql "$DB" < "$ROOT/db/schema.sql"
  fi
}

build() {
  mkdir -p "$WEB/Admin/uploads"   # where the product import and the image upload save their files
  dotnet build "$WEB/NewProDev.csproj" -v q -nologo
}

start_web() {
  stop_web
  mkdir -p "$RUN"
  cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 256; }
http {
  access_log off;
  charset utf-8;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $WEB\$fastcgi_script_name;
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
  setsid fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:9000 \
    > "$RUN/fastcgi.log" 2>&1 < /dev/null &
  nginx -c "$RUN/nginx.conf" > /dev/null 2>&1 < /dev/null
  for _ in $(seq 120); do
    if curl -fs -o /dev/null "http://127.0.0.1:$PORT/Admin/Main.aspx"; then return 0; fi
    sleep 1
  done
  echo "the site did not answer; see $RUN/fastcgi.log" >&2
  return 1
}

stop_web() {
  [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
  pkill -f fastcgi-mono-server4 2>/dev/null || true
  rm -f "$RUN/nginx.pid"
  sleep 1
}

case "${1:-start}" in
  start)
    install_packages; start_db 0; build; start_web
    echo "Running: http://127.0.0.1:$PORT/Admin/login.html (user admin, password admin123)"
    ;;
  test)
    install_packages; start_db 1; build; start_web
    set +e
    dotnet test "$ROOT/tests/NewProDev.Tests" -nologo 2>&1 | tee "$RUN/test.log"
    rc=${PIPESTATUS[0]}
    set -e
    # the summary as a plain closing line: "N passed, N failed"
    sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+).*/\2 passed, \1 failed/p' "$RUN/test.log" | tail -n 1
    stop_web
    service mariadb stop >/dev/null 2>&1 || mysqladmin shutdown >/dev/null 2>&1 || true
    exit $rc
    ;;
  stop)
    stop_web
    ;;
  *) echo "usage: $0 start|test|stop" >&2; exit 2 ;;
esac
