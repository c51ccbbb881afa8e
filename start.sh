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
dotnet stubs/TimeServer/bin/Debug/net10.0/TimeServer.dll "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
TIME_URL="http://127.0.0.1:$port/" SAVE_DIR="${SAVE_DIR:-save}" dotnet Host/bin/Debug/net10.0/Host.dll
