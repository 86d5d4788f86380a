#!/usr/bin/env bash
# Installs the Debian packages that the build, the tests and the program need, when they are
# missing, and the extra packages given as arguments.
set -euo pipefail

need=()
command -v mono >/dev/null || need+=(mono-complete)
[ -e /usr/lib/mono/4.5/Mono.Data.Sqlite.dll ] || need+=(libmono-sqlite4.0-cil)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
command -v openbox >/dev/null || need+=(openbox)
command -v socat >/dev/null || need+=(socat)
command -v gcc >/dev/null || need+=(gcc)
command -v openssl >/dev/null || need+=(openssl)
need+=("$@")
if [ ${#need[@]} -gt 0 ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
