#!/bin/sh
# Builds the site and serves it at http://127.0.0.1:8080/: Mono's FastCGI server behind nginx.
# A server already running stays; ASP.NET reloads the site when bin/ changes.
set -e
cd "$(dirname "$0")"
dotnet build Caja.csproj
pgrep -f fastcgi-mono-server4 >/dev/null ||
    fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 >/tmp/caja-fastcgi.log 2>&1 &
nginx -p "$PWD" -c nginx.conf -s reload 2>/dev/null || nginx -p "$PWD" -c nginx.conf
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/ && exit 0
    sleep 1
done
echo "the site did not answer; see /tmp/caja-fastcgi.log" >&2
exit 1
