#!/bin/bash
# Starts the stand-in server on 127.0.0.1 and the program; stops the server when the program exits.
# Usage: ./start.sh [port] [--https] [--data file]   (port 8080 by default)
set -e
cd "$(dirname "$0")"
PORT=8080
if [[ "$1" =~ ^[0-9]+$ ]]; then PORT=$1; shift; fi
# Help pages and device links open through xdg-open in a small browser (xdg-utils, dillo).
command -v xdg-open >/dev/null && command -v dillo >/dev/null || ./install-packages.sh xdg-utils dillo
APP=DALDARA.Mobile.MainApplication/bin/Debug/net48/DALDARA.Mobile.MainApplication.exe
SERVER=stubs/Server/bin/Debug/net48/DALDARA.Mobile.StandInServer.exe
if [ ! -f "$APP" ] || [ ! -f "$SERVER" ] || [ -n "$(find DALDARA.Mobile.* CYNENIA stubs \( -name '*.cs' -o -name '*.resx' \) -newer "$APP" -not -path '*/obj/*' -print -quit)" ]; then
	dotnet build DALDARA.Mobile.slnx
fi
export MONO_XMLSERIALIZER_THS=no
# The server keeps the terminal as its console: type "alarm ..." or "resolve ..." there.
mono "$SERVER" "$PORT" "$@" <&0 &
SERVER_PID=$!
trap 'kill $SERVER_PID 2>/dev/null' EXIT
if [ -z "$DISPLAY" ]; then
	# openbox marks the active window, so forms are activated (and take scans) as on a desktop.
	xvfb-run -a -s "-screen 0 640x480x24" sh -c 'openbox >/dev/null 2>&1 & exec mono "$0"' "$APP"
else
	mono "$APP"
fi
