#!/usr/bin/env bash
# Installs and starts what the site needs, loads the schema, builds the site and serves it, in the
# background, at http://127.0.0.1:8080/Default.aspx.
set -euo pipefail
cd "$(dirname "$0")"
db/setup.sh mono-fastcgi-server4 nginx-light
dotnet build oSoWeb/oSoWeb.csproj
site="$PWD/oSoWeb"
nginx -p "$site" -c nginx.conf -s stop 2>/dev/null || true
pkill -f fastcgi-mono-server4 || true
nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 > /tmp/oSoWeb-fastcgi.log 2>&1 &
nginx -p "$site" -c nginx.conf
echo "Serving http://127.0.0.1:8080/Default.aspx"
