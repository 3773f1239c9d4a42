#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono and Xvfb.
# Arguments go to the xunit console runner (e.g. -class ESTIMATE_SOFTWARE.Tests.ProcessEstimateTests).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/SqlServer -c Release -v q -nologo
dotnet build stubs/MessageGateway -c Release -v q -nologo
dotnet build tests/ESTIMATE_SOFTWARE.Tests -v q -nologo
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
xvfb-run -a mono "$runner" tests/ESTIMATE_SOFTWARE.Tests/bin/Debug/net48/ESTIMATE_SOFTWARE.Tests.dll -parallel none "$@" 2>&1 | tee "$log" || status=$?
summary=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -n 1 || true)
rm -f "$log"
if [ -z "$summary" ]; then echo "no test summary"; exit 1; fi
read -r total errors failed skipped < <(echo "$summary" | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/')
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ] && [ "$total" -gt 0 ]
