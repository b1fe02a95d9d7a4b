#!/usr/bin/env bash
# Starts the site on http://localhost/ (port 80): builds it, makes the database from
# src/App_Data/APIDB.sql if it is missing, then runs the catalog stand-in (127.0.0.1:8081), an SMTP
# server that prints each mail it receives (127.0.0.1:25, into .run/smtp.log), fastcgi-mono-server4 and
# nginx. Stops them all when it ends (Ctrl-C).
set -e
cd "$(dirname "$0")"
mkdir -p .run
dotnet build src/ShopzillaAPI.csproj -nologo -v q
[ -f src/App_Data/APIDB.db ] || sqlite3 src/App_Data/APIDB.db < src/App_Data/APIDB.sql
trap 'kill $(jobs -p) 2>/dev/null' EXIT
python3 stubs/catalog/catalog.py 8081 > .run/catalog.log 2>&1 &
python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:25 > .run/smtp.log 2>&1 &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/site.log 2>&1 &
nginx -p "$PWD" -c conf/nginx.conf -g 'daemon off;' & 
echo "Site on http://localhost/"
wait
