#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:8080/login.aspx: installs what is missing, starts MariaDB
# (lower_case_table_names=1) with db/ loaded fresh, builds src/, starts fastcgi-mono-server4 and nginx.
# "bash scripts/start.sh stop" stops all three.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
RUN=/tmp/lhsite

stop() {
  for pidfile in "$RUN"/*.pid; do
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
  done
  sleep 2
  rm -f "$RUN"/*.pid
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v mariadbd >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-fastcgi-server4 nginx-light mariadb-server
  service mariadb stop >/dev/null 2>&1 || true  # the package's own server would hold port 3306
fi

# MariaDB: a fresh data folder each start
rm -rf "$RUN"
mkdir -p "$RUN"
mariadb-install-db --user=root --datadir="$RUN/db" --auth-root-authentication-method=socket >"$RUN/db-install.log" 2>&1
mariadbd --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --pid-file="$RUN/db.pid" \
  --bind-address=127.0.0.1 --port=3306 --lower-case-table-names=1 --skip-log-bin >"$RUN/db.log" 2>&1 &
for i in $(seq 60); do mariadb --socket="$RUN/db.sock" -e "select 1" >/dev/null 2>&1 && break; sleep 1; done
cat db/schema.sql db/seed.sql | mariadb --socket="$RUN/db.sock"

dotnet build src/Site.csproj -nologo -v q

rm -rf /tmp/root-temp-aspnet-0
MONO_PATH="$ROOT/src/obj/mono" fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"
cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"

for i in $(seq 120); do
  [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/login.aspx)" = 200 ] && { echo "site at http://127.0.0.1:8080/login.aspx"; exit 0; }
  sleep 2
done
echo "the site did not answer; see $RUN/fastcgi.log" >&2
exit 1
