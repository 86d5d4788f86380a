#!/usr/bin/env bash
# Installs the Debian packages the build and the tests need when they are missing, builds the
# solution and runs the tests under Xvfb (dotnet runs the net48 tests through Mono).
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
[ -e /usr/lib/mono/4.5/Mono.Data.Sqlite.dll ] || need+=(libmono-sqlite4.0-cil)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
command -v socat >/dev/null || need+=(socat)
command -v gcc >/dev/null || need+=(gcc)
if [ ${#need[@]} -gt 0 ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# Mono may compile XmlSerializer code in a child process, which crashes the test host when it
# unloads its domain while one is running.
export MONO_XMLSERIALIZER_THS=no
dotnet build DALDARA.Mobile.slnx -nologo -v quiet
xvfb-run -a dotnet test tests/DALDARA.Mobile.Tests --no-build -nologo
