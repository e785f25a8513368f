#!/bin/bash
# Starts miniAlert (or, with the argument "update", the updater) under Mono, as a user would.
# miniAlert: the OA server stand-in (stubs/server) is started first on http://127.0.0.1:${OA_PORT:-8088}/
# (IM server on 127.0.0.1:2000) and stopped when miniAlert ends. Without a display, runs under xvfb-run.
cd "$(dirname "$0")"
[ -f bin/miniAlert.exe ] && [ -f bin/update.exe ] && [ -f bin/libshellexec.so ] && [ -f bin/mono-webkit.dll ] || bash build.sh || exit 1
export FONTCONFIG_FILE="$PWD/stubs/fontconfig/fonts.conf" MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit LD_LIBRARY_PATH="$PWD/bin" LD_PRELOAD="$PWD/bin/libshellexec.so" PATH="$PWD/stubs/bin:$PATH"
run() { if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; fi; }
if [ "$1" = update ]; then
    run mono bin/update.exe
    exit $?
fi
mono bin/OAServer.exe --port "${OA_PORT:-8088}" > /tmp/OAServer.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
run mono bin/miniAlert.exe
