#!/usr/bin/env bash
# Builds the program and its tests, starts the server stand-in with the test users
# (tests/seed.json) and runs every test under Mono and Xvfb. Run as root (stubs/setup.sh).
set -uo pipefail
cd "$(dirname "$0")/.."
bash stubs/setup.sh || exit 1
dotnet build tests/Dorrorel.Tests.csproj -v q -nologo || exit 1
server=$(bash stubs/server.sh "$PWD/tests/seed.json") || exit 1
trap 'kill $server' EXIT
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# From the output folder: the program keeps Config.txt in the current directory.
cd tests/bin/Debug/net48
xvfb-run -a -s "-screen 0 1600x1200x24" mono "$runner" Dorrorel.Tests.dll -parallel none -noshadow "$@" | tee /tmp/dorrorel-tests.log
status=${PIPESTATUS[0]}
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*' /tmp/dorrorel-tests.log | tail -1 |
  awk -F'[:,] *' '{ printf "%d passed, %d failed\n", $2 - $4 - $6, $4 + $6 }'
exit $status
