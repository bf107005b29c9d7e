#!/usr/bin/env bash
# Starts the data stand-in on 127.0.0.1 (port $PORT, default 5080) and the phone host on it.
# Extra arguments go to the host, e.g. --league PL --lang EN.
set -euo pipefail
cd "$(dirname "$0")/../.."
port="${PORT:-5080}"
dotnet build stubs/Phone -nologo -v q -clp:ErrorsOnly >&2
dotnet build stubs/DataService -nologo -v q -clp:ErrorsOnly >&2
dotnet stubs/DataService/bin/Debug/net10.0/DataService.dll "http://127.0.0.1:$port" >/dev/null &
server=$!
trap 'kill $server' EXIT
until (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll --data "http://127.0.0.1:$port/" "$@"
