#!/usr/bin/env bash
# Builds Dorrorel, starts the server stand-in and opens the program (under Xvfb where no display
# is). Run as root: stubs/setup.sh maps the server's host names to this machine.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/setup.sh
dotnet build src/Dorrorel.csproj -v q -nologo
server=$(bash stubs/server.sh)
trap 'kill $server' EXIT
cd src/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then mono Dorrorel.exe; else xvfb-run -a -s "-screen 0 1600x1200x24" mono Dorrorel.exe; fi
