#!/bin/sh
# Starts the game (start/) with the publisher's web server stand-in (stubs/AdServer) that its More
# Games screen asks; the game reaches that server through the standard http_proxy setting.
# Usage: ./play.sh [--editor]    Settings: GAME_SAVE_DIR, GAME_SYSTEM_LANGUAGE, GAME_INTERNET, TAPJOY_BALANCE
set -e
cd "$(dirname "$0")"
dotnet build start -nologo -v q >&2
dotnet build stubs/AdServer -nologo -v q >&2
dotnet stubs/AdServer/bin/Debug/net10.0/AdServer.dll "${AD_SERVER_PORT:-8089}" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
http_proxy="http://127.0.0.1:${AD_SERVER_PORT:-8089}" dotnet start/bin/Debug/net10.0/Start.dll "$@"
