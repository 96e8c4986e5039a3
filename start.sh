#!/usr/bin/env bash
# The start: the stand-in game server (stubs/GameServer) on 127.0.0.1:18080, the port cfg.xml's
# httpServer names, in the background, then the game (host) reading typed commands from standard input.
cd "$(dirname "$0")"
dotnet build stubs/GameServer -nologo -v q > /dev/null && dotnet build host -nologo -v q > /dev/null || exit 1
dotnet run --no-build --project stubs/GameServer -- 18080 &
server=$!
trap 'pkill -P $server; kill $server 2> /dev/null' EXIT
# The game starts once the server answers.
until (exec 3<> /dev/tcp/127.0.0.1/18080) 2> /dev/null; do sleep 0.2; done
dotnet run --no-build --project host
