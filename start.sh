#!/usr/bin/env bash
# Builds and starts MassMail with the SQL Server stand-in (127.0.0.1:1433) and a printing SMTP
# server (127.0.0.1:2525), each started when it is not already running.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || { [ -z "${DISPLAY:-}" ] && ! command -v xvfb-run >/dev/null; }; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete xvfb xauth
fi
dotnet build MassMail.sln
listening() { python3 -c "import socket; socket.create_connection(('127.0.0.1', $1))" 2>/dev/null; }
if ! listening 1433; then
  python3 stubs/sqlserver.py 1433 .data > .data.log 2>&1 &
  until listening 1433; do sleep 0.2; done
fi
if ! listening 2525; then
  python3 -m smtpd -n -c DebuggingServer 127.0.0.1:2525 > smtp.log 2>&1 &
fi
cd MassMail/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then mono MassMail.exe; else xvfb-run -a mono MassMail.exe; fi
