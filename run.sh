#!/usr/bin/env bash
# The start command: builds the game and the game's web servers' stand-in (stubs/Server), starts the
# server on 127.0.0.1 (a free port), then runs the game pointed at it (GAME_SERVER) with the input
# commands on standard input. The server stops when the game ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Game.csproj -nologo -v q > /tmp/game-build.log 2>&1 || { cat /tmp/game-build.log >&2; exit 1; }
dotnet build stubs/Server/Server.csproj -nologo -v q > /tmp/game-build.log 2>&1 || { cat /tmp/game-build.log >&2; exit 1; }
ready=$(mktemp)
dotnet stubs/Server/bin/Debug/net10.0/Server.dll 0 > "$ready" &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$ready"' EXIT
for _ in $(seq 100); do grep -q listening "$ready" && break; sleep 0.1; done
address=$(sed -n 's|^listening \(http://[^ ]*\)/$|\1|p' "$ready")
GAME_SERVER="$address" GAME_PREFS="${GAME_PREFS:-$HOME/.example-game.prefs}" dotnet bin/Debug/net10.0/Game.dll
