#!/usr/bin/env bash
# The start: builds the game, starts the score server stand-in on a free loopback port (unless http_proxy already
# points at one), points the game at it through http_proxy and runs the player, which reads commands from standard
# input. Usage: ./play.sh [Scene]
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo player/Player.csproj >/dev/null
dotnet build -v q -nologo stubs/ScoreServer/ScoreServer.csproj >/dev/null
if [ -z "${http_proxy:-}" ]; then
    log=$(mktemp)
    dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll 0 >"$log" &
    server=$!
    trap 'kill $server 2>/dev/null; rm -f "$log"' EXIT
    for _ in $(seq 50); do grep -q listening "$log" && break; sleep 0.1; done
    export http_proxy="http://127.0.0.1:$(sed -n 's/.*127\.0\.0\.1:\([0-9]*\).*/\1/p' "$log")"
fi
dotnet player/bin/Debug/net10.0/Player.dll "$@"
