#!/usr/bin/env bash
# Starts the server stand-in (stubs/Server) in the background and waits until it answers.
# Usage: stubs/server.sh [seed.json]; prints the server's process id. Needs stubs/setup.sh first.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/Server/Server.csproj" -v q -nologo >&2
dotnet "$here/Server/bin/Debug/net10.0/DorrorelServer.dll" /var/lib/dorrorel-stand-in/server.pem /var/lib/dorrorel-stand-in/server.key "$@" >&2 &
pid=$!
for i in $(seq 60); do
  kill -0 $pid 2>/dev/null || { echo "The server stand-in stopped (is port 443 in use?)." >&2; exit 1; }
  if curl -s -o /dev/null https://www.messenger-server.example/Login.php -d Name=; then echo $pid; exit 0; fi
  sleep 0.5
done
echo "The server stand-in did not start." >&2
kill $pid
exit 1
