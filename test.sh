#!/usr/bin/env bash
# Installs the Debian packages the build and the tests need when they are missing, builds the
# solution and runs the tests under Xvfb (dotnet runs the net48 tests through Mono).
set -euo pipefail
cd "$(dirname "$0")"

./install-packages.sh

# Mono may compile XmlSerializer code in a child process, which crashes the test host when it
# unloads its domain while one is running.
export MONO_XMLSERIALIZER_THS=no
dotnet build DALDARA.Mobile.slnx -nologo -v quiet
# A window manager in the Xvfb session marks the active window, so forms are activated as on a desktop.
xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & exec dotnet test tests/DALDARA.Mobile.Tests --no-build -nologo'
