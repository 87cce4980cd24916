#!/usr/bin/env bash
# Builds, makes the database from the SQL files when it is missing, and starts Debian's
# mono-fastcgi-server4 behind nginx: http://127.0.0.1:8080/UID02190A.aspx?ZZLiveBlock=DEMO
set -euo pipefail
cd "$(dirname "$0")/.."
top=$PWD
missing=""
command -v mono >/dev/null || missing="mono-complete"
command -v fastcgi-mono-server4 >/dev/null || missing="$missing mono-fastcgi-server4"
command -v nginx >/dev/null || missing="$missing nginx-light"
command -v sqlite3 >/dev/null || missing="$missing sqlite3"
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
dotnet build -c Release UID02190A.csproj -o web/bin
mkdir -p web/run
export IXLELIN_DB="${IXLELIN_DB:-$top/web/run/ixlelin.db}"
[ -f "$IXLELIN_DB" ] || cat stubs/framework.sql src/UID02190A.sql | sqlite3 "$IXLELIN_DB"
[ -f web/run/nginx.pid ] && nginx -p web/run/ -c "$top/web/nginx.conf" -s stop 2>/dev/null || true
pkill -f "socket=tcp:127.0.0.1:9000" || true
sleep 1
nohup fastcgi-mono-server4 "/applications=/:$top/web/" /socket=tcp:127.0.0.1:9000 > web/run/fastcgi.log 2>&1 &
nginx -p web/run/ -c "$top/web/nginx.conf"
echo "UID02190A: http://127.0.0.1:8080/UID02190A.aspx?ZZLiveBlock=DEMO (database $IXLELIN_DB)"
