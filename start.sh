#!/usr/bin/env bash
# Starts the site: builds web/bin/Site.dll, makes the database from web/data/schema.sql when it is
# absent, starts fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT (80: the code
# writes its own absolute links without a port) and prints the address.
# SITE_ROOT runs another copy of web/ (the tests do); its run files go beside it in .run/.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "${SITE_ROOT:-$here/web}" && pwd)
port=${PORT:-80}
fcgi=${FCGI_PORT:-$((port + 1))}
run=$(dirname "$root")/.run
mkdir -p "$run/body" "$run/fastcgi"

flock "$here" dotnet build "$here/Site.csproj" -nologo -v q >"$run/build.log" || { cat "$run/build.log"; exit 1; }
[ "$root" = "$here/web" ] || cp -r "$here/web/bin/." "$root/bin/"

db="$root/data/#dorvitra.mdb"
[ -f "$db" ] || sqlite3 "$db" <"$root/data/schema.sql" >/dev/null
mail=$(grep -o 'pickupDirectoryLocation="[^"]*"' "$root/web.config" | cut -d'"' -f2)
mkdir -p "$mail"

nohup fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:"$fcgi" >"$run/mono.log" 2>&1 &
echo $! >"$run/mono.pid"
sed -e "s#@RUN@#$run#g" -e "s#@ROOT@#$root#g" -e "s#@PORT@#$port#g" -e "s#@FCGI@#$fcgi#g" \
    "$here/nginx.conf" >"$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run"

for _ in $(seq 1 120); do
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/sitemap.aspx" || true)
    case "$code" in 000|502|503|504) sleep 0.5 ;; *) echo "http://127.0.0.1:$port/"; exit 0 ;; esac
done
echo "the site did not answer; see $run/mono.log" >&2
exit 1
