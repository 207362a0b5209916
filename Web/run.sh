#!/usr/bin/env bash
# Starts the guestbook: nginx on 127.0.0.1:PORT (default 8080) in front of fastcgi-mono-server4 on
# 127.0.0.1:PORT+1, serving SITE (default Web/src). Builds first if needed, and makes
# App_Data/GuestBook.db from App_Data/GuestBook.sql when it is missing. Stop it with Ctrl-C or kill.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
site=$(cd "${2:-$here/src}" && pwd)
fcgi=$((port + 1))

if [ ! -f "$here/src/bin/Web.dll" ] || [ -n "$(find "$here/src" "$here/../BLL/src" "$here/../WebHelper/src" -name '*.cs' -newer "$here/src/bin/Web.dll")" ]; then
    dotnet build "$here/Web.csproj"
fi
[ -f "$site/App_Data/GuestBook.db" ] || sqlite3 "$site/App_Data/GuestBook.db" < "$site/App_Data/GuestBook.sql"

run=$(mktemp -d "${TMPDIR:-/tmp}/guestbook.XXXXXX")
sed -e "s|@RUN@|$run|g" -e "s|@PORT@|$port|g" -e "s|@FCGI@|$fcgi|g" -e "s|@SITE@|$site|g" "$here/nginx.conf" > "$run/nginx.conf"

fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:$fcgi &
fcgi_pid=$!
nginx -p "$run" -c "$run/nginx.conf" &
nginx_pid=$!
trap 'kill $fcgi_pid $nginx_pid 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 143' TERM INT
echo "GuestBook: http://127.0.0.1:$port/"
wait -n
