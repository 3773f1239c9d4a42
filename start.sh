#!/usr/bin/env bash
# Starts the stand-ins on this machine and runs one screen of the program under Mono:
#   bash start.sh [PROCESSESTIMATE|ESTIMATEWOP|ESTIMATE|ESTIMATEOTHER]
# The database is the file estimate.db (made from db/ESTIMATE.sql when it does not exist yet), or
# the file named by ESTIMATE_DB. The message gateway stand-in listens on 127.0.0.1:8085 and logs to
# the folder messages/ (or ESTIMATE_MESSAGES). Uses the display when there is one, else Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/SqlServer -c Release -v q -nologo
dotnet build stubs/MessageGateway -c Release -v q -nologo
dotnet build ESTIMATE_SOFTWARE.csproj -v q -nologo
exec 3< <(exec dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "${ESTIMATE_DB:-estimate.db}" db/ESTIMATE.sql 1433)
pids=$!
dotnet stubs/MessageGateway/bin/Release/net10.0/MessageGateway.dll "${ESTIMATE_MESSAGES:-messages}" 8085 &
pids="$pids $!"
trap 'kill $pids 2>/dev/null' EXIT
read -r line <&3 || true
[[ $line == listening* ]] || { echo "start.sh: the SQL Server stand-in did not start (is port 1433 taken?)" >&2; exit 1; }
if [ -n "${DISPLAY:-}" ]; then
  mono bin/Debug/net48/ESTIMATE_SOFTWARE.exe "$@"
else
  xvfb-run -a mono bin/Debug/net48/ESTIMATE_SOFTWARE.exe "$@"
fi
