#!/usr/bin/env bash
# The start: builds the game, starts the TimeServer from stubs/ on 127.0.0.1, runs the Host with
# TIME_URL pointed at it and SAVE_DIR set (default ./save), and stops the server after.
# The player's commands come from standard input (see README.md).
set -u
cd "$(dirname "$0")"
for project in Host/Host.csproj stubs/TimeServer/TimeServer.csproj; do
    out=$(dotnet build "$project" -nologo -v q 2>&1) || { echo "$out"; exit 1; }
done
port=${TIME_PORT:-18180}
log=$(mktemp)
server=
trap '[ -n "$server" ] && kill $server 2>/dev/null && wait $server 2>/dev/null; rm -f "$log"' EXIT
# The server says when it listens; one that can't yet (the port's last server still going) is
# started again.
for i in $(seq 50); do
    dotnet stubs/TimeServer/bin/Debug/net10.0/TimeServer.dll "$port" >"$log" 2>&1 &
    server=$!
    while kill -0 $server 2>/dev/null && ! grep -q "^TimeServer on" "$log"; do sleep 0.05; done
    grep -q "^TimeServer on" "$log" && break
    server=
done
[ -n "$server" ] || { echo "TimeServer could not listen on port $port:"; cat "$log"; exit 1; }
TIME_URL="http://127.0.0.1:$port/" SAVE_DIR="${SAVE_DIR:-save}" dotnet Host/bin/Debug/net10.0/Host.dll
