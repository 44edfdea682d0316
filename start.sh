#!/usr/bin/env bash
# Builds src and serves the page at http://127.0.0.1:8080/ (nginx in front of Mono's
# fastcgi-mono-server4) until Ctrl-C or SIGTERM, which stop both servers.
set -e
root="$(cd "$(dirname "$0")" && pwd)"
export MSBUILDDISABLENODEREUSE=1
dotnet build "$root/src"

fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 &
mono=$!
trap 'kill $mono $nginx 2>/dev/null; wait' EXIT
trap 'exit 143' INT TERM
nginx -p "$root" -c nginx.conf -e stderr &
nginx=$!
echo "Serving http://127.0.0.1:8080/"
wait -n
