#!/usr/bin/env bash
# Starts the stand-in server with its sample seed and the app on the console host (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/Host/AgreeApp.Host.csproj -v q -nologo >&2
dotnet build stubs/ApiServer/ApiServer.csproj -v q -nologo >&2
port=${AGREE_PORT:-5080}
dotnet stubs/ApiServer/bin/Debug/net10.0/ApiServer.dll --urls "http://127.0.0.1:$port" --seed stubs/ApiServer/sample-seed.json >&2 &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 50); do curl -sf "http://127.0.0.1:$port/_state" >/dev/null && break; sleep 0.2; done
AGREE_API_ROOT="http://127.0.0.1:$port" dotnet stubs/Host/bin/Debug/net10.0/AgreeApp.Host.dll
