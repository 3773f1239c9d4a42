#!/usr/bin/env bash
# Starts the stand-ins on this machine and runs one screen of the program under Mono:
#   bash start.sh [PROCESSESTIMATE|ESTIMATEWOP|ESTIMATE|ESTIMATEOTHER]
# The database is the file estimate.db (made from db/ESTIMATE.sql when it does not exist yet), or
# the file named by ESTIMATE_DB. Uses the display when there is one, else Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/SqlServer -c Release -v q -nologo
dotnet build ESTIMATE_SOFTWARE.csproj -v q -nologo
dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "${ESTIMATE_DB:-estimate.db}" db/ESTIMATE.sql 1433 &
pids=$!
trap 'kill $pids 2>/dev/null' EXIT
for i in $(seq 150); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
if [ -n "${DISPLAY:-}" ]; then
  mono bin/Debug/net48/ESTIMATE_SOFTWARE.exe "$@"
else
  xvfb-run -a mono bin/Debug/net48/ESTIMATE_SOFTWARE.exe "$@"
fi
