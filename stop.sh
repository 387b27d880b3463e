#!/usr/bin/env bash
# Stops what start.sh started for the same SITE_ROOT.
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "${SITE_ROOT:-$here/web}" && pwd)
run=$(dirname "$root")/.run
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -p "$run" -s stop
[ -f "$run/mono.pid" ] && kill "$(cat "$run/mono.pid")" 2>/dev/null
rm -f "$run/mono.pid"
exit 0
