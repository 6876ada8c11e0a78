#!/usr/bin/env bash
# Builds the solution and runs the tests against the SQL Server stand-in, under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete xvfb xauth
fi
dotnet build MassMail.sln
port=$(python3 -c "import socket; s = socket.socket(); s.bind(('127.0.0.1', 0)); print(s.getsockname()[1])")
data=$(mktemp -d)
python3 stubs/sqlserver.py "$port" "$data" &
stand_in=$!
trap 'kill $stand_in; rm -rf "$data"' EXIT
until python3 -c "import socket; socket.create_connection(('127.0.0.1', $port))" 2>/dev/null; do sleep 0.2; done
sed -i "s/127\.0\.0\.1,[0-9]*/127.0.0.1,$port/" tests/MassMail.Tests/bin/Debug/net48/MassMail.Tests.exe.config
# -noreset: by default Xvfb resets when its last client leaves, and a connection that comes in
# during the reset fails. libgdiplus opens and closes the display before Mono's Windows Forms opens
# its own, so the window tests could find no display now and then.
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test MassMail.sln --no-build
