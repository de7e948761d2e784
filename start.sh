#!/usr/bin/env bash
# The start: builds, starts the stand-in servers on 127.0.0.1 unless they already run, then the
# game. Arguments go to the game (--data DIR --lang zh|en); PLAYERS is how many players a match
# waits for (1 unless set).
set -e
cd "$(dirname "$0")"
dotnet build --nologo -v q example/Example.csproj >&2
dotnet build --nologo -v q stubs/Server/Server.csproj >&2
if ! (exec 3<>/dev/tcp/127.0.0.1/27001) 2>/dev/null; then
    dotnet stubs/Server/bin/Debug/net10.0/Server.dll --players "${PLAYERS:-1}" </dev/null >servers.log 2>&1 &
    trap 'kill $!' EXIT
    until (exec 3<>/dev/tcp/127.0.0.1/27001) 2>/dev/null; do sleep 0.2; done
fi
dotnet example/bin/Debug/net10.0/Example.dll "$@"
